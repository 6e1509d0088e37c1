/*
 * A serializable pair of a weapon image and its ammo text, editable in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WeaponSelectionObj
{
    public Image WeaponImg;
    public Text WeaponAmmo;
}
