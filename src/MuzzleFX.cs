/*
 * Makes a muzzle flash flicker by giving it a random scale and z rotation on every frame while the
 * game is not paused.
 */
using UnityEngine;

public class MuzzleFX : MonoBehaviour {

	public float scaleParam = 0.5f;
	public Vector3  scaleVector = Vector3.one;
	public float rotationSpeed = 0.5f;

	public void Update () {
		if (Time.timeScale == 0)
			return;
		// With the default 0.5, the factor falls between 0.5 and 1.5 times scaleVector.
		transform.localScale = scaleVector * Random.Range(scaleParam, scaleParam*3);
		Vector3 rot = transform.localEulerAngles; 
		// With the default rotationSpeed, the z angle falls between 0 and 45 degrees.
		rot.z = Random.Range(0f, 90f*rotationSpeed);
		transform.localEulerAngles = rot;
	}

}
