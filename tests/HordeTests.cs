/*
 * Plays SniperHorde to its end by stepping frames, then reads the logged Lines to check each
 * wave's spawn count, the analytics and the result screen, which opens three real seconds later. A
 * second test disables the horde manager early and checks that the buttons come back, that the
 * leave is reported as not completed, and that the recorder's private timer stops outside a Horde
 * scene. Random.InitState fixes the spawns so that the logged counts can be compared.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The ten waves of SniperHorde, the finish branch and leaving early.</summary>
public class HordeTests : SceneTest
{
    // The scene's wavesNumberOfTotalEnemies.
    static readonly int[] WaveSizes = { 1, 1, 2, 1, 2, 1, 2, 1, 2, 2 };

    /// <summary>
    /// Looks up a scene object by name through Program.FindObject.
    /// </summary>
    static GameObject Go(string name) { return Program.FindObject(name, false); }

    [Fact]
    public void TenWavesSpawnTheirEnemiesAndTheLastOneOpensTheResultScreen()
    {
        Random.InitState(1);
        Run("load SniperHorde");
        // Horde mode hides run, weapon swap and radar, and shows the second zoom button.
        Assert.False(Go("RunButton").activeSelf);
        Assert.False(Go("WeaponSwap1").activeSelf);
        Assert.True(Go("ZoomButton2").activeSelf);
        Assert.False(Go("radar_panel").activeSelf);

        // Runs at most 9,000 frames (30 × 300), stopping as soon as the finish is logged.
        for (int frame = 0; frame < 30 * 300 && !Logged("The game has finished"); frame++)
            EngineHost.Step();
        Assert.False(Logged("Result screen opened"));

        // Each wave spawns its total (one off-screen arrow per spawn) between its start and the next wave's start.
        int start = 0;
        for (int wave = 1; wave <= 10; wave++)
        {
            // Each search starts at the previous wave's start, so waves are found in order.
            int from = Lines.FindIndex(start, l => l == "Analytics: wave" + wave + "_Started");
            Assert.True(from >= 0, "wave " + wave + " started");
            // A wave's window runs to the next wave's start, or to the end of the log for wave 10.
            int to = wave < 10 ? Lines.FindIndex(from, l => l == "Analytics: wave" + (wave + 1) + "_Started") : Lines.Count;
            // Counts the arrow lines inside the window against that wave's size.
            Assert.Equal(WaveSizes[wave - 1], Lines.Skip(from).Take(to - from).Count(l => l.StartsWith("AddEnemyToOffScreen")));
            if (wave < 10)
                Assert.Contains("Analytics: wave" + wave + "_Ended {Deathwatches=0, Ammowatches=0}", Lines.Skip(from).Take(to - from));
            start = from;
        }
        Assert.False(Logged("wave10_Ended"));

        // Every enemy reached the goal: 15 × 5 damage, all arrows gone, the counter at 0.
        Assert.Equal(25f, Find<FPSPlayer>("FPS Player").hitPoints);
        Assert.Empty(Find<OffScreenStuff.OffScreenIndicator>("OffScreenIndicator").targets);
        Assert.Equal("0", Find<UnityEngine.UI.Text>("enemy_counter_text").text);

        // The expected strings end before the time value, which varies between runs.
        Assert.True(Logged("Analytics: Level7Completed {NumberOfDeaths=0, NumberOfDeathWatches=0, NumberOfAmmoWatches=0, TimeToFinishLevel="));
        Assert.True(Logged("Analytics: level7_Ended {Death_Level7=0, Ammo_Level7=0}"));
        Assert.True(Logged("isLevelFinished=True, numberOfWavesPlayed=10}"));

        // Three real seconds later (even with the clock stopped) the result screen opens once.
        Time.timeScale = 0;
        EngineHost.Run(3.1f);
        Time.timeScale = 1;
        Assert.Single(Lines, "Result screen opened");
        Assert.True(Go("LevelComplete").activeSelf);
        PointSystemManager points = Locator.Get<PointSystemManager>();
        Assert.True(points.levelEndTriggered);
        Assert.False(points.levelcomplete);
    }

    [Fact]
    public void LeavingEarlyReportsNotCompletedAndRestoresTheButtons()
    {
        // Reads the recorder's private timer, which after one second sits near 1 at one-decimal
        // precision.
        FieldInfo timer = typeof(ABTest_HordeModeEventRecorder).GetField("timer", BindingFlags.Instance | BindingFlags.NonPublic);
        Run("load SniperHorde", "wait 1");
        Assert.Equal(1f, (float)timer.GetValue(ABTest_HordeModeEventRecorder.instance), 1);

        Find<ABTest_HordeModeManager>("HordeModeManager").enabled = false;
        Assert.True(Go("RunButton").activeSelf);
        Assert.True(Go("WeaponSwap2").activeSelf);
        Assert.False(Go("ZoomButton2").activeSelf);
        Assert.True(Go("radar_panel").activeSelf);
        Assert.False(Go("horde_wave_panel").activeSelf);

        // Leaving for Level1 logs the level as not completed, with one wave played.
        Run("load Level1");
        Assert.True(Logged("Analytics: Level7Not Completed {NumberOfDeaths=0, NumberOfDeathWatches=0, NumberOfAmmoWatches=0, TimeOnLevel="));
        Assert.True(Logged("Analytics: SniperHorde_Played {NumberOfDeaths=0, AmmoWatch=0, LevelTime="));
        Assert.True(Logged("isLevelFinished=False, numberOfWavesPlayed=1}"));

        // The recorder's clock runs only in a Horde scene.
        float atLeave = (float)timer.GetValue(ABTest_HordeModeEventRecorder.instance);
        Run("wait 1");
        Assert.Equal(atLeave, (float)timer.GetValue(ABTest_HordeModeEventRecorder.instance));
    }
}
