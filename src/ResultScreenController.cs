using UnityEngine;

/// <summary>
/// Shows the end-of-level result screen.
/// </summary>
public class ResultScreenController : MonoBehaviour
{
    public GameObject resultScreen;

    void Awake()
    {
        Locator.Add(this);
    }

    public void Open()
    {
        // With nothing assigned, the level-complete pane of the persistent UI is used.
        if (!resultScreen)
        {
            resultScreen = Locator.Get<UIManager>().m_LevelCompleteCanvas;
        }
        resultScreen.SetActive(true);
        Debug.Log("Result screen opened");
    }

    void OnDestroy()
    {
        // The persistent pane goes with the level that opened it (TryAgain, leaving the level).
        if (resultScreen)
        {
            resultScreen.SetActive(false);
        }
    }
}
