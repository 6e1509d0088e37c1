/*
 * Drives a loading panel that shows scene-load progress and runs one-shot callbacks. LoadAsync
 * activates the panel, starts the scene load through SceneManagement, and runs a coroutine that
 * eases the slider toward the operation's progress each frame. When the bar reaches 100 the panel
 * hides itself, so the close listeners fire in OnDisable before the load listeners run. While
 * enabled, the panel shows one randomly chosen element and is registered with BackButton. On Start
 * it hands its slider and label to UIManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading Panel Controller
/// </summary>
public class UILoading : MonoBehaviour, IPopup
{
    #region Private Fields

    /// <summary>
    /// Index picked by OnEnable; OnDisable hides the element at this same index.
    /// </summary>
    int elementIndex;
    UIManager managerUI;

    /// <summary>
    /// Corotine Handle
    /// </summary>
    Coroutine loadingCoroutine = null;

    /// <summary>
    /// Async Operation
    /// </summary>
    AsyncOperation asyncOperation;

    /// <summary>
    /// Filled by LoadAsync(sceneName, call) and cleared after each run, so each listener fires for
    /// one finished load only.
    /// </summary>
    UnityEvent onLoaded = new UnityEvent();

    /// <summary>
    /// Filled by AddOnClose; run and cleared on every disable, including when the loading coroutine
    /// finishes.
    /// </summary>
    UnityEvent onClose = new UnityEvent();
    #endregion

    #region Public Fields
    /// <summary>
    /// Loading percentage Label
    /// </summary>
    [SerializeField] Text loadingLabel;

    /// <summary>
    /// Loading Bar
    /// </summary>
    [SerializeField] Slider loadingBar;

    /// <summary>
    /// Optional set of objects; one is shown at random per activation, and a null or empty array
    /// skips this.
    /// </summary>
    [SerializeField] private GameObject[] element;
    #endregion

    #region Unity CallBacks

    void Awake() => Locator.Add(this);

    void Start()
    {
        managerUI = Locator.Get<UIManager>();

        // Without a registered UIManager the panel still loads, but nothing is shared with the
        // manager.
        if (!managerUI)
            return;
        // Records the scene the panel started in; UIManager.OnLevelWasLoaded compares lastScene
        // with "Menu".
        managerUI.lastScene = SceneManagement.Name;

        managerUI.m_TipSlider = loadingBar;
        managerUI.m_LoadingText = loadingLabel;
    }

    void OnEnable()
    {
        BackButton.AddPopup(this);

        if (element == null || element.Length == 0)
            return;
        // Random.Range with ints excludes the upper bound, so 3 elements give index 0, 1 or 2.
        elementIndex = Random.Range(0, element.Length);
        element[elementIndex].SetActive(true);
    }

    void OnDisable()
    {
        if (element != null && element.Length > 0)
            element[elementIndex].SetActive(false);
        BackButton.RemovePopup(this);

        // Close listeners fire on any disable, whether the coroutine ended or something else hid
        // the panel.
        OnCloseInvoke();
    }
    #endregion

    #region Button Action Listeners

    /// <summary>
    /// Back action: a scene that SceneManagement.IsLevel reports as a level returns to LevelSelect,
    /// Tutorial and LevelSelect go to Menu, and any other scene does nothing.
    /// </summary>
    public void RemovePopup()
    {
        if (SceneManagement.IsLevel)
            SceneManagement.Load("LevelSelect");
        else
        {
            switch (SceneManagement.Name)
            {
                case "Tutorial":
                case "LevelSelect":
                    SceneManagement.Load("Menu");
                    break;
            }
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Load Async Operation
    /// </summary>
    /// <param name="sceneName"></param>
    public void LoadAsync(string sceneName)
    {
        //Activate Panel
        gameObject.SetActive(true);

        //Load Scene and Stop Current corotine
        asyncOperation = SceneManagement.LoadAsync(sceneName);

        // Otherwise the old coroutine would keep writing the bar alongside the new one.
        if (loadingCoroutine != null)
            StopCoroutine(loadingCoroutine);

        // The coroutine loops while the bar is below 100, so resetting to 0 restarts the animation
        // for each load.
        loadingBar.value = 0f;
        // Runs after the SetActive(true) above, because a coroutine cannot start on an inactive
        // GameObject.
        InternalLoadAsync();
    }

    /// <summary>
    /// Load Async Operation
    /// </summary>
    /// <param name="sceneName"></param>
    public void LoadAsync(string sceneName, UnityAction call)
    {
        //Activate Panel
        LoadAsync(sceneName);
        // Added after the load starts; it still runs because listeners are invoked only when the
        // coroutine's loop ends.
        onLoaded.AddListener(call);
    }

    public void AddOnClose(UnityAction call)
    {
        // Reads NewLevelSelectManager.instance.level for the log before registering the listener.
        Debug.LogFormat("Level Select Manager: {0}", NewLevelSelectManager.instance.level);
        onClose.AddListener(call);
    }
    #endregion

    #region Internal Methods
    void InternalLoadAsync()
    {
        loadingCoroutine = StartCoroutine(IE_LoadAsync());
    }

    /// <summary>
    /// Loading Corotuine
    /// </summary>
    System.Collections.IEnumerator IE_LoadAsync()
    {
        float to = 0f;
        // Grows by deltaTime / 0.5 per frame and reaches 1 after half a second; Mathf.Lerp clamps
        // it there, so the bar then tracks the progress directly.
        float time = 0f;

        //until loading on 100%
        while (loadingBar.value < 100f && gameObject.activeSelf)
        {
            //Animate Same time
            time += Time.deltaTime / 0.50f;
            // progress runs from 0 to 1, so the target is a percentage; 0.6 gives 60.
            to = asyncOperation.progress * 100f;

            //Set Progress bar
            SetLoadingBar(0f, to, time);
            //Set Percentage
            loadingLabel.text = string.Format("Loading {0}%", Mathf.RoundToInt(to));
            // Waits one frame per update; the loop also stops once the panel is deactivated.
            yield return null;
        }

        // Hiding first runs OnDisable, so close listeners fire before the load listeners invoked
        // next.
        gameObject.SetActive(false);
        OnLoadedInvoke();
    }

    void SetLoadingBar(float from, float to, float time)
    {
        // Example: 0.25 s into a load at progress 0.6, time is 0.5 and the bar shows 30 while the
        // label already reads 60%.
        loadingBar.value = Mathf.Lerp(from, to, time);
    }

    void OnLoadedInvoke()
    {
        if (onLoaded == null)
            return;

        onLoaded.Invoke();
        // Clearing after the invoke makes every listener one-shot.
        onLoaded.RemoveAllListeners();
    }

    void OnCloseInvoke()
    {
        if (onClose == null)
            return;

        onClose.Invoke();
        onClose.RemoveAllListeners();
    }
    #endregion
}
