using OffScreenStuff;
using UnityEngine;

/// <summary>
/// Keeps the list of live enemies parented under this object.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public Enemy[] Enemies = new Enemy[0];

    void Awake()
    {
        Locator.Add(this);
        FindEnemies();
    }

    public void FindEnemies()
    {
        Enemies = gameObject.GetComponentsInChildren<Enemy>();
    }

    /// <summary>
    /// Hands every listed enemy the scene's off-screen indicator, so its arrow goes when it dies.
    /// </summary>
    public void SetEnemies()
    {
        OffScreenIndicator indicator = FindObjectOfType<OffScreenIndicator>();
        foreach (Enemy enemy in Enemies)
        {
            enemy.OffScreenScript = indicator;
        }
    }
}
