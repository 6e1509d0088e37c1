using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The tutorial's stages in order, and how Skip, FinishedTutorial and the back key leave it.</summary>
public class TutorialTests : SceneTest
{
    static bool Active(string name) { return Program.FindObject(name, false).activeInHierarchy; }

    [Fact]
    public void StagesAdvanceOnlyInOrderUpToFinished()
    {
        Run("send Menu LoadTutorial", "wait 6.5");
        Assert.True(Logged("Analytics: TutorialStarted"));
        Assert.False(Active("TutorialProps"));
        Assert.False(Active("Crosshairs"));
        Assert.False(Active("FirePanel"));

        // Walking before looking does not count: the look stage waits for the turn.
        Run("move \"FPS Player\" 4 0 0", "wait 3.5");
        Assert.True(Active("LookTutorial"));
        Assert.False(Active("MovementTutorial"));

        Run("turn \"FPS Player\" 20", "wait 1.5");
        Assert.False(Active("LookTutorial"));
        Assert.True(Active("MovementTutorial"));
        Assert.Equal(Color.red, Find<Image>("Joystick").color);

        Run("move \"FPS Player\" 4 0 4", "wait 3.5");
        Assert.True(Active("GrabWeaponTutorial"));
        Assert.Equal(Color.white, Find<Image>("Joystick").color);
        Assert.False(Active("ShootTutorial"));

        Run("move \"FPS Player\" 0 0 7", "turn \"FPS Player\" 0", "wait 3.5");
        Assert.True(Active("ShootTutorial"));
        Assert.False(Active("GrabWeaponTutorial"));
        Assert.Equal(Color.red, Find<Image>("FireButton").color);
        Assert.True(Active("Crosshairs"));
        Assert.Null(Program.FindObject("Tutorial Gun Pistol", false));
        Assert.False(Data.FinishedTutorial());

        // The nearer target falls to the first shot, the second shot reaches the other; the arrow hides.
        Run("send \"FPS Player\" Fire", "send \"FPS Player\" Fire", "wait 3.5");
        Assert.False(Active("TutorialArrow"));
        Assert.True(Data.FinishedTutorial());
        Assert.True(Active("EndTutorial"));
        Assert.False(Active("ShootTutorial"));
        Assert.Equal(Color.white, Find<Image>("FireButton").color);

        Run("send EndTutorial Press", "wait 3");
        Assert.True(Logged("Analytics: TutorialFinished"));
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void SkipGoesToLevelSelectUnlessReplayingAnUnfinishedTutorial()
    {
        // First visit: not replaying, so LevelSelect; leaving marks the next visit as a replay.
        Run("send Menu LoadTutorial", "wait 4", "send SkipTutorialButton Press", "wait 3");
        Assert.True(Logged("Analytics: TutorialSkipped"));
        Assert.Equal("LevelSelect", Scene);
        Assert.True(Data.ReplayingTutorial());
        Assert.False(Data.FinishedTutorial());

        Run("load Menu", "send Menu LoadTutorial", "wait 4", "send SkipTutorialButton Press", "wait 3");
        Assert.Equal("Menu", Scene);

        // The back key ends the tutorial in place (HUD restored) and goes to Menu.
        Run("send Menu LoadTutorial", "wait 4");
        Assert.False(Program.FindObject("Joystick", false).activeSelf);
        Lines.Clear();
        Run("key Escape", "wait 1");
        Assert.True(Logged("Analytics: TutorialSkipped"));
        Assert.True(Program.FindObject("Joystick", false).activeSelf);
        Assert.True(Program.FindObject("FirePanel", false).activeSelf);
        Assert.True(Program.FindObject("PauseButton", false).activeSelf);
        Assert.Equal("Menu", Scene);

        // A finished tutorial always skips to LevelSelect.
        Data.FinishedTutorial(true);
        Run("send Menu LoadTutorial", "wait 4");
        Assert.True(Logged("Analytics: ReplayingTutorial"));
        Run("send SkipTutorialButton Press", "wait 3");
        Assert.Equal("LevelSelect", Scene);
    }
}
