using UnityEngine;

/// <summary>
/// A landmine; it is removed once its hitPoints are used up.
/// </summary>
public class MineExplosion : MonoBehaviour
{
    public float hitPoints = 100f;

    public void ApplyDamage(float damage)
    {
        hitPoints -= damage;
        if (hitPoints <= 0)
            Destroy(gameObject);
    }
}
