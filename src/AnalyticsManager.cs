using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Counts deaths and rewarded-video watches per kind and reports each watch.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    public static AnalyticsManager Instance;

    public int m_NumberOfDeaths;
    public int m_NumberOfDeathWatches;
    public int m_NumberOfAmmoWatches;
    public int m_NumberOfPowerUpWatches;

    void Awake()
    {
        // The first one stays for the whole run; a copy brought in by reloading the menu is left
        // to go with its scene.
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void IncrementAmmoWatches()
    {
        m_NumberOfAmmoWatches++;
    }

    public void IncrementDeathWatches()
    {
        m_NumberOfDeathWatches++;
    }

    public void IncrementPowerUpWatches()
    {
        m_NumberOfPowerUpWatches++;
    }

    public void SendOffAmmoVideos()
    {
        Analytics.CustomEvent("AmmoVideos", new Dictionary<string, object> { { "count", m_NumberOfAmmoWatches } });
    }

    public void SendOffDeathVideos()
    {
        Analytics.CustomEvent("DeathVideos", new Dictionary<string, object> { { "count", m_NumberOfDeathWatches } });
    }

    public void SendOffPowerUpVideos()
    {
        Analytics.CustomEvent("PowerUpVideos", new Dictionary<string, object> { { "count", m_NumberOfPowerUpWatches } });
    }
}
