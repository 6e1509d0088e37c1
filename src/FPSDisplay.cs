using UnityEngine;

/// <summary>
/// Frame-rate counter; fps is kept up to date only while enabled.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    public float fps;

    void Update()
    {
        fps = 1f / Time.unscaledDeltaTime;
    }
}
