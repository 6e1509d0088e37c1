/*
 * Keeps an object floating until a hit or contact makes it drop. The first ApplyDamage or
 * collision plays a pop at a random pitch and turns on gravity, and later calls do nothing.
 */
using UnityEngine;

public class AppleFall : MonoBehaviour {

    private Transform myTransform;

    void Start () 
    {
        myTransform=transform;
    }
    
    public void ApplyDamage(float damage) {            
        // A false useGravity means the object has not fallen yet, so the sound plays only once.
        if (!myTransform.GetComponent<Rigidbody>().useGravity) {
            //Play pop sound
            gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.75f*Time.timeScale,1f*Time.timeScale);
            // Pitch scales with timeScale, e.g. timeScale 0.5 gives a pitch between 0.375 and 0.5.
            gameObject.GetComponent<AudioSource>().Play();
                
            //Enable rigidbody component
            myTransform.GetComponent<Rigidbody>().useGravity = true;
        }
    }
    
    public void OnCollisionEnter() {
        if (!myTransform.GetComponent<Rigidbody>().useGravity) {
            //Play pop sound
            gameObject.GetComponent<AudioSource>().pitch = Random.Range(0.75f*Time.timeScale,1f*Time.timeScale);
            gameObject.GetComponent<AudioSource>().Play();
                
            //Enable rigidbody component
            myTransform.GetComponent<Rigidbody>().useGravity = true;
        }
    }
    
}
