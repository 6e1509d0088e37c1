/*
 * Refills the matching weapon's ammo when the player touches this pickup. If the player lacks that
 * weapon, the amount is added to a PlayerPrefs counter keyed by the weapon id's name instead.
 * Start caches the player and its weapons through Locator, and the collision and trigger handlers
 * call PickUpItem only for the player's own transform. A full weapon leaves the pickup in place,
 * plays fullSound and, in scenes whose name contains "Sniper", shows fullText for time seconds.
 */
using UnityEngine;
using System.Collections;

public class AmmoPickupC17 : MonoBehaviour {
	private GameObject playerGameObject;

	private PlayerWeapons playerWeapons;

	[ReadOnly] public WeaponID weaponID;

	[HideInInspector] public int weaponNumber;

	[ReadOnly] public AudioClip pickupSound;

	public AudioClip fullSound;

	[ReadOnly] public Texture2D ammoPickupReticle;

	[ReadOnly] public bool removeOnUse = true;

	[ReadOnly] public int ammoToAdd = 1;

	public int time;

	public GameObject fullText;

	void Start () {
		playerGameObject = Locator.Get<FPSPlayer>().gameObject;

		playerWeapons = Locator.Get<PlayerWeapons>();
	}

	public void PickUpItem()
	{
		Weapon weapon = this.playerWeapons[this.weaponID];

		if(!weapon)
		{
			this.SaveAmmoForLater();
			
			this.PickAndDestroy();
		}
		else if(weapon.ammo < weapon.maxAmmo)
        {
            // Caps the total at maxAmmo, e.g. ammo 28, maxAmmo 30, ammoToAdd 5 gives 33, so ammo
            // becomes 30.
            if(weapon.ammo + this.ammoToAdd > weapon.maxAmmo)
            {
                weapon.ammo = weapon.maxAmmo;
            }
            else
            {
            	weapon.ammo += this.ammoToAdd;
            }

            this.PickAndDestroy();
        }
        else
        {
            // When the weapon is full, nothing is added and the pickup is not destroyed, so
            // touching it again repeats this feedback.
            if(this.fullSound)
            {
                AudioSource.PlayClipAtPoint(this.fullSound, this.playerGameObject.transform.position, 0.75F);
            }

            if(SceneManagement.Name.Contains("Sniper") && this.fullText)
            {
                StartCoroutine(this.FullText());
            }
        }
	}

	void SaveAmmoForLater()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so repeated pickups accumulate in the
        // counter.
        int savedAmmoForWeapon = PlayerPrefs.GetInt(weaponID.ToString());
        PlayerPrefs.SetInt(weaponID.ToString(), savedAmmoForWeapon + ammoToAdd);
        Debug.Log(weaponID.ToString() + " " + PlayerPrefs.GetInt(weaponID.ToString()));
    }

    void PickAndDestroy()
    {
        if(this.pickupSound)
        {
            // Sniper scenes play the sound at the player's position rather than the pickup's.
            if(SceneManagement.Name.Contains("Sniper"))
            {
                AudioSource.PlayClipAtPoint(this.pickupSound, this.playerGameObject.transform.position, 0.75F);
            }
            else
            {
                AudioSource.PlayClipAtPoint(this.pickupSound, this.transform.position, 0.75F);
            }
        }

        if(this.removeOnUse)
        {
            Destroy(this.gameObject);
        }
    }

	void OnCollisionEnter(Collision o)
	{
	    if(o.transform == playerGameObject.transform)
        {
            PickUpItem();
        }
	}

	void OnTriggerEnter(Collider o)
	{
		if(o.transform == playerGameObject.transform)
        {
            PickUpItem();
        }
	}

	IEnumerator FullText()
    {
        fullText.SetActive(true);
        // The text stays visible for time whole seconds.
        yield return new WaitForSeconds(time);
        fullText.SetActive(false);

        yield break;
    }
}
