/*
 * Holds a static Instance reference and two read-only-in-Inspector lists of ammo and weapon item
 * positions; the class itself sets neither.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIPlayerPersistent : MonoBehaviour
{
    public static AIPlayerPersistent Instance;
    
    [ReadOnly] public List<Vector3> ammoItemPositions = new List<Vector3>();
    [ReadOnly] public List<Vector3> weaponItemPositions = new List<Vector3>();
}
