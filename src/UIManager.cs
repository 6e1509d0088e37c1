/*
 * Central UI hub, kept alive across scene loads as a single instance. Awake registers it and its
 * gameplay UI with Locator, destroys later copies, and seeds the sensitivity settings on first
 * launch. When a scene finishes loading, it switches the menu, gameplay and power-up canvases by
 * scene name. It uses lastScene and the loading panel's state to decide whether to open the
 * power-up screen. Callers push health, ammo and stamina ratios through its setters and read
 * sensitivities from it, and the static LoadScene methods route loads through the UILoading panel
 * when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; any later UIManager finds it set and destroys
    /// itself.
    /// </summary>
    private static UIManager instance;
    private LaunchController launchController;
    public GameObject m_GamePlayCanvas;
    public GameObject m_MenuCanvas;
    public GameObject m_PowerUpCanvas;
    public GameObject m_HeadshotCanvas;
    public GameObject rateUsGameObject;
    public GameObject m_LevelCompleteCanvas;
    public UISaveMe saveMe;
    public SaveLifeScript m_SaveLifeButton;
    public EarnAmmoScript m_EarnAmmoButton;
    public Slider m_HealthBar;
    public Slider m_AmmoBar;
    public Slider m_StaminaBar;
    public GameObject killStreakText;
    public GameObject m_GamePlayButtons;
    public UIMovementTouch m_CameraMovement;
    public Slider m_MovementSlider;
    public Slider m_CameraSlider;
    /// <summary>
    /// Assigned from UILoading.Start, together with m_LoadingText, using the loading panel's own
    /// slider and label.
    /// </summary>
    public Slider m_TipSlider;
    public Text m_LoadingText;
    public CubePickupUI m_CubeUIManager;

    [SerializeField] private UIGamePlay gameplay;
    /// <summary>
    /// Used by LoadScene to show progress; OnLevelWasLoaded also checks whether it is still active.
    /// </summary>
    [SerializeField] private UILoading loader;

    [SerializeField] private RateUsManager rateUs;

    [SerializeField] private UIDifficultySelection difficultySelection;

    public UIRemoveAdsGameplay removeAds;
    [SerializeField] private int adsCount;

    public GameObject invulnerabilityPanel;

    private Text invulnerabilityCountText;

    /// <summary>
    /// Returns gameplay manager
    /// </summary>
    public UIGamePlay GamePlay { get { return gameplay; } }

    /// <summary>
    /// Returns loading canvas
    /// </summary>
    public UILoading Loader { get { return loader; } }

    /// <summary>
    /// Returns rate us manager
    /// </summary>
    public RateUsManager RateUs { get { return rateUs; } }

    /// <summary>
    /// Returns difficulty prompt manager
    /// </summary>
    public UIDifficultySelection DifficultySelection { get { return difficultySelection; } }

    /// <summary>
    /// Max Full Screen Ads
    /// </summary>
    public int AdsCount { get { return adsCount; } set { adsCount = value; } }

    /// <summary>
    /// A value of "Menu" makes the next LevelSelect load open the power-up screen once;
    /// UIMenu.PlayButton sets it, and UILoading.Start overwrites it with the current scene name.
    /// </summary>
    public string lastScene = string.Empty;

    void Awake()
    {
        if (instance)
        {
            // The first instance wins; a duplicate removes its whole GameObject at once.
            DestroyImmediate(gameObject);
        }
        else
        {
            Locator.Add<UIGamePlay>(gameplay);
            Locator.Add<UIManager>(this);
            instance = this;
            // Keeps the manager and its canvases across scene changes, which lets OnLevelWasLoaded
            // reconfigure them.
            DontDestroyOnLoad(this);

            if (gameplay && gameplay.joystick)
            {
                // Only the surviving instance creates the joystick's virtual axes.
                gameplay.joystick.CreateVirtualAxes();
            }
        }

        // GetInt returns 0 for a missing key, so this runs until the flag is stored; it seeds both
        // sensitivities at 10, which the getters below turn into 1.0.
        if(PlayerPrefs.GetInt("FirstTime") != 1)
        {
            PlayerPrefs.SetInt("FirstTime", 1);
            PlayerPrefs.SetInt("Movement", 10);
            PlayerPrefs.SetInt("Camera", 10);
            m_CameraSlider.value = 10;
            m_MovementSlider.value = 10;
        }

        if (invulnerabilityPanel != null)
        {
            // Looked up before the panel is hidden, because GetComponentInChildren without
            // includeInactive skips inactive objects.
            invulnerabilityCountText = invulnerabilityPanel.GetComponentInChildren<Text>();
            invulnerabilityPanel.SetActive(false);
        }

    }

    /// <summary>
    /// Resets the sliders only; the stored preferences change only through CameraChange and
    /// MovementChange.
    /// </summary>
    public void RestoreDefaults()
    {
        m_CameraSlider.value = 10;
        m_MovementSlider.value = 10;
    }

    private void InitSensitivity()
    {
        // A missing key reads as 0.
        m_MovementSlider.value = PlayerPrefs.GetInt("Movement");
        m_CameraSlider.value = PlayerPrefs.GetInt("Camera");
    }

    private void OnLevelWasLoaded(int level)
    {
        // Fetched lazily; with no LaunchController registered, the level loop below does nothing.
        if (!launchController)
        {
            launchController = Locator.Get<LaunchController>();
        }

        // Matches scene names "Level1" to "LevelN", where N is levelCount; with levelCount 3,
        // "Level2" matches at i = 1.
        for (int i = 0; launchController && i < launchController.levelCount; i++)
        {
            if (SceneManagement.Name == "Level" + (i + 1))
            {

                m_PowerUpCanvas.SetActive(false);
                m_GamePlayCanvas.SetActive(true);
                gameplay.joystick.enabled = true;
                // If the tap prompt is still shown, it is swapped for the crosshairs.
                if (gameplay.tapIcon.gameObject.activeSelf)
                {
                    gameplay.tapLabel.gameObject.SetActive(false);
                    gameplay.tapIcon.gameObject.SetActive(false);
                    gameplay.crosshairs.gameObject.SetActive(true);
                }
                invulnerabilityPanel.SetActive(false);
            }
        }

        if (SceneManagement.Name == "LevelSelect")
        {
            m_MenuCanvas.SetActive(false);
            m_GamePlayCanvas.SetActive(false);

            // While the loading panel is still showing, the power-up screen is not opened and
            // lastScene stays unchanged.
            if (loader.gameObject.activeSelf)
                return;

            else if (lastScene == "Menu")
            {
                // Cleared afterwards so the power-up screen opens only once per trip from the
                // menu.
                OpenPowerUpScreen();
                lastScene = string.Empty;
            }
        }

        if (SceneManagement.Name == "Menu")
        {
            m_MenuCanvas.SetActive(true);
            m_GamePlayCanvas.SetActive(false);
            m_PowerUpCanvas.SetActive(false);
        }

    }

    private void OpenPowerUpScreen()
    {
        m_PowerUpCanvas.SetActive(true);
        // Activates the first child too, since enabling the canvas alone leaves an inactive child
        // hidden.
        m_PowerUpCanvas.transform.GetChild(0).gameObject.SetActive(true);
    }

    private void CameraChange()
    {
        PlayerPrefs.SetInt("Camera", (int) m_CameraSlider.value);
    }

    private void MovementChange()
    {
        PlayerPrefs.SetInt("Movement", (int) m_MovementSlider.value);
    }

    /// <summary>
    /// Sets stamina bar progress
    /// </summary>
    /// <param name="current"></param>
    /// <param name="max"></param>
    public void SetStamina(float current, float max)
    {
        // Ratio for the bar; 30 of 120 stamina gives 0.25. max must be non-zero.
        m_StaminaBar.value = current / max;
    }

    /// <summary>
    /// Sets ammo bar progress
    /// </summary>
    /// <param name="current"></param>
    /// <param name="clipMax"></param>
    public void SetAmmo(float current, float clipMax)
    {
        // Same ratio form; 12 of 30 rounds gives 0.4.
        m_AmmoBar.value = current / clipMax;
    }

    public void SetHealth(float current, float healthMax)
    {
        // Overheal is capped at a full bar; values below zero are not clamped here.
        if (current > healthMax)
        {
            m_HealthBar.value = 1;
        }
        else
        {
            m_HealthBar.value = current / healthMax;
        }
    }


    /// <summary>
    /// Sets the invulnerability panel status
    /// </summary>
    /// <param name="invulnerabilityShield"></param>
    public void SetInvulnerabilityPanelStatus(bool invulnerabilityShield)
    {
        if (invulnerabilityShield)
        {
            // Switching off and then on restarts the panel even if it is already active, so its
            // enable logic and animation play from the start.
            invulnerabilityPanel.SetActive(false);
            invulnerabilityPanel.SetActive(true);
        }
        else
        {
            // Closing goes through the Animator trigger; this path does not deactivate the panel
            // itself.
            invulnerabilityPanel.GetComponent<Animator>().SetTrigger("CloseShieldTrigger");
        }
    }

    public void UpdateInvulnerabilityShieldText(string text)
    {
        // Writes to the Text found in Awake, which needs invulnerabilityPanel assigned at that
        // time.
        invulnerabilityCountText.text = text;
    }

    /// <summary>
    /// Invulnerability Panel Event
    /// </summary>
    public void DisableInvulnerabilityPanelEvent()
    {
        invulnerabilityPanel.SetActive(false);
    }

    /// <summary>
    /// Gets movement sensitivity value
    /// </summary>
    /// <returns></returns>
    public float GetMovementSensitivity()
    {
        // A slider value of 10 gives 1.0, and 5 gives 0.5.
        return (float)m_MovementSlider.value * 0.1f;

    }

    /// <summary>
    /// Gets camera sensitivity value
    /// </summary>
    /// <returns></returns>
    public float GetCameraSensitivity()
    {
        return (float)m_CameraSlider.value * 0.1f;

    }

    /// <summary>
    /// Loads Scene with Loading Screen
    /// </summary>
    /// <param name="name"></param>
    public static void LoadScene(string name)
    {
        // With a loader the load shows progress; otherwise SceneManagement loads without the
        // panel.
        if (instance && instance.loader)
            instance.loader.LoadAsync(name);
        else
            SceneManagement.LoadAsync(name);
    }

    /// <summary>
    /// Loads Scene with Loading Screen
    /// </summary>
    /// <param name="name"></param>
    public static void LoadScene(string name, UnityAction call)
    {
        // The callback is passed on only when the loader exists; the fallback load does not use
        // it.
        if (instance && instance.loader)
            instance.loader.LoadAsync(name, call);
        else
            SceneManagement.LoadAsync(name);
    }

    System.Collections.IEnumerator OpenPowerupOnLevelLoaded()
    {
        // Yields every frame until the loading panel is hidden, then ends.
        while (loader.gameObject.activeSelf)
        {
            yield return null;
        }
    }
}
