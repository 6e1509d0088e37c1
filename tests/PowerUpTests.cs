/*
 * Tallies ChoosePowerUp over many seeded draws to check its weights, the 30-in-100 share for none,
 * the exclusion of owned power-ups and the once-a-day rules. It also follows the Play offer: the
 * skip when NoStartPowerUp is set, the rewarded-video request, the grant ten seconds later and the
 * bonus loaded on a fresh start. Own writes PowerUp's static owned counts directly, so every case
 * sets them before drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start power-up offer: ChoosePowerUp's weights and exclusions, the ten-second grant, the next start.</summary>
public class PowerUpTests : SceneTest
{
    static Dictionary<PowerUp.Type, int> Draw(bool noneIsOption, int times)
    {
        // Every type starts at 0, so a type that is never drawn still has an entry to assert on.
        var counts = Enum.GetValues(typeof(PowerUp.Type)).Cast<PowerUp.Type>().ToDictionary(t => t, t => 0);
        for (int i = 0; i < times; i++)
            counts[PowerUp.ChoosePowerUp(noneIsOption)]++;
        return counts;
    }

    static void Own(int bullet, int bulletRIP, int armor, int speed)
    {
        PowerUp.bullet = bullet;
        PowerUp.bulletRIP = bulletRIP;
        PowerUp.armor = armor;
        PowerUp.speed = speed;
    }

    [Fact]
    public void ChoosePowerUpFollowsTheWeightsAndSkipsOwnedOnes()
    {
        UnityEngine.Random.InitState(12);
        // Weights 20:10:20:20 of 70 over 7000 draws expect about 2000, 1000, 2000 and 2000.
        Own(0, 0, 0, 0);
        // Weights 20:10:20:20; none only through the 0.01 pad.
        Dictionary<PowerUp.Type, int> counts = Draw(false, 7000);
        Assert.InRange(counts[PowerUp.Type.bullet], 1850, 2150);
        Assert.InRange(counts[PowerUp.Type.bulletRIP], 900, 1100);
        Assert.InRange(counts[PowerUp.Type.armor], 1850, 2150);
        Assert.InRange(counts[PowerUp.Type.speed], 1850, 2150);
        Assert.InRange(counts[PowerUp.Type.none], 0, 5);

        // With none as an option it takes its 30 of 100.
        Assert.InRange(Draw(true, 10000)[PowerUp.Type.none], 2800, 3200);

        // Owned ones are never offered; the rest keep their weights.
        Own(1, 0, 1, 0);
        // With bullet and armor owned, bulletRIP (10) and speed (20) share 30, so 3000 draws
        // expect about 1000 and 2000.
        counts = Draw(false, 3000);
        Assert.Equal(0, counts[PowerUp.Type.bullet] + counts[PowerUp.Type.armor]);
        Assert.InRange(counts[PowerUp.Type.bulletRIP], 900, 1100);
        Assert.InRange(counts[PowerUp.Type.speed], 1900, 2100);

        Own(1, 1, 1, 1);
        Assert.Equal(3000, Draw(false, 3000)[PowerUp.Type.none]);

        // Today's offer used: none only once the last-chance day is today as well.
        Own(0, 0, 0, 0);
        // Today's LastPowerUpDay alone never yields none; once LastChanceDay is also today, every
        // draw does.
        PlayerPrefs.SetInt("LastPowerUpDay", DateTime.Now.DayOfYear);
        Assert.Equal(0, Draw(false, 100)[PowerUp.Type.none]);
        PlayerPrefs.SetInt("LastChanceDay", DateTime.Now.DayOfYear);
        Assert.Equal(100, Draw(false, 100)[PowerUp.Type.none]);
    }

    [Fact]
    public void OfferButtonGrantsTheChosenPowerUpTenSecondsLaterAndTheNextStartLoadsIt()
    {
        // NoStartPowerUp: the canvas closes at once.
        PlayerPrefs.SetInt("NoStartPowerUp", 1);
        // With NoStartPowerUp set the canvas closes at once and draws no labels.
        Run("send Menu PlayButton");
        Assert.False(Program.FindObject("PowerUpCanvas", false).activeSelf);
        Assert.Empty(EngineHost.GuiLabels);

        PlayerPrefs.SetInt("NoStartPowerUp", 0);
        Run("key Escape", "wait 0.1", "send Menu PlayButton", "gui JUST TO COMPILE");
        Assert.True(Logged("Analytics: PowerUpVideos {count=1}"));
        Assert.True(Logged("Ads: rewarded video requested"));
        PowerUp.Type chosen = PowerUp.powerUpOffered;
        Assert.NotEqual(PowerUp.Type.none, chosen);

        // At 9.8 s the bonus is not yet saved; by 10.3 s the canvas has closed and the chosen
        // type's Bonus key is 1.
        Run("wait 9.8");
        Assert.True(Program.FindObject("PowerUpCanvas", false).activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(chosen + "Bonus"));
        Run("wait 0.5");
        Assert.False(Program.FindObject("PowerUpCanvas", false).activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(chosen + "Bonus"));
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastPowerUpDay"));

        // A second start on the same saved data: loaded before the canvas's icons are shown.
        Own(0, 0, 0, 0);
        EngineHost.Quit();
        EngineHost.Reset();
        Program.Start();
        Run("send Menu PlayButton");
        PowerUpSwapScript[] icons = Resources.FindObjectsOfTypeAll<PowerUpSwapScript>();
        Assert.Equal(4, icons.Length);
        foreach (PowerUpSwapScript icon in icons)
            Assert.Equal(icon.m_Type == chosen ? icon.m_Colour : icon.m_Grey, icon.GetComponent<Image>().sprite);
    }
}
