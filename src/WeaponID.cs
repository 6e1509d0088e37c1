/// <summary>
/// Player weapon types. Lower-cased names are matched inside pickup object names (SetID), and
/// (int)id is the index PlayerWeaponSettings.Sort uses, so Unarmed is 0. NONE means nothing is held.
/// </summary>
public enum WeaponID
{
    Unarmed,
    Knife,
    Pistol,
    Shotgun,
    Rifle,
    Sniper,
    NONE
}
