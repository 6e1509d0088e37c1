using UnityEngine;

/// <summary>
/// Level select controller; level is the selected level.
/// </summary>
public class NewLevelSelectManager : MonoBehaviour
{
    public static NewLevelSelectManager instance;

    public int level;

    void Awake()
    {
        instance = this;
    }
}
