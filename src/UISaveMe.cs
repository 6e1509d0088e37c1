using UnityEngine;

/// <summary>
/// Save-me popup. Showing it pauses the game; SaveLifeScript resumes it.
/// </summary>
public class UISaveMe : MonoBehaviour
{
    void OnEnable()
    {
        Time.timeScale = 0;
    }
}
