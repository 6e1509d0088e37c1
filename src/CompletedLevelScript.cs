/*
 * Button handlers for the level-complete pane. Each one resets the time scale to 1 before acting,
 * so a paused game runs again after a reload or a level change.
 */
using UnityEngine;
/// <summary>
/// manages the buttons for the complete level pane 
/// </summary>
public class CompletedLevelScript : MonoBehaviour
{
    private LaunchController launchController;
    private UIManager managerUI;
    public GameObject m_LevelSelectCanvas;
    // Use this for initialization
    void Start()
    {
        launchController = Locator.Get<LaunchController>();
        managerUI = Locator.Get<UIManager>();
    }
    public void TryAgain()
    {
        Time.timeScale = 1;
        SceneManagement.Load(SceneManagement.Index);
    }
    public void NextLevel()
    {
        Time.timeScale = 1;

        // The UI manager is looked up again if Start did not find it, and the method gives up if
        // it is still missing.
        if (!managerUI)
        {
            managerUI = Locator.Get<UIManager>();
        }
        if (!managerUI)
        {
            return;
        }
        int nextLevelIndex = SceneManagement.LevelIndex + 1;
        // Example: with levelCount 5, LevelIndex 4 gives 5, which is below 6, so the pane only
        // hides. LevelIndex 5 gives 6, so LevelSelect loads.
        if (nextLevelIndex < launchController.levelCount + 1)
        {
            gameObject.SetActive(false);
            return;
        }

        SceneManagement.Load("LevelSelect");
    }
    public void GameTrailer()
    {
    }
}
