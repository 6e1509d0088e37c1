/*
 * Switches a UI banner between its starting transform and a zoomed scale and position while
 * InputControl reports the zoom held. Start records the starting values, so the banner must be in
 * its resting pose when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class BannerController : MonoBehaviour
{
    [SerializeField] private RectTransform banner;
    InputControl inputControl;

    [SerializeField][ReadOnly] Vector3 initialScale;
    [SerializeField][ReadOnly] Vector3 initialPosition;

    [SerializeField] Vector3 zoomScale = new Vector3(5.2e-03f, 5.2e-03f, 8e-01f);
    [SerializeField] Vector3 zoomPosition = new Vector3(5.2e-03f, 5.2e-03f, 8e-01f);

    void Start()
    {
        inputControl = FindObjectOfType<InputControl>();
        initialScale = banner.localScale;
        initialPosition = banner.localPosition;
        // Only the y of zoomPosition is used as configured. x and z are copied from the start, so
        // zooming shifts the banner vertically.
        zoomPosition.x = initialPosition.x;
        zoomPosition.z = initialPosition.z;
    }

    void Update()
    {
        // With no InputControl found, the banner is never changed.
        if (inputControl != null)
        {
            if (inputControl.zoomHold)
            {
                banner.localScale = zoomScale;
                banner.localPosition = zoomPosition;
            }
            else
            {
                banner.localScale = initialScale;
                banner.localPosition = initialPosition;
            }
        }
    }
}
