using UnityEngine;

/// <summary>
/// Shows the end-of-level result screen.
/// </summary>
public class ResultScreenController : MonoBehaviour
{
    void Awake()
    {
        Locator.Add(this);
    }

    public void Open()
    {
        // The level-complete pane of the persistent UI.
        Locator.Get<UIManager>().m_LevelCompleteCanvas.SetActive(true);
        Debug.Log("Result screen opened");
    }

    void OnDestroy()
    {
        // The persistent pane goes with the level that opened it (TryAgain, leaving the level).
        UIManager UI = Locator.Get<UIManager>();
        if (UI && UI.m_LevelCompleteCanvas)
        {
            UI.m_LevelCompleteCanvas.SetActive(false);
        }
    }
}
