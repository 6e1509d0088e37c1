/*
 * Applies BalanceCentral's values for the active scene to the pickups, enemies and player of that
 * scene, each as a percentage change to the component's current value. The component arrays are
 * set in the Inspector or filled by FindParents, which looks up fixed GameObject names. Start
 * applies the changes once, only when a BalanceCentral exists, using whatever values it holds at
 * that moment; settings parsed afterwards are not applied to this scene.
 */
using UnityEngine;

public class LevelBalanceManager : MonoBehaviour
{
    private GameObject ammoPickupsParent;
    private GameObject enemiesParent;
    private GameObject healthPacksParent;
    private GameObject FPSPlayer;
    [SerializeField]
    private AmmoPickupC17[] ammoPickupsC17;
    [SerializeField]
    private EnemyWeapon[] enemiesWeapon;
    [SerializeField]
    private Stats[] enemiesStats;
    [SerializeField]
    private HealthPickup[] healthPickups;
    [SerializeField]
    private FPSRigidBodyWalker ridigBodyWalker;

    private void Start()
    {
        if (BalanceCentral.instance != null)
        {
            ChangeBalance_AmmoPickups();
            ChangeBalance_EnemyDamage();
            ChangeBalance_EnemyHP();
            ChangeBalance_HealthPickups();
            ChangeBalance_PlayerSpeed();
        }
        
    }

    private void ChangeBalance_AmmoPickups()
    {
        for (int i = 0; i < ammoPickupsC17.Length; i++)
        {
            // The cast truncates toward zero: 25 percent of 30 is 7.5, so ammoToAdd becomes 37,
            // while -50 percent of 30 gives 15.
            ammoPickupsC17[i].ammoToAdd += (int)(BalanceCentral.instance.GetAmmoDrops() * (ammoPickupsC17[i].ammoToAdd / 100f));
        }
    }

    private void ChangeBalance_EnemyDamage()
    {
        for (int i = 0; i < enemiesWeapon.Length; i++)
        {
            enemiesWeapon[i].damage += (int)(BalanceCentral.instance.GetAIDamage() * (enemiesWeapon[i].damage / 100f));
        }
    }

    private void ChangeBalance_EnemyHP()
    {
        for (int i = 0; i < enemiesStats.Length; i++)
        {
            enemiesStats[i].MaxHealth += (int)(BalanceCentral.instance.GetAIHealthPoints() * (enemiesStats[i].MaxHealth / 100f));
        }
    }

    private void ChangeBalance_HealthPickups()
    {
        for (int i = 0; i < healthPickups.Length; i++)
        {
            healthPickups[i].healthToAdd += (int)(BalanceCentral.instance.GetHealthPacks() * (healthPickups[i].healthToAdd / 100f));
        }
    }

    private void ChangeBalance_PlayerSpeed()
    {
        // Speeds are floats and are not truncated: a walkSpeed of 4 with a value of 25 becomes 5.
        ridigBodyWalker.walkSpeed += BalanceCentral.instance.GetPlayerSpeed() * (ridigBodyWalker.walkSpeed / 100f);
        ridigBodyWalker.sprintSpeed += BalanceCentral.instance.GetPlayerSpeed() * (ridigBodyWalker.sprintSpeed / 100f);
    }

    public void FindParents()
    {
        // GameObject.Find returns null when no active object has the name, so each of these four
        // objects must exist and be active; inactive children are also left out of the component
        // lists.
        ammoPickupsParent = GameObject.Find("Ammo Pickups");
        ammoPickupsC17 = ammoPickupsParent.GetComponentsInChildren<AmmoPickupC17>();

        enemiesParent = GameObject.Find("Enemies");
        enemiesWeapon = enemiesParent.GetComponentsInChildren<EnemyWeapon>();
        enemiesStats = enemiesParent.GetComponentsInChildren<Stats>();

        healthPacksParent = GameObject.Find("Health Pickups");
        healthPickups = healthPacksParent.GetComponentsInChildren<HealthPickup>();

        FPSPlayer = GameObject.Find("FPS Player");
        ridigBodyWalker = FPSPlayer.GetComponentInChildren<FPSRigidBodyWalker>();     
    }
}
