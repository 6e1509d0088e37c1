using UnityEngine;

/// <summary>
/// On the main camera; playerObj is the player it belongs to.
/// </summary>
public class CameraKick : MonoBehaviour
{
    public GameObject playerObj;
}
