/*
 * Turns this object toward the player object taken from the main camera's CameraKick. It either
 * turns smoothly about the vertical axis only or snaps to face the player in full 3D.
 */
using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
    [Header("Player reference")]
    [SerializeField]
    private GameObject player_ref;
    [Header("Allign Y rotation to 0")]
    [SerializeField]
    private bool neutral_Y;
    [Header("Look at speed when Y rotation is active")]
    [SerializeField]
    private float damping;
	// Use this for initialization
	void Start ()
    {
        player_ref = Camera.main.transform.GetComponent<CameraKick>().playerObj;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (player_ref != null)
        {
            if (neutral_Y == true)
            {
                Vector3 theOther = player_ref.transform.position - transform.position;
                // Dropping the height difference keeps the rotation level, so the object turns
                // about Y without tilting.
                theOther.y = 0;
                Quaternion rotation = Quaternion.LookRotation(theOther);
                // Each frame closes a deltaTime*damping fraction of the remaining angle. A damping
                // of 0 never turns.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else
            {
                transform.LookAt(player_ref.transform);
            }
        }
    }
}
