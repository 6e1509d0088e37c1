using UnityEngine;

/// <summary>
/// Variant of WeaponPickup. An existing locked weapon of this ID stays locked, nothing is dropped,
/// and the weapon is selected only when none is active.
/// </summary>
public class WeaponPickupC17 : MonoBehaviour
{
	private GameObject playerGameObject;

	private PlayerWeapons playerWeapons;

	public WeaponID weaponID;

	[HideInInspector] public int weaponNumber;

	public AudioClip pickupSound;

	public AudioClip fullSound;

	public Texture2D weaponPickupReticle;

	public bool removeOnUse = true;

	void Start()
	{
		this.playerGameObject = Locator.Get<FPSPlayer>().gameObject;

		this.playerWeapons = Locator.Get<PlayerWeapons>();
	}

	public void PickUpItem()
	{
        Weapon playerActiveWeapon = this.playerWeapons.activeWeapon;

        //player already has a gun of this type
        Weapon playerWeaponWithType = this.playerWeapons[this.weaponID];

        // GiveAmmo runs before SpawnWeapon, so a freshly spawned weapon gets no clip from this
        // pickup.
        if(playerWeaponWithType && playerWeaponWithType.unlocked)
        {
        	this.GiveAmmo(playerWeaponWithType);
        }

        if (!playerWeaponWithType)
        {
        	playerWeaponWithType = this.SpawnWeapon();
        }

        this.RemovePickup();

		// Selecting only when nothing is held keeps the current weapon in hand on later pickups.
		// A weapon that could not be spawned is not selected.
		if(playerWeaponWithType && playerWeapons.currentWeaponID == WeaponID.NONE)
		{
			this.playerWeapons.SelectWeapon(playerWeaponWithType.id);			
		}
	}

	void Unlock(Weapon weapon)
	{
	    weapon.unlocked = true;
	    // Weapons from pickups that stay after use are flagged, and Drop reads this flag.
	    weapon.dropWillDupe = !this.removeOnUse;
	    this.playerWeapons.UpdateTotalWeapons();
	}

	Weapon SpawnWeapon()
	{
		Weapon playerWeaponWithType = playerWeapons.SpawnWeapon(this.weaponID);

    	// When PlayerWeapons cannot spawn this ID, nothing is unlocked.
    	if(!playerWeaponWithType){
    		return null;
    	}
    	
		this.Unlock(playerWeaponWithType);

    	return playerWeaponWithType;
	}

	void GiveAmmo(Weapon weapon)
	{
		// Ammo is given only below max, only by a consumed pickup, and only when meleeSwingDelay
		// is 0. Example: ammo 25, bulletsPerClip 10, maxAmmo 30 gives 30.
		if(weapon.ammo < weapon.maxAmmo && this.removeOnUse && weapon.meleeSwingDelay == 0)
		{
		    if(weapon.ammo + weapon.bulletsPerClip > weapon.maxAmmo)
		    {
		        weapon.ammo = weapon.maxAmmo;
		    }
		    else
		    {
		    	weapon.ammo += weapon.bulletsPerClip;
		    }
		}
		else if(this.fullSound)
    	{
    	    //Play fullSound
    	    AudioSource.PlayClipAtPoint(this.fullSound, this.transform.position, 0.75F);
    	}
	}

	void Drop(Weapon weapon, Weapon activeWeapon)
	{
		//player has the max number of weapons
        	//this will replace the current weapon
        	if(this.playerWeapons.totalWeapons == this.playerWeapons.maxWeapons + 1 && weapon.addsToTotalWeaps)
        	{
            		//see if the player is holding a droppable weapon
            		if(activeWeapon.droppable && weapon.id != activeWeapon.id)
            		{
            		    //drop the current weapon
            		    this.playerWeapons.DropWeapon(this.playerWeapons.currentWeaponID);
            		}
            		else
            		{
            		    //the player is holding an unique weapon,
            		    //we drop a regular one
            		    Weapon weaponToRemove = null;
            		    for(int i = 0; i < this.playerWeapons.Weapons.Count; i++)
            		    {
            		        weaponToRemove = this.playerWeapons[i];
            		        if(weaponToRemove.droppable && weapon.id != weaponToRemove.id && weaponToRemove.unlocked)
                        	{
                        		break;
                    		    }
                		}
                
                		//if the pickup is destroyed when used then we can actually drop a weapon
                		//since the player will never gain infinite ammo off of it
                		if(weaponToRemove && this.removeOnUse && !weapon.dropWillDupe)
                		{
                		    this.playerWeapons.DropWeapon(weaponToRemove.id);
                		}
                		else if(weaponToRemove){
                		    weaponToRemove.unlocked = false;
                		    weaponToRemove.dropWillDupe = false;
                		    weapon.dropWillDupe = true;
                		}
            		}
        	}
	}

	void RemovePickup()
	{
		if(this.pickupSound)
		{
            // In scenes whose name contains "Sniper" the sound plays at the player instead of at
            // the pickup.
            if(SceneManagement.Name.Contains("Sniper"))
            {
                AudioSource.PlayClipAtPoint(this.pickupSound, this.playerGameObject.transform.position, 0.75F);
            }
            else
            {
                AudioSource.PlayClipAtPoint(this.pickupSound, this.transform.position, 0.75F);
            }
		}

		if (this.removeOnUse)
		{
		    // A pickup with removeOnUse off stays and can be used again.
		    Destroy(this.gameObject);
		}
	}

	void OnCollisionEnter (Collision o)
	{
	    // playerGameObject is set in Start. Contacts before Start are ignored.
	    if(playerGameObject == null)
	    {
	        return;
	    }
	    
		// Any touch by the player picks up, however many weapons are held.
		if(o.transform == this.playerGameObject.transform)
		{
		    this.PickUpItem();
		}
	}

	void OnTriggerEnter (Collider o)
	{
	    if(playerGameObject == null)
	    {
	        return;
	    }
	    
		if(o.transform == this.playerGameObject.transform)
		{
		    this.PickUpItem();
		}
	}


	/// <summary>
	/// Editor menu that sets weaponID from the GameObject name, ignoring case. If several enum
	/// names match, the last one in enum order wins.
	/// </summary>
	[ContextMenu ("Set ID")]
	void SetID()
	{
		var weaponNames = System.Enum.GetValues(typeof(WeaponID));
		string weaponName = string.Empty;
		string pickupName = string.Empty;
		for(int i = 0; i < weaponNames.Length; i++)
		{
			weaponName = weaponNames.GetValue(i).ToString();
			weaponName = weaponName.ToLower();
			pickupName = name.ToLower();
			if (pickupName.Contains(weaponName))
			{
				weaponID = (WeaponID)weaponNames.GetValue(i);
			}
		}
	}
}
