using UnityEngine;

/// <summary>
/// Weapon upgrade screen of the WeaponUpgrade scene.
/// </summary>
public class UIWeaponUpgradeScreen : MonoBehaviour
{
    void Awake() => Locator.Add(this);

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
