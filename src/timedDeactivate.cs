/*
 * Turns its GameObject off after waiting time seconds in a coroutine that begins when the object
 * is enabled.
 */
using UnityEngine;
using System.Collections;

public class timedDeactivate : MonoBehaviour
{
    public int time;

    private void OnEnable()
    {
        StartCoroutine("DeactivateCountdown");
        print("Start timer");
    }

    IEnumerator DeactivateCountdown()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 holds off the deactivation.
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (gameObject.activeSelf == true)
        {
            StartCoroutine(DeactivateCountdown());
        }
    }
}
