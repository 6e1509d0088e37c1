using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 and 6: balance settings read, cached and applied at level start.</summary>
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
}
