using UnityEngine;

/// <summary>
/// Health pack: the player walking in is healed by healthToAdd, up to full, and the pack is used
/// up. A player at full health leaves it lying.
/// </summary>
public class HealthPickup : MonoBehaviour
{
    public float healthToAdd = 25f;

    void OnTriggerEnter(Collider other)
    {
        FPSPlayer player = other.gameObject.GetComponentInParent<FPSPlayer>();
        if (player && player.hitPoints < player.maxHitPoints)
        {
            player.HealPlayer(healthToAdd);
            Destroy(gameObject);
        }
    }
}
