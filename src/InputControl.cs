using UnityEngine;

/// <summary>
/// Player input state; zoomHold is true while the zoom button is held.
/// </summary>
public class InputControl : MonoBehaviour
{
    public bool zoomHold;

    /// <summary>
    /// The HUD zoom button's pointer down and up.
    /// </summary>
    public void ZoomPress()
    {
        zoomHold = true;
    }

    public void ZoomRelease()
    {
        zoomHold = false;
    }
}
