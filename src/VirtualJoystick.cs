using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On-screen movement stick of the gameplay HUD.
/// </summary>
public class VirtualJoystick : MonoBehaviour
{
    public bool virtualAxesCreated;

    /// <summary>
    /// Tints the stick's Image, used by the tutorial to point it out.
    /// </summary>
    public void SetColor(Color color)
    {
        Image image = GetComponent<Image>();
        if (image)
            image.color = color;
    }

    public void CreateVirtualAxes()
    {
        virtualAxesCreated = true;
    }
}
