using UnityEngine;

/// <summary>
/// Counts the enemies under this object (a level's "Enemies" object). When the last one is gone the
/// level is complete: the scene's LevelAnalytics reports its end (as the wave mode's finish does), a won
/// Level6 is reported to the partner-game provider, and the result screen opens.
/// </summary>
public class EnemyCounter : MonoBehaviour
{
    public int enemyCount;

    void Update()
    {
        int count = gameObject.GetComponentsInChildren<Enemy>().Length;

        if (enemyCount > 0 && count == 0)
        {
            PointSystemManager pointSystemManager = Locator.Get<PointSystemManager>();
            if (pointSystemManager)
            {
                pointSystemManager.levelcomplete = true;
            }
            LevelAnalytics levelAnalytics = FindObjectOfType<LevelAnalytics>();
            if (levelAnalytics)
            {
                levelAnalytics.isLevelfinished = true;
                levelAnalytics.LevelEnded();
                levelAnalytics.SendAnalytics();
            }
            if (SceneManagement.Name == "Level6" && TransitionSaveSystem.instance)
            {
                TransitionSaveSystem.instance.Level6Finished();
            }
            StartResultScreen();
        }
        enemyCount = count;
    }

    public void StartResultScreen()
    {
        PointSystemManager pointSystemManager = Locator.Get<PointSystemManager>();

        if (!pointSystemManager)
        {
            return;
        }
        pointSystemManager.levelEndTriggered = true;

        if (pointSystemManager.levelcomplete)
        {
            // Set end of level bonuses.
            pointSystemManager.SetTimeBonusPoints();

            // Show Screen.
            ResultScreenController resultScreenController = Locator.Get<ResultScreenController>();
            if (resultScreenController)
            {
                resultScreenController.Open();
                pointSystemManager.levelcomplete = false;
            }
        }
    }
}
