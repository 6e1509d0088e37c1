using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Button that raises up when released.
/// </summary>
public class UIButton : MonoBehaviour, IPointerUpHandler
{
    public event System.Action up;

    public void OnPointerUp(PointerEventData eventData)
    {
        Release();
    }

    /// <summary>
    /// Presses and releases the button, as a tap does.
    /// </summary>
    public void Release()
    {
        if (up != null)
            up();
    }
}
