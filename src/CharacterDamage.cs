using UnityEngine;

/// <summary>
/// Hands damage from a hit on a character to the Stats on its object.
/// </summary>
public class CharacterDamage : MonoBehaviour
{
    public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos)
    {
        GetComponent<Stats>().Damage(damage, attackDir, attackerPos);
    }
}
