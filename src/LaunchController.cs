using UnityEngine;

/// <summary>
/// Persistent app object: level count, purchases and the back key. Carries the FPSDisplay.
/// </summary>
public class LaunchController : MonoBehaviour
{
    private static LaunchController instance;

    /// <summary>
    /// Number of "LevelN" scenes, Level1 to LevelN.
    /// </summary>
    public int levelCount = 6;

    public bool NoAds;
    public bool IAPAmmo;
    public bool IAPLife;

    void Awake()
    {
        // As with UIManager, a second copy brought in by reloading its scene is destroyed.
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }

        instance = this;
        Locator.Add(this);
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        BackButton.Update();
    }
}
