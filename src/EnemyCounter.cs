using UnityEngine;

/// <summary>
/// Counts the enemies under this object (a level's "Enemies" object). When the last one is gone the
/// level is complete and the result screen opens.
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
