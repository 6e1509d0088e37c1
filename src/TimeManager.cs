using UnityEngine;
using System;


/// <summary>
/// Manages the Competitiver gameplay mode by tracking the time a Level
/// and the Minutes/Seconds required to beat a Level based on the current 
/// Profile progress.
/// </summary>

public class TimeManager : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake is stored; later copies still run Awake and load their own
    /// won flags but are never returned by Instance.
    /// </summary>
    static TimeManager instance;
    public WeaponID[] unlockableWeapon;
    public int[] m_WeaponsWon;
    public int m_MinutesToTest = 0;
    public int m_SecondsToTest = 0;
    public int m_LevelIndex = 0;
    public int[] m_MinutesToBeat = new int[6]; // Minutes to beat per Level
    public int[] m_SecondsToBeat = new int[6]; // Seconds to beat per Level
    public int[] m_EnemiesInLevel = new int[6]; // Enemies in each Level

    /// <summary>
    /// Provides access to this object.
    /// </summary>
    public static TimeManager Instance { get { return instance; } }

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }

        // Both arrays are replaced here, so values assigned in the inspector are discarded and
        // unlockableWeapon starts as six default ids.
        unlockableWeapon = new WeaponID[6];
        m_WeaponsWon = new int[6];
        SetWeaponsWon();
    }

    public void SetMinutes( int index, int value )
    {
        m_MinutesToBeat[index] = value;
    }

    public void SetSeconds( int index, int value )
    {
        m_SecondsToBeat[index] = value;
    }

    /// <summary>
    /// Sets an unlockable Weapon ID.
    /// </summary>
    public void SetWeaponWonID( int index, WeaponID id )
    {
        unlockableWeapon[index] = id;
    }

    public void SetEnemies( int index, int value )
    {
        m_EnemiesInLevel[index] = value;
    }

    public void SetWeaponsWon()
    {
        // Reads six "WeaponWon" slots, "WeaponWon0" to "WeaponWon5"; a missing key counts as not
        // won (0).
        for( int i = 0; i < 6; i++ )
        {
            if( PlayerPrefs.HasKey("WeaponWon" + i) )
            {
                m_WeaponsWon[i] = PlayerPrefs.GetInt("WeaponWon" + i);
            }
            else
            {
                m_WeaponsWon[i] = 0;
            }
        }
    }

    /// <summary>
	/// Returns 'true' when completed in Time.
	/// </summary>
    public bool CompletedInTime()
    {
        // The tutorial never counts as beaten in time, whatever the recorded time.
        if (SceneManagement.IsTutorial)
            return false;

        // Strictly less than the target wins: a tie on both minutes and seconds returns false,
        // e.g. target 4:40 and test 4:40 fails, 4:39 passes.
        if( m_MinutesToBeat[m_LevelIndex] > m_MinutesToTest )
        {
            return true;
        }
        else if((m_MinutesToBeat[m_LevelIndex] == m_MinutesToTest) && (m_SecondsToBeat[m_LevelIndex] > m_SecondsToTest))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
	/// Formats the Level Time required to beat to display it as
	/// text in a Level Select screen for example.
	/// </summary>
	public static string FormatTimeRequire(int level)
    {
        // Define strings to display on the button for Level Times
        string mins = Instance.m_MinutesToBeat[level].ToString(); // Add Minutes to string
        int secsInt = Instance.m_SecondsToBeat[level];
        // Pads single-digit seconds to two places, so 3 minutes 5 seconds gives "3:05" and 3:12
        // gives "3:12".
        string secs = String.Format(secsInt > 9 ? "{0}" : "0{0}", secsInt); // Add Seconds to string, testing if the Seconds are May Have to fill 0 to the left for more readability
        string time = String.Format("{0}:{1}", mins, secs); // Prepare the String for use

        return time;
    }

    public static int Enemies( int level )
    {
        // Reads the stored instance directly; throws if no TimeManager has woken yet or level is
        // outside the array.
        return instance.m_EnemiesInLevel[level];
    }
}

/// <summary>
/// Used as reference for delayed events.
/// Automatic resets after the delay has passed.
/// </summary>

[System.Serializable]
public class Timer {
    float _time; // Time we should stop at
    int _frame; // Frame we should stop at
    [HideInInspector]
    public bool set; // We got the correct time from the user
    public float time; // Used to visualize time in the inspector
    public int frame;
    // Constructor
    public Timer ()
    {
        time = 0;
        frame = 0;
    }
    // Constructor
    public Timer (float timeDelayed, int frameDelayed = 0)
    {
        time = timeDelayed;
        frame = frameDelayed;
    }
    // Get the current time
    public bool Over {
        get {
            // Reading Over also clears set once the deadline is reached, so checking it has a side
            // effect; before any Set call _time is 0 and it is already over.
            if (Time.time >= _time) {
                set = false;
                return true; // Time has come
            }
            return false;
        }
    }
    // Get the current frame
    public bool FrameOver {
        get {
            // Same as Over but in frames; SetFrame does not mark set, yet this still clears it.
            if (Time.frameCount >= _frame) {
                set = false;
                return true; // Frame has counted
            }
            return false;
        }
    }
    // Real ticking time in seconds left (countdown)
    public float RealTime {
        get {
            // Goes negative once the deadline has passed; it is not clamped to zero.
            return _time - Time.time;
        }
    }
    // Time that takes seconds to complete
    public int secs {
        get {
            return (int) time;
        }
    }
    // Frames to wait
    public int frames {
        get {
            return _frame - Time.frameCount;
        }
    }
    // Set the time only
    public void Set (){
        // The deadline is fixed from Time.time now; changing time afterwards has no effect until
        // Set is called again.
        _time = Time.time + time;
        set = true; // Start waiting
    }
    // Set the real time
    public void Set (float time){
        this.time = time;
        Set();
    }
    // Set the frame time
    public void SetFrame (){
        _frame = Time.frameCount + frame;
    }
    // Set the frame time
    public void SetFrame (int frame){
        this.frame = frame;
        SetFrame();
    }

    /// <summary>
    /// Provides a range of Integers to pick from.
    /// </summary>

    [System.Serializable]
    public struct IntRange {
        public int[] pool;
        // Get a random frame from the pool
        public int Get() {
            // Random.Range with ints excludes the upper bound, so every pool entry can be picked;
            // an empty or null pool throws.
            return pool[UnityEngine.Random.Range(0,pool.Length)];
        }
    }

    /// <summary>
    /// Provides a range of Floats to pick from.
    /// </summary>

    [System.Serializable]
    public struct FloatRange {
        public float[] pool;
        // Get a random frame from the pool
        public float Get() {
            return pool[UnityEngine.Random.Range(0,pool.Length)];
        }
    }

}
