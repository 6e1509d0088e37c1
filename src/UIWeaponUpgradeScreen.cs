using UnityEngine;

/// <summary>
/// Weapon upgrade screen of the WeaponUpgrade scene.
/// </summary>
public class UIWeaponUpgradeScreen : MonoBehaviour
{
    void Awake() => Locator.Add(this);

    /// <summary>
    /// Hides the screen and shows the UI that LoadWeaponUpgrade hid.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        UIManager ui = Locator.Get<UIManager>();
        if (ui)
        {
            ui.gameObject.SetActive(true);
        }
    }
}
