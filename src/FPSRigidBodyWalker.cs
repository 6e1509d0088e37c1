using UnityEngine;

/// <summary>
/// The player's movement speeds; LevelBalanceManager scales them at level start.
/// </summary>
public class FPSRigidBodyWalker : MonoBehaviour
{
    public float walkSpeed = 4f;
    public float sprintSpeed = 8f;
}
