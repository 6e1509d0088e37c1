using UnityEngine;


/// <summary>
/// Provides a set of weapons you can play with the Player Kit.
/// </summary>

[CreateAssetMenu(fileName="NewPlayerWeaponSettings",menuName="Custom/Player Weapon Settings")]
public class PlayerWeaponSettings : ScriptableObject {

    [SerializeField, HideInInspector]
    WeaponID[] unlockables;
    [SerializeField, HideInInspector]
    Weapon[] weapons;
    // Access unlockable Weapons
    public WeaponID[] Unlockables { get { return unlockables; } }
    // Get all weapons
    public Weapon[] Weapons { get { return weapons; } }
    // Access any weapon by array index
    public Weapon this[int index] { get { return weapons[index]; } }
    // Access any weapon by WeaponID
    public Weapon this[WeaponID id] {
        get {
            for (int i = 0; i < weapons.Length; i++) {
                // Linear search returning the first match; null when no weapon has this id.
                if (weapons[i].id == id) return weapons[i];
            }
            return null;
        }
    }

    /// <summary>
    /// Sort all weapons based on their IDs.
    /// </summary>

    [ContextMenu("Sort")]
    public void Sort(){
        // Create a cloned reference
        Weapon[] items = new Weapon[weapons.Length];
        int count = 0;
        // Fill the array temporary array
        for (WeaponID id = WeaponID.Unarmed; id <= WeaponID.NONE; id++) {
            // Weapons are placed in id order, each id's weapons in their old order, so every
            // weapon is kept and the result has no empty slots.
            for (int i = 0; i < weapons.Length; i++) {
                if (weapons[i].id == id) {
                    // Assign the found weapon
                    items[count++] = weapons[i];
                }
            }
        }
        // Copy the temporary array
        weapons = items;
    }



}
