using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Balance settings read, cached and applied at level start.</summary>
public class BalanceTests : SceneTest
{
    static string CachePath { get { return Path.Combine(Application.persistentDataPath, "DynamicBalanceSettings.json"); } }

    [Fact]
    public void WithoutADownloadTheBundledFileIsUsed()
    {
        Assert.True(Logged("Balance Settings URL: http://balance.example/DynamicVariables/com.example.game/balance-settings.json?q="));
        Assert.True(Logged("Dynamic Balance text equals zero"));
        Assert.False(File.Exists(CachePath));
        Run("load Level3");
        Assert.Equal(50f, BalanceCentral.instance.GetAmmoDrops());
        Assert.Equal(5, BalanceCentral.instance.GetInvulnerabilityDuration());
    }

    [Fact]
    public void KeysMatchWithoutCaseAndUnknownKeysAreIgnored()
    {
        BalanceCentral.instance.UseNewSettings("{\"LEVEL3_AMMODROPS\": 10, \"level3_AiDamage\": 25, \"level9_ammoDrops\": 3, \"others\": 1}");
        Assert.Contains("LEVEL3_AMMODROPS", File.ReadAllText(CachePath));
        Run("load Level3");
        Assert.Equal(10f, BalanceCentral.instance.GetAmmoDrops());
        Assert.Equal(25f, BalanceCentral.instance.GetAIDamage());
        Assert.Equal(50f, BalanceCentral.instance.GetAIHealthPoints());
        Run("load Tutorial");
        Assert.Equal(0f, BalanceCentral.instance.GetAmmoDrops());
    }

    [Fact]
    public void TheCachedDownloadComesBeforeTheBundledFile()
    {
        File.WriteAllText(CachePath, "{\"level3_ammoDrops\": 7}");
        BalanceCentral.instance.UseCurrentSettings();
        Run("load Level3");
        Assert.Equal(7f, BalanceCentral.instance.GetAmmoDrops());
    }

    [Fact]
    public void LevelStartAddsThePercentagesAndTruncatesWholeNumbers()
    {
        BalanceCentral.instance.UseNewSettings("{\"level3_ammoDrops\": 30, \"level3_aiDamage\": 25, \"level3_aiHealthPoints\": 15, "
            + "\"level3_healthPacks\": 10, \"level3_playerSpeed\": 15}");
        Run("load Level3");
        // Whole-number fields drop the fraction (5 × 30% = 1.5 adds 1, 10 × 25% = 2.5 adds 2); speeds keep it.
        Assert.Equal(12 + 3, Find<AmmoPickupC17>("Ammo Pickup Pistol").ammoToAdd);
        Assert.Equal(5 + 1, Find<AmmoPickupC17>("Ammo Pickup Sniper").ammoToAdd);
        Assert.Equal(10f + 2f, Find<EnemyWeapon>("Enemy1").damage);
        Assert.Equal(40f + 6f, Find<Stats>("Enemy1").MaxHealth);
        Assert.Equal(25f + 2f, Find<HealthPickup>("Health Pack").healthToAdd);
        Assert.Equal(4.6f, Find<FPSRigidBodyWalker>("FPS Player").walkSpeed, 4);
        Assert.Equal(9.2f, Find<FPSRigidBodyWalker>("FPS Player").sprintSpeed, 4);
    }
}
