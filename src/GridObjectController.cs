/*
 * Mirrors one trigger cell into the grandparent AIPlayer's detectionArray: an entering object
 * fills the slot numbered by this object's name, and exiting clears it.
 */
using UnityEngine;

public class GridObjectController : MonoBehaviour
{
    [SerializeField] [ReadOnly] private int index;

    private void Awake()
    {
        // Takes the characters from index 7 onward, so a 9-character name ending in "12" gives
        // index 12; a shorter name or non-digit suffix throws.
        string s = gameObject.name.Substring(7);
        index = int.Parse(s);
    }

    private void OnTriggerEnter(Collider other)
    {
        gameObject.transform.parent.parent.GetComponent<AIPlayer>().detectionArray[index] = other.gameObject;      
    }

    private void OnTriggerExit(Collider other)
    {
        // Clears the slot on any exit, even if another collider is still inside the same cell.
        gameObject.transform.parent.parent.GetComponent<AIPlayer>().detectionArray[index] = null;
    }
}
