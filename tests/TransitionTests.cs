/*
 * Checks the partner-game popup that appears at start once Level 6 is finished, the cube-based
 * reward counts and what they write to the provider file, and the cinematic scene. Restart quits
 * and starts again on the PERSISTENT_DATA_PATH the constructor set, so saved flags such as
 * TransitionFinished are checked across starts. Active and Text look objects up by name, and
 * Active counts a hidden parent as hiding the object.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The partner-game popup (once only), the rewards it counts and saves at the provider, and the cinematic.</summary>
public class TransitionTests : SceneTest
{
    /// <summary>
    /// A missing object makes FindObject return null, which throws here and fails the test.
    /// </summary>
    static bool Active(string name) { return Program.FindObject(name, false).activeInHierarchy; }

    static string Text(string name) { return Find<Text>(name).text; }

    /// <summary>A new start on the same saved data.</summary>
    void Restart()
    {
        // Reset after Quit and a cleared Lines make the new start's log readable on its own; the
        // saved data stays.
        EngineHost.Quit();
        EngineHost.Reset();
        Lines.Clear();
        Program.Start();
    }

    [Fact]
    public void PopupShowsAfterLevel6FinishedUntilTheRewardsAreSaved()
    {
        // The constructor's start logs the finished state; these log lines are matched exactly as
        // written.
        Assert.True(Logged("JUEGO NO TERMINADO"));
        Assert.False(Active("TransitionCanvas"));

        // The saved flag only takes effect at the next start.
        Run("send TransitionSaveSystem Level6Finished");
        Restart();
        Assert.True(Logged("JUEGO TERMINADO"));
        Assert.True(Active("TransitionCanvas"));
        Assert.True(Active("TransitionMusic"));
        Assert.False(Active("MenuBackground"));
        Assert.False(Active("MenuMusic"));

        Run("send TransitionCloseButton Press");
        Assert.False(Active("TransitionCanvas"));
        Assert.False(Active("TransitionMusic"));
        Assert.True(Active("MenuBackground"));
        Assert.True(Active("MenuMusic"));

        // Closed without saving: it comes back at the next start; once saved, never again.
        Restart();
        // Closing without saving left TransitionFinished unset, so the popup returns.
        Assert.True(Active("TransitionCanvas"));
        Run("send TransitionCanvas ShowRewards", "send ContinueButton Press");
        // Continue saves TransitionFinished=1, which keeps the popup away at later starts.
        Assert.Equal(1, PlayerPrefs.GetInt("TransitionFinished"));
        Restart();
        Assert.True(Logged("JUEGO NO TERMINADO"));
        Assert.False(Active("TransitionCanvas"));
        Assert.True(Active("MenuBackground"));
    }

    [Fact]
    public void OnlyAWonLevel6IsReportedToTheProvider()
    {
        Run("load Level1");
        EnemiesFall();
        Assert.Equal("false", TransitionSaveSystem.instance.GetGame());
        Run("load Level6");
        EnemiesFall();
        Assert.Equal("true", TransitionSaveSystem.instance.GetGame());
    }

    [Fact]
    public void RewardsAreCubesOverTheDividerAndCubesTimesTheMultiplier()
    {
        // With 47 cubes, integer arithmetic gives 47 / 20 = 2 per counting step, 47 / 10 = 4
        // medals and 47 × 5 = 235 coins.
        PlayerPrefs.SetInt("CubesPickup", 47);
        Run("send TransitionSaveSystem Level6Finished", "send TransitionPopupManager GetData",
            "send TransitionCanvas ShowRewards", "send MainTransitionCanvas CubesCounter", "wait 0.1");
        // Counting in steps of 47 / 20 = 2 ...
        int partial = int.Parse(Text("CubesText"));
        // After 0.1 s the count is part-way: a positive multiple of 2 below 40.
        Assert.True(partial > 0 && partial < 40 && partial % 2 == 0, "partial count " + partial);
        // ... then the exact totals: 47 / 10 medals.
        Run("wait 1");
        Assert.Equal("47", Text("CubesText"));
        Assert.Equal("4", Text("MedalsText"));
        Assert.Equal("4", Text("ContainerMedalsText"));

        // Continue: second count, 47 x 5 coins, saved at the provider, buttons swapped.
        Run("send ContinueButton Press", "wait 1");
        Assert.Equal("47", Text("SecondCubesText"));
        Assert.Equal("235", Text("CoinsText"));
        Assert.Equal("235", Text("ContainerCoinsText"));
        Assert.Equal(1, PlayerPrefs.GetInt("TransitionFinished"));
        // The provider file holds tab-separated lines of app id, key and value under persistent
        // data.
        string provider = File.ReadAllText(Path.Combine(Application.persistentDataPath, "transition_provider.txt"));
        Assert.Contains("com.example.game\tcoins\t235", provider);
        Assert.Contains("com.example.game\tmedals\t4", provider);
        Assert.Contains("com.example.game\tchest\tgold", provider);
        Assert.False(Active("ContinueButton"));
        Run("send OpenURLButton Press");
        Assert.True(Logged("Analytics: Transition_Clicked_Store"));
        Assert.True(Logged("OpenURL: "));

        // Claim time 300 s as m:s, unpadded.
        Run("send MainTransitionCanvas StartCounting");
        // 300 s shows as minutes and seconds without padding: 5:0, and 4:58 two seconds later.
        Assert.Equal("5:0", Text("TimerText"));
        Run("wait 2");
        Assert.Equal("4:58", Text("TimerText"));

        // The paused animator is resumed every 2 s until every particle has been hidden.
        Animator animator = Find<Animator>("MainTransitionCanvas");
        // While particles remain visible, a pause is undone within 2 s and speed is back to 1.
        Run("send MainTransitionCanvas PauseAnimation", "wait 2");
        Assert.Equal(1f, animator.speed);
        // After three HideParticles calls the last particle is hidden, so a later pause holds at
        // speed 0.
        Run("send MainTransitionCanvas HideParticles", "send MainTransitionCanvas HideParticles",
            "send MainTransitionCanvas HideParticles", "wait 2", "send MainTransitionCanvas PauseAnimation", "wait 4");
        Assert.False(Active("Particle3"));
        Assert.Equal(0f, animator.speed);
    }

    [Fact]
    public void CinematicHidesTheHudPlaysItsClipThenOpensTheResultScreen()
    {
        Run("load Level1");
        Assert.True(Active("GamePlay"));
        // LoadScene switches to the Cinematic scene, hides the level's HUD and starts the clip.
        Run("send TransitionSaveSystem LoadScene");
        Assert.Equal("Cinematic", Scene);
        Assert.False(Active("GamePlay"));
        Assert.True(Logged("Video CinematicManager: play cinematic"));

        // The result screen opens between 2.5 and 3.5 s, once the clip has ended, and the
        // cinematic manager is deactivated.
        Run("wait 2.5");
        Assert.False(Active("LevelComplete"));
        Run("wait 1");
        Assert.True(Active("LevelComplete"));
        Assert.False(Active("CinematicManager"));
    }
}
