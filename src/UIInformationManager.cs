using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD information: level number, enemy count and the skip-tutorial button.
/// </summary>
public class UIInformationManager : MonoBehaviour
{
    public static UIInformationManager Instance { get; private set; }

    public Text m_LevelText;
    public Text m_EnemyText;
    public GameObject SkipTutorialButton;

    void Awake()
    {
        // A copy brought in with the persistent UI again keeps the living one.
        if (!Instance)
        {
            Instance = this;
        }
    }
}
