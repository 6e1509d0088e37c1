/*
 * Respawns gunPrefab here: while an instance exists the timer is held at spawnTime, and once it is
 * gone the timer counts down.
 */
using UnityEngine;

public class WeaponSpawn : MonoBehaviour {

	public GameObject gunPrefab;

    public GameObject gunInstance;

    private float timeLeft;

    public float spawnTime = 30.0f;

	void Start () {
	    // Zero means the first Update spawns a gun immediately.
	    timeLeft = 0.0f;
	}

	void Update () {
	    if(timeLeft > spawnTime || gunInstance)
	    {
            timeLeft = spawnTime;
        }
        else if(timeLeft <= 0.0f)
        {
            timeLeft = 0.0f;
            Spawn();
        }

        // With spawnTime 30, a new gun appears about 30 seconds after the previous one disappears.
        if(!gunInstance)
        {
            timeLeft -= Time.deltaTime;
        }
	}

	void Spawn()
	{
	    gunInstance = (GameObject)Instantiate(gunPrefab, transform.position, transform.rotation);
	    //to wait for the next respawn
	    timeLeft = spawnTime;
	}
}
