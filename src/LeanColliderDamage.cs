using UnityEngine;

/// <summary>
/// On the player's lean collider: damage that hits it goes on to the player.
/// </summary>
public class LeanColliderDamage : MonoBehaviour
{
    public void ApplyDamage(float damage)
    {
        gameObject.GetComponentInParent<FPSPlayer>().ApplyDamage(damage);
    }
}
