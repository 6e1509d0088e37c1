using UnityEngine;

/// <summary>
/// Difficulty prompt: its buttons pick 0 (easy), 1 (medium) or 2 (hard).
/// </summary>
public class UIDifficultySelection : MonoBehaviour
{
    public void Select(int difficulty)
    {
        DynamicDifficultyManager.Instance.DifficultySelected(difficulty);
        gameObject.SetActive(false);
    }
}
