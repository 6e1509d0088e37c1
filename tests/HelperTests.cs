/*
 * Calls helper types directly, without a scene, except for the weapon sort and scene-name tests.
 * They cover IntRange's bounds, MultiKeyDictionary's lookups, Timer expiry, Swipe flag matching, a
 * real-time wait under a stopped clock, weapon sorting and level-number parsing.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The library-like helpers, by direct calls.</summary>
public class HelperTests : SceneTest
{
    [Fact]
    public void RangesKeepTheirDocumentedBounds()
    {
        // With a fixed seed, 200 draws from (1, 4) hit 1, 2 and 3 but never 4, so the upper bound
        // is excluded; (2, 2) still returns 2.
        Random.InitState(7);
        var range = new IntRange(1, 4);
        var seen = new bool[5];
        for (int i = 0; i < 200; i++)
            seen[range.Get()] = true;
        Assert.Equal(new[] { false, true, true, true, false }, seen);
        Assert.Equal(2, new IntRange(2, 2).Get());
    }

    [Fact]
    public void MultiKeyDictionaryChecksWithoutAdding()
    {
        // ContainsKey on an empty table adds nothing, but reading a missing outer key through the
        // indexer creates it, so Count reaches 2.
        var table = new MultiKeyDictionary<string, int, string>();
        Assert.False(table.ContainsKey("a", 1));
        Assert.Empty(table);
        table["a"][1] = "x";
        Assert.True(table.ContainsKey("a", 1));
        Assert.NotNull(table["b"]);
        Assert.Equal(2, table.Count);
    }

    [Fact]
    public void TimerOverClearsSetOnceTheDelayHasPassed()
    {
        var timer = new Timer(1f);
        timer.Set();
        Assert.False(timer.Over);
        Assert.True(timer.set);
        // After 1.1 s of a 1 s delay, Over is true, set is cleared and RealTime has gone negative.
        EngineHost.Run(1.1f);
        Assert.True(timer.Over);
        Assert.False(timer.set);
        Assert.True(timer.RealTime < 0);
    }

    [Fact]
    public void SwipeFlagsMatchEveryBit()
    {
        // IsSwiping needs every bit it is given, so Up|Down fails because Down is unset; after
        // Update the direction reads None.
        var swipe = new Swipe { Direction = SwipeDirection.Up | SwipeDirection.Left };
        Assert.True(swipe.IsSwiping(SwipeDirection.Up));
        Assert.False(swipe.IsSwiping(SwipeDirection.Up | SwipeDirection.Down));
        swipe.Update();
        Assert.True(swipe.IsSwiping(SwipeDirection.None));
    }

    [Fact]
    public void WaitForRealSecondsCountsWhileTheClockIsStopped()
    {
        // Spin is used only as a host for the coroutine, and the flush registers it first. With
        // timeScale at 0, 0.9 s is not enough and 1.1 s is.
        var host = new GameObject("host").AddComponent<Spin>();
        EngineHost.Flush();
        bool done = false;
        host.StartCoroutine(Wait(() => done = true));
        Time.timeScale = 0;
        EngineHost.Run(0.9f);
        Assert.False(done);
        EngineHost.Run(0.2f);
        Assert.True(done);
        Time.timeScale = 1;
    }

    static IEnumerator Wait(System.Action then)
    {
        yield return new WaitForRealSeconds(1f);
        then();
    }

    [Fact]
    public void WeaponSettingsSortByIdKeepsEveryWeapon()
    {
        Run("load Level1");
        PlayerWeaponSettings settings = Find<PlayerWeapons>("Weapons").settings;
        // The private array is reversed through reflection so that Sort has to put all four
        // weapons back in id order.
        typeof(PlayerWeaponSettings).GetField("weapons", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(settings, settings.Weapons.Reverse().ToArray());
        settings.Sort();
        Assert.Equal(new[] { WeaponID.Pistol, WeaponID.Shotgun, WeaponID.Rifle, WeaponID.Sniper }, settings.Weapons.Select(w => w.id));
    }

    [Fact]
    public void SceneManagementReadsTheLevelDigit()
    {
        // Level3 gives index 3 and MenuIndex -1; Tutorial is not a level and gives -1.
        Run("load Level3");
        Assert.True(SceneManagement.IsLevel);
        Assert.Equal(3, SceneManagement.LevelIndex);
        Assert.Equal(-1, SceneManagement.MenuIndex);
        Run("load Tutorial");
        Assert.False(SceneManagement.IsLevel);
        Assert.True(SceneManagement.IsTutorial);
        Assert.Equal(-1, SceneManagement.LevelIndex);
    }
}
