using UnityEngine;

/// <summary>
/// Player input state; zoomHold is true while the zoom button is held.
/// </summary>
public class InputControl : MonoBehaviour
{
    public bool zoomHold;
}
