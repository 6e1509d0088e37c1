using UnityEngine;

/// <summary>
/// Rate-us prompt.
/// </summary>
public class RateUsManager : MonoBehaviour
{
}
