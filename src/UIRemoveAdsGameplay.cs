using UnityEngine;

/// <summary>
/// In-game remove-ads popup.
/// </summary>
public class UIRemoveAdsGameplay : MonoBehaviour
{
}
