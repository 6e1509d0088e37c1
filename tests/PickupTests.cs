using UnityEngine;
using Xunit;

/// <summary>Walking onto the level's pickups, and the ammo and weapon rules behind them.</summary>
public class PickupTests : SceneTest
{
    static FPSPlayer Player { get { return Find<FPSPlayer>("FPS Player"); } }

    static PlayerWeapons Weapons { get { return Find<PlayerWeapons>("Weapons"); } }

    [Fact]
    public void PickupsAroundTheStartAreTaken()
    {
        Run("load Level1", "wait 2");
        float hurt = Player.hitPoints;
        Run("move \"FPS Player\" 3 0 0", "move \"FPS Player\" -3 0 0");
        Assert.Equal(36, Weapons[WeaponID.Pistol].ammo);
        Assert.Null(Find<AmmoPickupC17>("Ammo Pickup Pistol"));
        Assert.Equal(Mathf.Min(hurt + 25f, 100f), Player.hitPoints);
        Assert.Null(Find<HealthPickup>("Health Pack"));

        // Stepping off and back on before its sound ends adds nothing more.
        Run("move \"FPS Player\" 0 0 -3", "move \"FPS Player\" 0 0 0", "move \"FPS Player\" 0 0 -3");
        Assert.Equal(5, PlayerPrefs.GetInt("Currency"));
        Assert.False(Find<MeshRenderer>("Gold Pickup").enabled);
        // The apple, 3 m to the left, is shot down.
        Run("turn \"FPS Player\" -90 7.6", "send \"FPS Player\" Fire");
        Assert.True(Find<Rigidbody>("Apple").useGravity);
        Assert.True(Logged("Audio: play apple_pop"));

        // The gun at the spawn point: taken, back 30 s later, and taken again for a clip.
        Run("move Enemy1 0 -10 0", "move Enemy2 0 -10 0", "move Enemy3 0 -10 0", "move \"FPS Player\" 6 0 3");
        Weapon rifle = Weapons[WeaponID.Rifle];
        Assert.Equal(60, rifle.ammo);
        Assert.True(rifle.unlocked);
        Assert.Equal(WeaponID.Pistol, Weapons.currentWeaponID);
        WeaponSpawn spawn = Find<WeaponSpawn>("Weapon Spawn");
        Run("move \"FPS Player\" 0 0 0", "wait 29.5");
        Assert.False(spawn.gunInstance);
        Run("wait 1", "move \"FPS Player\" 6 0 3");
        Assert.Equal(90, rifle.ammo);
    }

    [Fact]
    public void AmmoIsClampedBankedForMissingWeaponsAndLeftWhenFull()
    {
        Run("load Level1");
        Weapons[WeaponID.Pistol].ammo = 40;
        Run("move \"FPS Player\" 3 0 0", "move \"FPS Player\" 3 0 3");
        Assert.Equal(48, Weapons[WeaponID.Pistol].ammo);
        Assert.Equal(5, PlayerPrefs.GetInt("Sniper"));
        Assert.Null(Find<AmmoPickupC17>("Ammo Pickup Sniper"));
        Run("load Level1", "move \"FPS Player\" 3 0 3");
        Assert.Equal(10, PlayerPrefs.GetInt("Sniper"));

        // A full weapon: the full sound, the pickup stays, and a Sniper scene shows the text for its time.
        Run("load SniperHorde", "move \"FPS Player\" 3 0 0");
        Assert.True(Logged("Audio: ammo_full"));
        Assert.NotNull(Find<AmmoPickupC17>("Ammo Pickup Sniper"));
        Assert.True(Find<Transform>("ammo_full_text").gameObject.activeSelf);
        Run("wait 2.1");
        Assert.False(Find<Transform>("ammo_full_text").gameObject.activeSelf);
    }

    [Fact]
    public void WeaponPickupsSpawnUnlockAndDropAtTheLimit()
    {
        // A C17 pickup spawns and unlocks without taking the held pistol out of hand; the plain
        // pickup is still taken with one weapon counted, and its weapon is held.
        Run("load Level1", "move \"FPS Player\" 6 0 0");
        Assert.True(Weapons[WeaponID.Shotgun].unlocked);
        Assert.Equal(1, Weapons.totalWeapons);
        Assert.Equal(WeaponID.Pistol, Weapons.currentWeaponID);
        Run("move \"FPS Player\" -3 0 3");
        Assert.True(Weapons[WeaponID.Sniper].unlocked);
        Assert.Equal(WeaponID.Sniper, Weapons.currentWeaponID);
        Assert.Null(Find<WeaponPickup>("Weapon Pickup Sniper"));

        // No counted weapon yet, holding the droppable pistol: the sniper takes the one slot, the
        // pistol is dropped, and the new sniper is spawned, unlocked and held.
        Run("load Level1", "move \"FPS Player\" -3 0 3");
        Weapon sniper = Weapons[WeaponID.Sniper];
        Assert.True(sniper.unlocked);
        Assert.Equal(15, sniper.ammo);
        Assert.Equal(WeaponID.Sniper, Weapons.currentWeaponID);
        Assert.False(Weapons[WeaponID.Pistol].unlocked);
        Assert.Same(Weapons.transform, sniper.transform.parent);
        Assert.Null(Find<WeaponPickup>("Weapon Pickup Sniper"));

        // Holding a weapon that can't be dropped, the rack that stays locks the pistol instead.
        Run("load Level1", "send Weapons SelectWeapon Unarmed", "move \"FPS Player\" -6 0 3");
        Assert.False(Weapons[WeaponID.Pistol].unlocked);
        Assert.True(Weapons[WeaponID.Rifle].dropWillDupe);
        Assert.Equal(WeaponID.Rifle, Weapons.currentWeaponID);
        Assert.NotNull(Find<WeaponPickup>("Weapon Rack Rifle"));
    }
}
