using UnityEngine;

/// <summary>
/// A breakable prop; it is removed once its hitPoints are used up.
/// </summary>
public class BreakableObject : MonoBehaviour
{
    public float hitPoints = 100f;

    public void ApplyDamage(float damage)
    {
        hitPoints -= damage;
        if (hitPoints <= 0)
            Destroy(gameObject);
    }
}
