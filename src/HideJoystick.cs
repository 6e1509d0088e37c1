/*
 * Finds two joystick objects and the joystick area by name when the scene starts, hides the
 * joystick only if the flag is set and the scene name contains "Sniper", and stops the area from
 * taking raycasts. When disabled, it shows the joystick again, turns raycasts back on and sets the
 * first level's time target on the TimeManager it found at start. OnDisable uses the references
 * filled in Start.
 */
using UnityEngine;

#pragma warning disable 0618 // Obsolete warning
#pragma warning disable 0612 // Obsolete warning


public class HideJoystick : MonoBehaviour
{
    [SerializeField] [ReadOnly] private UnityEngine.UI.Image joystickArea;

    [SerializeField] bool hideJoystick;
    TimeManager timeLevelManager;
    [SerializeField][ReadOnly] GameObject[] joystick = new GameObject[2];

    private void Start()
    {
        joystick[0] = FindObject("joystick_top_a");
        joystick[1] = FindObject("joystick_bottom");
        joystickArea = FindObject("joystick_area").GetComponent<UnityEngine.UI.Image>();

        if (hideJoystick && SceneManagement.Name.Contains("Sniper"))
        {
            for (int i = 0; i < joystick.Length; i++)
            {
                joystick[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < joystick.Length; i++)
            {
                joystick[i].SetActive(true);
            }
        }
        joystickArea.raycastTarget = false;

        timeLevelManager = FindObjectOfType<TimeManager>();
    }

    private GameObject FindObject(string name)
    {
        // Searches every loaded Transform, inactive ones included, and returns the first one whose
        // name matches. It logs the count and whether the name was found, and returns null if
        // nothing matches.
        Transform[] trs = Resources.FindObjectsOfTypeAll<Transform>();
        Debug.LogFormat("Number of objects: {0}", trs.Length);
        for (int i = 0; i < trs.Length; i++)
        {
            if (trs[i].name == name)
            {
                Debug.LogFormat("{0} found", name);
                return trs[i].gameObject;
            }
        }
        Debug.LogFormat("{0} not found", name);
        return null;
    }

    private void OnDisable()
    {
        for( int i = 0; i < joystick.Length; i++ )
        {
            joystick[i].SetActive(true);
        }
        joystickArea.raycastTarget = true;
        // Only index 0 changes, so the first level's target becomes 4 minutes 40 seconds.
        timeLevelManager.m_MinutesToBeat[0] = 4;
        timeLevelManager.m_SecondsToBeat[0] = 40;
    }
}
