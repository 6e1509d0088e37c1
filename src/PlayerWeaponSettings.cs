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
        // Fill the array temporary array
        for (WeaponID id = WeaponID.Unarmed; (int)id < items.Length; id++) {
            // Each weapon lands at the index equal to its id's numeric value, starting from
            // Unarmed. The result has the same length as before, so ids at or beyond that length
            // are dropped, ids with no weapon leave null slots, and for duplicate ids only the
            // first is kept.
            for (int i = 0; i < weapons.Length; i++) {
                if (weapons[i].id == id) {
                    // Assign the found weapon
                    items[(int)id] = weapons[i];
                    // Go to next weapon
                    break;
                }
            }
        }
        // Copy the temporary array
        weapons = items;
    }



}
