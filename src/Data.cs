using UnityEngine;

/// <summary>
/// Player flags kept in PlayerPrefs as 0 or 1, saved on every write.
/// </summary>
public static class Data
{
    public static bool FinishedTutorial()
    {
        return PlayerPrefs.GetInt("FinishedTutorial") == 1;
    }

    public static void FinishedTutorial(bool value)
    {
        PlayerPrefs.SetInt("FinishedTutorial", value ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool ReplayingTutorial()
    {
        return PlayerPrefs.GetInt("ReplayingTutorial") == 1;
    }

    public static void ReplayingTutorial(bool value)
    {
        PlayerPrefs.SetInt("ReplayingTutorial", value ? 1 : 0);
        PlayerPrefs.Save();
    }
}
