/*
 * Accumulates play time and ad-watch counters for a level and reports them as Unity Analytics
 * custom events. Other code raises the public counters and calls WaveStarted/WaveEnded and
 * LevelStarted/LevelEnded. The end calls send events and clear the per-wave or per-level counters.
 * SendAnalytics sends a summary on demand, and also on destroy if isLevelfinished is still false.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class LevelAnalytics : MonoBehaviour
{
    [SerializeField] string levelName;
    [SerializeField] int levelNumber  = 1;
    [SerializeField] bool isActive = true;

    /// <summary>
    /// The plain counters cover the whole run and are never reset here. The Wave and Level pairs
    /// are cleared after their end events.
    /// </summary>
    public int deathAds = 0;
    public int ammoAds = 0;
    public int deathAdsWave = 0;
    public int ammoAdsWave = 0;
    public int deathAdsLevel = 0;
    public int ammoAdsLevel = 0;

    [SerializeField] float levelTime;
    [SerializeField] public bool isLevelfinished;

    [SerializeField] public int waves = 1;

    void Start()
    {
        if (isActive)
        {
        }
    }

    private void Update()
    {
        // Time stops accumulating once the level is flagged finished, so LevelTime reports play
        // time up to that point.
        if (isActive && !isLevelfinished)
        {
            levelTime += Time.deltaTime;
        }
    }

    public void SendAnalytics()
    {
        string eventName = string.Format("{0}_Played", levelName);

        // Scenes named with "Level" but not "Sniper" send the base fields. Any "Sniper" scene also
        // adds the wave count. Other scenes send nothing.
        if (SceneManagement.Name.Contains("Level") && !SceneManagement.Name.Contains("Sniper"))
        {
            //This sends analytics for the regular game mode
            Analytics.CustomEvent(eventName, new Dictionary<string, object>
             {
                 {"NumberOfDeaths",deathAds },
                 { "AmmoWatch",ammoAds},
                 { "LevelTime",levelTime},
                 { "isLevelFinished",isLevelfinished.ToString()}
             });
        }
        else if (SceneManagement.Name.Contains("Sniper"))
        {
            Analytics.CustomEvent(eventName, new Dictionary<string, object>
            {
                 { "NumberOfDeaths",deathAds },
                 { "AmmoWatch",ammoAds},
                 { "LevelTime",levelTime},
                 { "isLevelFinished",isLevelfinished.ToString()},
                 { "numberOfWavesPlayed",waves}
             });
        }
    }

    public void WaveStarted(int wave)
    {
        string eventName = string.Format("wave{0}_Started", wave);

        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
        });
    }

    public void WaveEnded(int wave)
    {
        string eventName = string.Format("wave{0}_Ended", wave);

        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {"Deathwatches",deathAdsWave },
            { "Ammowatches",ammoAdsWave}
        });

        // Reset after sending, so the next wave's event counts only its own watches.
        deathAdsWave = 0;
        ammoAdsWave = 0;
    }

    public void LevelStarted()
    {
        string eventName = string.Format("level{0}_Started", levelNumber);

        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
        });
    }

    public void LevelEnded()
    {
        string eventName = string.Format("level{0}_Ended", levelNumber);
        // With levelNumber 2 the field keys become Death_Level2 and Ammo_Level2, so the level
        // number appears in both the event name and the field names.
        string death = string.Format("Death_Level{0}", levelNumber);
        string ammo = string.Format("Ammo_Level{0}", levelNumber);

        Analytics.CustomEvent(eventName, new Dictionary<string, object>
        {
            {death,deathAdsLevel },
            { ammo,ammoAdsLevel}
        });

        deathAdsLevel = 0;
        ammoAdsLevel = 0;
    }

    void OnDestroy()
    {
        if (!isLevelfinished)
        {
            SendAnalytics();
        }
    }
}
