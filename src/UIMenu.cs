/*
 * Main-menu controller that wires UIButton release events to its handlers while enabled and
 * removes them when disabled, so repeated enabling does not stack handlers. Play marks lastScene
 * as "Menu" for UIManager and opens LevelSelect. Tutorial and WeaponUpgrade go through
 * UIManager.LoadScene and its loading panel; WeaponUpgrade hides the menu and the whole UI manager
 * only after loading completes. Two buttons show an IronSource interstitial.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UIMenu : MonoBehaviour, AdStatusCallback
{
    #region Private Fields
    UIManager UI;
    #endregion

    #region Public Fields
    [SerializeField] private UIButton playButton;
    [SerializeField] private UIButton weaponButton;
    [SerializeField] private UIButton tutorialButton;
    [SerializeField] private GameObject trailerButton;
    [SerializeField] private GameObject trailerText;
    [SerializeField] private GameObject removeAdsButton;
    [SerializeField] private GameObject allLeaderboardsButton;
    #endregion

    private IronSourceAdManager adManager;

    #region Unity CallBacks

    void Awake() => Locator.Add(this);

    void Start()
    {
        UI = Locator.Get<UIManager>();
        adManager = FindObjectOfType<IronSourceAdManager>();
    }

    void OnEnable()
    {
        InitializeButtons();
    }

    void OnDisable()
    {
        UnsetButtons();
    }

    #endregion

    #region Button Listeners

    void InitializeButtons()
    {
        playButton.up += PlayButton;
        tutorialButton.up += LoadTutorial;
        weaponButton.up += LoadWeaponUpgrade;
    }

    void UnsetButtons()
    {
        playButton.up -= PlayButton;
        tutorialButton.up -= LoadTutorial;
        weaponButton.up -= LoadWeaponUpgrade;
    }

    public void RestorePurchases()
    {
    }

    public void BuyNoAdsBtn()
    {
    }

    public void MoreGamesButton()
    {
        adManager.ShowInterstitial();
    }

    /// <summary>
    /// Button Action Listener
    /// </summary>
    public void PlayButton()
    {
        PowerUp.WaitedForPlay();
        PlayerPrefs.SetInt("ComesFromMenu", 0);


        SceneManagement.Load("LevelSelect");
        // Reaches UIManager through the parent rather than UI, so the menu must sit directly under
        // the UIManager object; OnLevelWasLoaded reads this value when LevelSelect loads.
        transform.parent.GetComponent<UIManager>().lastScene = "Menu";
    }

    public void TrailerButton()
    {
        adManager.ShowInterstitial();
    }

    public void CreditButton()
    {
        SceneManagement.Load("Credits");
    }

    /// <summary>
    /// Tutorial Load
    /// </summary>
    public void LoadTutorial()
    {
        UIManager.LoadScene("Tutorial");
        // The menu is hidden and the gameplay canvas shown right away, while the tutorial is still
        // loading.
        gameObject.SetActive(false);
        UI.GamePlay.gameObject.SetActive(true);
    }

    public void LoadWeaponUpgrade()
    {
        // The callback runs once, after the loading panel finishes.
        UIManager.LoadScene("WeaponUpgrade", InternalLoadWeaponUpgrade);
    }

    void InternalLoadWeaponUpgrade()
    {
        gameObject.SetActive(false);
        // Deactivates the whole UIManager object, hiding every canvas under it.
        UI.gameObject.SetActive(false);
    }

    void CreatePrefsForLevelSelect()
    {
        // Creates the flag with 0 only when it is absent.
        if (!PlayerPrefs.HasKey("ComesFromMenu"))
            PlayerPrefs.SetInt("ComesFromMenu", 0);

        // Resets LevelToZoom to 1 only when the key already exists.
        if (PlayerPrefs.HasKey("LevelToZoom"))
            PlayerPrefs.SetInt("LevelToZoom", 1);

    }

    #endregion

    #region Ad Status Callback
    public void onVideoAdWatched(VideoResult result)
    {
    }

    public void onVideoFailed()
    {

    }

    #endregion
}
