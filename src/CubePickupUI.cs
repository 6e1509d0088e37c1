using UnityEngine;

/// <summary>
/// Cube pickup HUD.
/// </summary>
public class CubePickupUI : MonoBehaviour
{
}
