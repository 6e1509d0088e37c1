/*
 * Settings popup. While it is enabled, it is registered with BackButton and the camera touch
 * control is hidden. On disable, it unregisters and, only in the Menu scene, resumes time and
 * brings back the touch control.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SettingsManager : MonoBehaviour, IPopup {

	public bool m_RateUsClicked;

	public GameObject m_CameraMoveTouch;

	public GameObject MyPauseCanvas;
	public GameObject rateUsButton;
    public GameObject privacyPolicyButton;

	public Text m_SettingsText;
    public Text m_FpsText;

    [System.Serializable]
    public struct ToggleButton
    {
        [SerializeField] bool on;
        [SerializeField] Image left;
        [SerializeField] Image right;
        [SerializeField] Sprite onSprite;
        [SerializeField] Sprite offSprite;

        public bool On { get { return on; } }

        public void Initialize()
        {
            TurnOn(false);
        }
        public void Press()
        {
            TurnOn(!on);
        }
        /// <summary>
        /// The two images always show opposite sprites: left shows the on sprite when on, and right
        /// shows the off sprite.
        /// </summary>
        public void TurnOn( bool value )
        {
            on = value;
            left.sprite = on ? onSprite : offSprite;
            right.sprite = on ? offSprite : onSprite;
        }
    }
    /// <summary>
    /// Press and TurnOn change this struct field in place. Start forces it off whatever value was
    /// serialized.
    /// </summary>
    [SerializeField] ToggleButton toggleButton;

    void Awake()
    {
        
    }

    void Start()
    {
        toggleButton.Initialize();
    }

	void OnEnable()
	{
		BackButton.AddPopup(this);

		m_RateUsClicked = false;

		m_CameraMoveTouch.SetActive(false);
	}


	void OnDisable()
	{
		BackButton.RemovePopup(this);

		// Outside the Menu scene, it returns early and leaves time scale and camera control for
		// the level's pause flow.
		if(SceneManagement.MenuIndex!=SceneManagement.Index)
			return;

		// Time resumes only if it was paused and rate-us was not clicked during this opening.
		if(Time.timeScale==0 && !m_RateUsClicked)
		{
			Time.timeScale=1;
		}
		m_CameraMoveTouch.SetActive(true);
	}


	public void RemovePopup()
	{
		CloseButtonClicked();
	}

	public void RateUsClicked()
	{
		m_RateUsClicked=true;
	}


	public void CloseButtonClicked()
	{
		this.gameObject.SetActive(false);
		// The pause canvas comes back only in level scenes.
		MyPauseCanvas.SetActive(SceneManagement.IsLevel);
	}


    public void ToggleFPS()
    {
        LaunchController launchController = Locator.Get<LaunchController>();
        // The early returns happen before Press, so the toggle never changes state without a
        // display to match it.
        if (!launchController) return;

        FPSDisplay fpsDisplay = launchController.GetComponent<FPSDisplay>();
        if (!fpsDisplay) return;

        toggleButton.Press();
        fpsDisplay.enabled = toggleButton.On;
    }
}
