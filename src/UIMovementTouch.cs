/*
 * Tracks a finger dragged from a press on this UI element. OnPointerDown follows the second touch
 * when two or more are down, otherwise the first, and records its position. While pressed, Update
 * writes each frame's movement, multiplied by Time.deltaTime, into m_DistanceMoved. Releasing
 * zeroes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMovementTouch : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Touch touch;

    private bool pointerDown;
    private Vector2 m_PreviousPosition;
    public Vector2 m_DistanceMoved;

    private int touchIndex;

    private void Update()
    {
        if (pointerDown)
        {
            if(Input.touchCount > 0)
            {
                // Touch is a struct: the copy taken at press is refreshed every frame.
                if(Input.touchCount > touchIndex)
                    touch = Input.touches[touchIndex];

                // If touchIndex is no longer a valid index, the earlier copy is kept, so the
                // movement drops to zero.
                if(touch.position != m_PreviousPosition)
                {
                    m_DistanceMoved = touch.position - m_PreviousPosition;
                }
                else
                {
                    m_DistanceMoved = Vector2.zero;
                }

                // Scaled by frame time: 20 pixels moved in a 0.02 s frame gives 0.4.
                m_DistanceMoved *= Time.deltaTime;

                m_PreviousPosition = touch.position;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pointerDown = true;

        if (Input.touchCount > 1)
        {
            // With two or more touches down, index 1 is followed instead of 0.
            touchIndex = 1;
            touch = Input.touches[touchIndex];

        } else if(Input.touchCount > 0)
        {
            touchIndex = 0;
            touch = Input.touches[touchIndex];
        }

        m_PreviousPosition = touch.position;
    }

    public int GetTouchIndex()
    {
        return touchIndex;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pointerDown = false;
        m_DistanceMoved = Vector2.zero;
    }
}
