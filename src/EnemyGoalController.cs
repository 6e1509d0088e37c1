/*
 * Goal trigger for enemies. An enemy with an EnemyWeapon that reaches it hurts the player by its
 * weapon damage times damageMultiplier. The enemy then loses its off-screen indicator and is
 * destroyed.
 */
using OffScreenStuff;
using UnityEngine;

public class EnemyGoalController : MonoBehaviour
{
    private FPSPlayer player;
    private EnemyWeapon enemyWeapon;

    [SerializeField] public float damageMultiplier = 1.0f;

    void Start()
    {
        player = FindObjectOfType<FPSPlayer>();
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.LogFormat("Goal reached by {0}", other.gameObject.name);
        // Contains matches any tag with Enemy in it; nothing happens if no player was found in
        // Start.
        if (other.gameObject.tag.Contains("Enemy") && player != null)
        {
            Debug.LogFormat("player found");
            enemyWeapon = other.gameObject.GetComponent<EnemyWeapon>();
            if (enemyWeapon != null)
            {
                Debug.LogFormat("enemy weapon found, damage {0}", enemyWeapon.damage * damageMultiplier);
                // The product is truncated: damage 7.5 with multiplier 1.5 gives 11.25, so 11.
                player.ApplyDamage((int)(enemyWeapon.damage * damageMultiplier));
                Enemy enemy = other.gameObject.GetComponent<Enemy>();
                Debug.LogFormat("Remove Arrow offscreen indicator for: {0}", enemy.gameObject.name);
                // A missing indicator reference falls back to the scene's OffScreenIndicator and
                // is stored on the enemy.
                if (enemy.OffScreenScript == null)
                {
                    enemy.OffScreenScript = FindObjectOfType<OffScreenIndicator>();
                }
                Debug.LogFormat("OffScreenScript check: {0}", enemy.OffScreenScript);
                // The enemy is destroyed with or without an indicator to remove.
                if (enemy.OffScreenScript)
                {
                    enemy.OffScreenScript.RemoveIndicator(enemy.gameObject.transform);
                }
                else
                {
                    Debug.LogFormat("OffScreenScript NotFound or null");
                }
                Destroy(enemy.gameObject);
            }
        }
    }
}
