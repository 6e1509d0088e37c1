using UnityEngine;

/// <summary>
/// Level scoring. levelcomplete is set when the level is won; levelEndTriggered once the level is over.
/// </summary>
public class PointSystemManager : MonoBehaviour
{
    public bool levelEndTriggered;
    public bool levelcomplete;
    public int parTime = 300;
    public int timeBonus;

    void Awake()
    {
        Locator.Add(this);
    }

    /// <summary>
    /// One point for every second under parTime since the level loaded.
    /// </summary>
    public void SetTimeBonusPoints()
    {
        timeBonus = (int)Mathf.Max(0f, parTime - Time.timeSinceLevelLoad);
        Debug.LogFormat("Time bonus: {0}", timeBonus);
    }
}
