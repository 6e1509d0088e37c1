using UnityEngine;

/// <summary>
/// Test bot. Its detection grid cells (GridObjectController) write what they hold into detectionArray by cell index.
/// </summary>
public class AIPlayer : MonoBehaviour
{
    public GameObject[] detectionArray;
}
