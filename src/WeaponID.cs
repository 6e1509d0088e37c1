/// <summary>
/// Player weapon types. Lower-cased names are matched inside pickup object names (SetID), and
/// PlayerWeaponSettings.Sort orders weapons by (int)id, Unarmed first. NONE means nothing is held.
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
