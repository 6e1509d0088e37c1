using UnityEngine;

/// <summary>
/// One of the player's weapons, a child of PlayerWeapons. ammo is the reserve, capped at maxAmmo.
/// </summary>
public class Weapon : MonoBehaviour
{
    public WeaponID id;
    public int ammo;
    public int maxAmmo;
    public int bulletsPerClip;
    public bool unlocked;
    public bool dropWillDupe;
    public bool droppable = true;
    public bool addsToTotalWeaps = true;
    public float meleeSwingDelay;
    public float damage = 10f;
    public float range = 100f;

    /// <summary>
    /// Spends a round and shoots from the main camera along its forward, as EnemyWeapon.RaycastShot
    /// does. An empty weapon does nothing.
    /// </summary>
    public void Fire()
    {
        if (ammo <= 0)
            return;

        ammo--;

        Transform view = Camera.main.transform;
        RaycastHit hit;
        if (Physics.Linecast(view.position, view.position + view.forward * range, out hit))
        {
            // The head collider is marked before the Stats take the damage, so Stats sees the
            // headshot.
            HeadShot headShot = hit.collider.GetComponent<HeadShot>();
            if (headShot)
                headShot.Hit();

            Stats stats = hit.collider.gameObject.GetComponentInParent<Stats>();
            if (stats)
                stats.Damage(damage, view.forward, hit.point);

            AppleFall apple = hit.collider.GetComponent<AppleFall>();
            if (apple)
                apple.ApplyDamage(damage);
        }

        UIManager UI = Locator.Get<UIManager>();
        if (UI)
            UI.SetAmmo(ammo, maxAmmo);
    }
}
