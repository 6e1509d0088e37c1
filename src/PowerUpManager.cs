using UnityEngine;

/// <summary>
/// Runs the start-of-level power-up offer while the power-up canvas is up. Sits on the UIManager
/// object.
/// </summary>
public class PowerUpManager : MonoBehaviour, AdStatusCallback
{
    public IronSourceAdManager adManager;
    UIManager UI;

    void Start()
    {
        // The power-ups saved by an earlier run, read before the canvas's icons are shown.
        PowerUp.Load();
        if (!adManager)
            adManager = FindObjectOfType<IronSourceAdManager>();
        UI = Locator.Get<UIManager>();
    }

    void OnGUI()
    {
        // OfferStartPowerUp draws the offer buttons and returns true once the offer is over.
        if (UI.m_PowerUpCanvas.activeInHierarchy && PowerUp.OfferStartPowerUp())
        {
            UI.m_PowerUpCanvas.SetActive(false);
        }
    }

    // The power-up is granted by PowerUp whatever the ad's result.
    public void onVideoAdWatched(VideoResult result)
    {
    }

    public void onVideoFailed()
    {
    }
}
