using UnityEngine;

public class _GoldPickup : MonoBehaviour {
    public AudioClip GoldSound;
    public int GoldValue = 1;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            GetComponent<AudioSource>().PlayOneShot(GoldSound);

            // Adds to the saved "Currency" total, reading a missing key as 0.
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + GoldValue);

            // The pickup is hidden and can't be touched again now, but destroyed only after the
            // clip length, so the sound can finish.
            GetComponent<Renderer>().enabled = false;
            GetComponent<Collider>().enabled = false;

            DestroyObject(gameObject, GoldSound.length);
        }
    }
}
