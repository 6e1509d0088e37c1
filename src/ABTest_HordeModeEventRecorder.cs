/*
 * Times how long the player stays in scenes whose name contains "Horde". A single instance
 * persists across scene loads. Loading a Horde scene restarts the timer, and loading any other
 * scene pauses it. Update adds frame time only while counting is on.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class ABTest_HordeModeEventRecorder : MonoBehaviour
{
    public static ABTest_HordeModeEventRecorder instance;

    private float timer;
    private bool isCounting;
    // Use this for initialization
    void Start ()
    {
        // The first instance becomes the shared one and is kept across scene loads. Any later copy
        // destroys its own GameObject.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this.gameObject);
        }

        timer = 0;

        isCounting = true;
    }

    void OnLevelWasLoaded()
    {
        // Leaving for a non-Horde scene freezes the timer at its current value rather than
        // clearing it.
        if(SceneManagement.Name.Contains("Horde") == false)
        {
            isCounting = false;
        }
        else
        {
            timer = 0;

            isCounting = true;
        }
    }

    void Update()
    {
        if(isCounting == true)
        {
            timer += Time.deltaTime;
        }
    }

    public void EnterHordeMode()
    {
    }

    public void EnterWave(int waveNumber)
    {
    }

    public void HordeModeFinished()
    {
    }
}
