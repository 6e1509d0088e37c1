/*
 * Gives its Rigidbody one push on the first physics step, along the main camera's forward and up
 * directions, weighted by thrustback and thrustup.
 */
using UnityEngine;

public class AddForceRBody : MonoBehaviour
{
    public float thrustback;
    public float thrustup;
    public Rigidbody rb;
    public bool shouldIthrow = true;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (shouldIthrow == true)
        {
            rb.AddForce((Camera.main.transform.forward * (thrustback) + Camera.main.transform.up * thrustup));
            // Clearing the flag stops the push from repeating on later steps.
            shouldIthrow = false;
        }

    }
}
