using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's weapons: each child carries a Weapon and the active child is the one held.
/// New weapons are instantiated from the settings' set.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public PlayerWeaponSettings settings;
    public int maxWeapons = 2;
    public int totalWeapons;
    public List<Weapon> Weapons = new List<Weapon>();

    public Weapon this[int index] { get { return Weapons[index]; } }

    /// <summary>
    /// The child weapon with this id, locked or not; null when there is none.
    /// </summary>
    public Weapon this[WeaponID id]
    {
        get
        {
            for (int i = 0; i < Weapons.Count; i++)
            {
                if (Weapons[i].id == id) return Weapons[i];
            }
            return null;
        }
    }

    /// <summary>
    /// The last active child, as EarnAmmoScript reads it.
    /// </summary>
    public Weapon activeWeapon
    {
        get
        {
            Weapon active = null;
            for (int i = 0; i < Weapons.Count; i++)
            {
                if (Weapons[i].gameObject.activeSelf) active = Weapons[i];
            }
            return active;
        }
    }

    public WeaponID currentWeaponID
    {
        get
        {
            Weapon active = activeWeapon;
            return active ? active.id : WeaponID.NONE;
        }
    }

    void Awake()
    {
        Locator.Add(this);

        for (int i = 0; i < transform.childCount; i++)
        {
            Weapon weapon = transform.GetChild(i).GetComponent<Weapon>();
            if (weapon)
                Weapons.Add(weapon);
        }
        UpdateTotalWeapons();
    }

    public void SelectWeapon(WeaponID id)
    {
        for (int i = 0; i < Weapons.Count; i++)
        {
            Weapons[i].gameObject.SetActive(Weapons[i].id == id);
        }
    }

    /// <summary>
    /// Adds a weapon of this id from the settings as an inactive child; null when the settings
    /// have none.
    /// </summary>
    public Weapon SpawnWeapon(WeaponID id)
    {
        Weapon prefab = settings ? settings[id] : null;
        if (!prefab)
            return null;

        GameObject go = (GameObject)Instantiate(prefab.gameObject, transform);
        go.SetActive(false);

        Weapon weapon = go.GetComponent<Weapon>();
        Weapons.Add(weapon);
        return weapon;
    }

    /// <summary>
    /// The weapon stays a child but is locked and put away.
    /// </summary>
    public void DropWeapon(WeaponID id)
    {
        Weapon weapon = this[id];
        weapon.unlocked = false;
        weapon.gameObject.SetActive(false);
        UpdateTotalWeapons();
    }

    public void UpdateTotalWeapons()
    {
        totalWeapons = 0;
        for (int i = 0; i < Weapons.Count; i++)
        {
            if (Weapons[i].unlocked && Weapons[i].addsToTotalWeaps) totalWeapons++;
        }
    }
}
