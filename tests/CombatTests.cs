/*
 * Drives Level1, Level2 and Level6 through text commands run by the inherited SceneTest helpers
 * (load, wait, send, turn, move) and checks enemy and player health, kills, result screens and
 * difficulty scaling. Objects are looked up by name on each use, so a destroyed enemy shows up as
 * a null Find. Some tests set static PowerUp fields before loading, which raises the damage of the
 * player's shots. Where an enemy hit varies, the checks use ranges of 10 to 20 whole points.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Enemy fire, the player's shots, kills, the level's end and the difficulty joins.</summary>
public class CombatTests : SceneTest
{
    /// <summary>
    /// A Run command sending the Fire message to the object named FPS Player.
    /// </summary>
    const string Fire = "send \"FPS Player\" Fire";

    /// <summary>
    /// Looked up on each use, so it follows reloads of the scene.
    /// </summary>
    static FPSPlayer Player { get { return Find<FPSPlayer>("FPS Player"); } }

    [Fact]
    public void EnemiesWoundThePlayerAndThreeKillsCompleteTheLevel()
    {
        Run("load Level1", "wait 3");
        // Enemy1 and Enemy2 reach attack range and each fire once at once: 10 to 20 whole points per hit.
        Assert.InRange(Player.hitPoints, 60f, 80f);
        // The health bar shows hitPoints as a fraction of 100, compared to 3 decimal places.
        Assert.Equal(Player.hitPoints / 100f, Find<Slider>("HealthBar").value, 3);

        Run(Fire, Fire, "turn \"FPS Player\" -18.43", Fire, Fire);
        Assert.Null(Find<Enemy>("Enemy1"));
        Assert.Null(Find<Enemy>("Enemy2"));
        Assert.Equal(20, Find<Weapon>("Pistol").ammo);
        Run("wait 6");
        // Two kills so far give the double kill text, and the level is not yet complete.
        Assert.Equal("double kill!", Find<Text>("KillStreakText").text);
        Assert.False(Find<Transform>("LevelComplete").gameObject.activeSelf);

        // Facing forward again, two more shots kill the last enemy; timeBonus between 280 and 300
        // reflects the few seconds the level took.
        Run("turn \"FPS Player\" 0", Fire, Fire, "wait 0.1");
        Assert.True(Find<Transform>("LevelComplete").gameObject.activeSelf);
        PointSystemManager points = Find<PointSystemManager>("PointSystemManager");
        Assert.True(points.levelEndTriggered);
        Assert.InRange(points.timeBonus, 280, 300);
    }

    [Fact]
    public void ResultScreenButtonsReloadHideOrLeavePastTheLastLevel()
    {
        Run("load Level2");
        EnemiesFall();
        Assert.Equal(3, Find<killstreak>("killstreak").enemiesKilled);
        // Trying again reloads Level2, so Enemy1 is back at its start z of 18 and the result panel
        // is hidden.
        Run("send TryAgainButton Press");
        Assert.Equal("Level2", Scene);
        Assert.Equal(18f, Find<Enemy>("Enemy1").transform.position.z, 0);
        Assert.False(Find<Transform>("LevelComplete").gameObject.activeSelf);

        EnemiesFall();
        // On Level2 the next level button only hides the panel; on Level6 the same press goes to
        // LevelSelect.
        Run("send NextLevelButton Press");
        Assert.Equal("Level2", Scene);
        Assert.False(Find<Transform>("LevelComplete").gameObject.activeSelf);

        Run("load Level6");
        EnemiesFall();
        Run("send NextLevelButton Press");
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void ShotsAreBoostedByPowerUpsShownAndProvokeAFarEnemy()
    {
        // With this power-up one shot deals 31.25, which is 25 × 1.25, and leaves the far enemy
        // 8.75 of its 40.
        PowerUp.bullet = 1;
        // Over Enemy1's head to Enemy3's, 30 m ahead and beyond follow distance.
        Run("load Level1", "turn \"FPS Player\" 0 -2.29", Fire);
        Stats far = Find<Stats>("Enemy3");
        Assert.Equal(40f - 31.25f, far.Health, 3);
        // The damage dealt appears as text on the first child of the enemy's DamageCanvas.
        Assert.Equal("31.25", far.transform.Find("DamageCanvas").GetChild(0).GetComponent<Text>().text);
        Assert.True(Find<Transform>("HeadshotCanvas").gameObject.activeSelf);
        Run("wait 1");
        // The shot provokes the enemy into following, so within 1 s it has moved in from 30 m to
        // under 29.
        Assert.Equal(Enemy.State.Follow, far.GetComponent<Enemy>().state);
        Assert.True(far.transform.position.z < 29f);

        // Both bullet power-ups: 25 × 1.75 takes all of Enemy1's 40 in one shot.
        PowerUp.bulletRIP = 1;
        Run("turn \"FPS Player\" 0", Fire);
        Assert.Null(Find<Enemy>("Enemy1"));
        Assert.Equal(1, Find<killstreak>("killstreak").enemiesKilled);
    }

    [Fact]
    public void EnemyShotsCoolDownAndHitWhatIsOnTheirLayer()
    {
        // Enemy2 is moved down out of play and Enemy1 further ahead, leaving one shot at the
        // player within 0.5 s.
        Run("load Level1", "move Enemy2 0 -10 0", "move Enemy1 0 0 10", "wait 0.5");
        Assert.Null(Find<Enemy>("Enemy2"));
        float hit = 100f - Player.hitPoints;
        Assert.InRange(hit, 10f, 20f);
        Assert.Equal(Mathf.Round(hit), hit);
        // No second hit in the next 3.3 s shows the cool-down between enemy shots.
        Run("wait 3.3");
        Assert.Equal(100f - hit, Player.hitPoints);

        // The apple (layer 9) in the line of fire takes the next shot and falls.
        Run("move Apple 0 1.44 9", "wait 0.5");
        Assert.True(Find<Rigidbody>("Apple").useGravity);
        Assert.True(Logged("Audio: play apple_pop"));
        Assert.Equal(100f - hit, Player.hitPoints);

        // An enemy (layer 13) in the way is wounded through its CharacterDamage.
        Run("move Apple -3 0 -3", "move Enemy3 0 1.44 9", "wait 4");
        Assert.InRange(Find<Stats>("Enemy3").Health, 20f, 30f);
    }

    /// <summary>
    /// Steps one frame at a time, at most 150 frames, until an arrow exists, and fails if none
    /// appears.
    /// </summary>
    static void NextArrow()
    {
        for (int i = 0; i < 150 && !Find<ArrowProjectile>("Arrow(Clone)"); i++)
            EngineHost.Step();
        Assert.NotNull(Find<ArrowProjectile>("Arrow(Clone)"));
    }

    [Fact]
    public void AnArrowWoundsOnlyAPlayerStillWhereItLands()
    {
        Run("load Level1", "move Enemy1 0 -10 0", "move Enemy2 0 -10 0", "move Enemy3 0 0 15");
        NextArrow();
        float before = Player.hitPoints;
        Run("wait 1");
        Assert.Null(Find<ArrowProjectile>("Arrow(Clone)"));
        Assert.InRange(before - Player.hitPoints, 10f, 20f);

        NextArrow();
        before = Player.hitPoints;
        // The player steps 5 m aside before the arrow lands, so the arrow is gone yet the health
        // is unchanged.
        Run("move \"FPS Player\" -5 0 0", "wait 1");
        Assert.Null(Find<ArrowProjectile>("Arrow(Clone)"));
        Assert.Equal(before, Player.hitPoints);
    }

    [Fact]
    public void DifficultyScalesEnemiesAtStartAndPlayerDeathsLowerIt()
    {
        // Difficulty 2 gives a factor of 1.3: 52 is 1.3 × 40, Enemy1's health in the other tests,
        // and 13 is 1.3 × 10.
        Run("send DynamicDifficultyManager DifficultySelected 2", "load Level1");
        Assert.Equal(52f, Find<Stats>("Enemy1").Health, 3);
        Assert.Equal(13f, Find<EnemyWeapon>("Enemy1").currentDamage, 3);

        // Deaths that leave the sub-setting as it is leave the enemies' health too; the third lowers both.
        Run("send \"FPS Player\" Die", "send \"FPS Player\" Die");
        Assert.Equal(52f, Find<Stats>("Enemy1").Health, 3);
        // The third death lowers the difficulty to 1.2, so Enemy1 has 1.2 × 40 = 48, and a reload
        // of Level1 keeps that.
        Run("send \"FPS Player\" Die");
        Assert.Equal(3, AnalyticsManager.Instance.m_NumberOfDeaths);
        Assert.Equal(1.2f, DynamicDifficultyManager.Instance.GetDifficulty(), 3);
        Assert.Equal(48f, Find<Stats>("Enemy1").Health, 3);
        Run("load Level1");
        Assert.Equal(48f, Find<Stats>("Enemy1").Health, 3);
    }
}
