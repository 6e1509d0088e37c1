using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour
{
    string m_MyEvent;
    [SerializeField] private float levelNormalTime;
    [SerializeField] private float levelSniperTime;

    private bool m_FirstTime = true;

    private void Start()
    {
        //First attempt to enter the MM when the player is initiating the game
        Analytics.CustomEvent("EnteredMainMenu", new Dictionary<string, object>());
    }


    //Events are triggered every time you enter a scene
    private void OnLevelWasLoaded(int level)
    {
        //Menu scene check
        if (SceneManagement.Name == "Menu" && m_FirstTime) Analytics.CustomEvent("EnteredMainMenu", new Dictionary<string, object>());

        //Level select check
        else if (SceneManagement.Name == "LevelSelect")
        {
            // Sent only on the first visit to level select; clearing the flag then keeps later
            // menu and level-select entries from sending any event.
            if (m_FirstTime)
                Analytics.CustomEvent("LevelSelect", new Dictionary<string, object>());
            m_FirstTime = false;
        }

        //Normal mode check
        else if (SceneManagement.Name.Contains("Level") && !SceneManagement.Name.Contains("Sniper"))
        {
            // Assumes the scene name has a character at index 5, e.g. "Level3" gives '3' and the
            // event "Level3Started"; a shorter name containing "Level" would throw here.
            char info = SceneManagement.Name[5];
            m_MyEvent = "Level" + info + "Started";
            Analytics.CustomEvent(m_MyEvent, new Dictionary<string, object>());
            Analytics.CustomEvent("Enterednormalmode", new Dictionary<string, object>());
            if (FindObjectOfType<LevelAnalytics>()) FindObjectOfType<LevelAnalytics>().LevelStarted();
        }

        //Sniper mode check
        else if (SceneManagement.Name.Contains("Sniper"))
        {
            Analytics.CustomEvent("EnteredSurvivalmode", new Dictionary<string, object>());
            if (FindObjectOfType<LevelAnalytics>()) FindObjectOfType<LevelAnalytics>().LevelStarted();
        }
    }

    /// <summary>
    /// Accumulates play time every frame by scene name, so the totals sent on destroy cover every
    /// visit to each mode.
    /// </summary>
    private void Update()
    {
        //Activate timer in normal mode
        if (SceneManagement.Name.Contains("Level") && !SceneManagement.Name.Contains("Sniper"))
        {
            // A scene named "LevelSelect" also contains "Level", so time spent there counts as
            // normal-mode time.
            levelNormalTime += Time.deltaTime;
        }
        //Activate time in sniper mode
        else if (SceneManagement.Name.Contains("Sniper"))
        {
            levelSniperTime += Time.deltaTime;
        }
    }

    //Exit the game
    private void OnDestroy()
    {
        // Sent once when this object is destroyed, carrying the accumulated seconds for each mode.
        Analytics.CustomEvent("ExitAplication",
            new Dictionary<string, object>
            {
                {"TotalPlayTime_normalmode", levelNormalTime},
                {"TotalPlayTime_wavemode", levelSniperTime}
            });
    }
}
