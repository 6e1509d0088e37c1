/*
 * Scales the RectTransform evenly every frame, swinging between midScale divided by ratio and
 * midScale times ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SineScaler : MonoBehaviour
{
    public float rate;
    public float midScale;
    public float ratio;
    RectTransform tr;

    Vector2 scale;

    private void Start()
    {
        tr = GetComponent<RectTransform>();
    }

    private void Update()
    {
        // The sine runs from -1 to 1, so with midScale 1 and ratio 2 the scale moves between 0.5
        // and 2.
        float s = midScale * Mathf.Pow(ratio, Mathf.Sin(Time.time * rate));
        scale = s * Vector2.one;
        tr.localScale = scale;
    }

    void PingPong()
    {
        transform.localScale = Mathf.PingPong(Time.time * rate, ratio) * Vector3.one;
    }
}
