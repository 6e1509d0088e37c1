using UnityEngine;

/// <summary>
/// Studio name and contact e-mail, filled into the privacy policy.
/// </summary>
public class StudioSettings : MonoBehaviour
{
    public static StudioSettings Instance { get; private set; }

    public string Name;
    public string ContactEmail;

    void Awake()
    {
        Instance = this;
    }
}
