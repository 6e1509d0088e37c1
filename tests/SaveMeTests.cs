/*
 * Drives falls and deaths to check the save-me popup and its one-second guard, the shield that
 * follows a saved life, and both don't-save outcomes. It also checks the earn-ammo reward with and
 * without the level's balance object. Each test issues SceneTest commands, then reads state from
 * found components, Locator services, PlayerPrefs and the log.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The save-me popup after a fall or a death, and the earn-ammo reward.</summary>
public class SaveMeTests : SceneTest
{
    /// <summary>
    /// Found again on each access, so it follows the player of whichever scene is loaded.
    /// </summary>
    static FPSPlayer Player { get { return Find<FPSPlayer>("FPS Player"); } }

    static bool Shown(string name)
    {
        // activeSelf reads only the object's own flag, not whether its parents are active.
        return Find<Transform>(name).gameObject.activeSelf;
    }

    [Fact]
    public void AFallOpensThePopupAndSaveLifeAfterItsGuardContinues()
    {
        // The first SaveLife arrives while the guard holds, so the popup stays up, the game stays
        // paused at timeScale 0 and no ad is requested.
        Run("load Level1", "move \"FPS Player\" 0 -10 0", "send SaveMe SaveLife");
        Assert.True(Shown("SaveMe"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Logged("Ads:"));

        // After one second SaveLife gets through: the player returns to the origin at full health
        // and one death video is counted in every counter.
        Run("wait 1", "send SaveMe SaveLife");
        Assert.False(Shown("SaveMe"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(100f, Player.hitPoints);
        Assert.True(Logged("Analytics: DeathVideos {count=1}"));
        Assert.True(Logged("Ads: rewarded video requested"));
        LevelAnalytics analytics = Find<LevelAnalytics>("LevelAnalytics");
        Assert.Equal(1, analytics.deathAds);
        Assert.Equal(1, analytics.deathAdsLevel);
        Assert.Equal(1, Locator.Get<UIManager>().AdsCount);

        // The balance's five seconds of shield: the enemies' first shots do nothing.
        Run("wait 3");
        // Five seconds of shield minus the three waited leaves the counter at 2, and enemy shots
        // have not lowered health.
        Assert.True(Logged("Audio: play enemy_shot"));
        Assert.Equal(100f, Player.hitPoints);
        Assert.Equal("2", Find<Text>("InvulnerabilityCount").text);
        // By nine seconds the shield has closed, so later shots do damage.
        Run("wait 6");
        Assert.True(Logged("Animator InvulnerabilityPanel: CloseShieldTrigger"));
        Assert.True(Player.hitPoints < 100f);
    }

    [Fact]
    public void DontSaveEndsTheRunOrReloadsTheLevelWhenAPowerUpIsOwned()
    {
        // Enemy fire kills the player within 20 s, which opens the popup.
        Run("load Level1", "wait 20");
        Assert.True(Player.hitPoints <= 0f);
        Assert.True(Shown("SaveMe"));
        // Without a power-up, DontSave ends the run at LevelSelect, restores normal speed and
        // counts one death.
        Run("send SaveMe DontSave");
        Assert.Equal("LevelSelect", Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, AnalyticsManager.Instance.m_NumberOfDeaths);

        // An owned bullet power-up turns DontSave into a level reload that spends it, both in the
        // static field and in PlayerPrefs.
        PowerUp.bullet = 1;
        // This first DontSave comes inside the guard and is ignored, so the popup stays up.
        Run("load Level2", "move \"FPS Player\" 0 -10 0", "send SaveMe DontSave");
        Assert.True(Shown("SaveMe"));
        Run("wait 1", "send SaveMe DontSave");
        Assert.Equal("Level2", Scene);
        Assert.Equal(2, AnalyticsManager.Instance.m_NumberOfDeaths);
        Assert.Equal(0, PowerUp.bullet);
        Assert.Equal(0, PlayerPrefs.GetInt("bulletBonus"));
        Assert.Equal(100f, Player.hitPoints);
    }

    [Fact]
    public void RewardAmmoGivesAClipPlusTheLevelsClipsOrFourForSingleRounds()
    {
        // A 30-round rifle in Level3, whose bundled balance adds 20% of a clip.
        Run("load Level3", "move \"FPS Player\" 6 0 3", "send Weapons SelectWeapon 4", "send EarnAmmo RewardAmmo");
        Weapon rifle = Locator.Get<PlayerWeapons>()[WeaponID.Rifle];
        // 30-round clip plus 20% of a clip: 30 + 6 = 36.
        Assert.Equal(36, rifle.ammo);
        Assert.True(Logged("Analytics: AmmoVideos {count=1}"));
        Assert.True(Logged("Ads: rewarded video requested"));
        LevelAnalytics analytics = Find<LevelAnalytics>("LevelAnalytics");
        Assert.Equal(1, analytics.ammoAds);
        Assert.Equal(1, analytics.ammoAdsLevel);
        Assert.Equal(1, Locator.Get<UIManager>().AdsCount);

        // With the balance object destroyed, the reward is a bare clip; ammo going from 36 to 30
        // shows it is set, not added.
        Object.DestroyImmediate(BalanceCentral.instance.gameObject);
        Run("send EarnAmmo RewardAmmo");
        Assert.Equal(30, rifle.ammo);

        // The sniper's clip is a single round.
        Run("load SniperHorde", "send EarnAmmo RewardAmmo");
        // The sniper's one-round clip gets the fixed four rounds instead.
        Assert.Equal(4, Locator.Get<PlayerWeapons>()[WeaponID.Sniper].ammo);
    }
}
