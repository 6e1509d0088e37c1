using UnityEngine;

/// <summary>
/// Arrow loosed by a projectile enemy. It flies from the shooter to the target, both raised by
/// offsety, damages the player on arrival if the player is still there (within its collider)
/// and is gone.
/// </summary>
public class ArrowProjectile : MonoBehaviour
{
    public float offsety;
    public float speed = 20f;

    private int damage;
    private Vector3 target;

    public void Fire(EnemyWeapon shooter, int damage, Vector3 target)
    {
        this.damage = damage;
        this.target = target + Vector3.up * offsety;
        transform.position = shooter.transform.position + Vector3.up * offsety;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);

        if (Vector3.SqrMagnitude(target - transform.position) < 0.01f)
        {
            FPSPlayer player = Locator.Get<FPSPlayer>();
            if (player && Vector3.Distance(player.transform.position + Vector3.up * offsety, target) <= player.GetComponent<Collider>().radius)
                player.ApplyDamage(damage);
            Destroy(gameObject);
        }
    }
}
