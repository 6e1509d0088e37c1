using UnityEngine;

/// <summary>
/// An explosive object; it is removed once its hitPoints are used up.
/// </summary>
public class ExplosiveObject : MonoBehaviour
{
    public float hitPoints = 100f;

    public void Damage(float damage)
    {
        hitPoints -= damage;
        if (hitPoints <= 0)
            Destroy(gameObject);
    }
}
