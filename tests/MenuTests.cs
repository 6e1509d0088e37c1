using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu's Play flow, the loading screen, the back key and the settings popup.</summary>
public class MenuTests : SceneTest
{
    static bool Active(string name) { return Program.FindObject(name, false).activeInHierarchy; }

    [Fact]
    public void PlayOpensThePowerUpOfferOnlyOnArrivingFromTheMenu()
    {
        // The play button's up event, as UIMenu subscribed it.
        Run("send PlayButton Release");
        Assert.Equal("LevelSelect", Scene);
        Assert.True(Logged("Analytics: LevelSelect"));
        Assert.False(Active("Menu"));
        Assert.True(Active("PowerUpPanel"));
        Assert.Contains("No Thanks", EngineHost.GuiLabels);

        Run("gui No Thanks");
        Assert.False(Active("PowerUpCanvas"));
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastPowerUpDay"));

        // Back to LevelSelect from a level: lastScene was cleared, so no offer.
        Run("load Level2", "key Escape", "wait 0.1");
        Assert.Equal("LevelSelect", Scene);
        Assert.False(Active("PowerUpCanvas"));

        // Play again the same day: the canvas opens and closes in the same frame, nothing drawn.
        Run("key Escape", "wait 0.1", "send PlayButton Release");
        Assert.Equal("LevelSelect", Scene);
        Assert.False(Active("PowerUpCanvas"));
        Assert.Empty(EngineHost.GuiLabels);
    }

    [Fact]
    public void LoadingScreenCountsUpToItsSceneThenRunsItsCallback()
    {
        Run("send TutorialButton Release");
        Assert.True(Active("Loading"));
        Assert.False(Active("Menu"));
        Assert.True(Active("GamePlay"));
        Text label = Find<Text>("LoadingLabel");
        Slider bar = Find<Slider>("LoadingBar");
        Assert.Matches(@"^Loading \d+%$", label.text);
        float early = bar.value;
        Run("wait 0.1");
        Assert.True(bar.value > early);
        Assert.True(bar.value < 100f);

        Run("wait 1");
        Assert.Equal("Tutorial", Scene);
        Assert.False(Active("Loading"));
        Assert.Equal("Loading 100%", label.text);
        Assert.Equal(100f, bar.value);

        // The weapon-upgrade callback waits for the end of the load before hiding the whole UI.
        Run("key Escape", "wait 0.1", "send WeaponButton Release");
        Assert.True(Active("UIManager"));
        Assert.True(Active("Menu"));
        Run("wait 1");
        Assert.Equal("WeaponUpgrade", Scene);
        Assert.False(Active("UIManager"));
    }

    [Fact]
    public void BackKeyClosesTheNewestPopupElseStepsBackAScene()
    {
        Run("send SettingsButton Press", "send RemoveAdsButton Press", "key Escape");
        Assert.False(Active("RemoveAdsPopup"));
        Assert.True(Active("Settings"));
        Run("key Escape");
        Assert.False(Active("Settings"));
        Assert.False(Logged("Application.Quit"));

        // The loading screen is a popup too: from the menu it only swallows the key.
        Run("send Menu LoadTutorial", "key Escape");
        Assert.False(Logged("Application.Quit"));
        Run("wait 1");
        Assert.Equal("Tutorial", Scene);
        Run("key Escape", "wait 0.1");
        Assert.True(Logged("Analytics: TutorialSkipped"));
        Assert.Equal("Menu", Scene);

        Run("load Level3", "key Escape", "wait 0.1");
        Assert.Equal("LevelSelect", Scene);
        Run("key Escape", "wait 0.1");
        Assert.Equal("Menu", Scene);

        Run("send WeaponButton Release", "wait 1", "key Escape", "wait 0.1");
        Assert.Equal("Menu", Scene);
        Assert.True(Active("UIManager"));
        Assert.True(Active("Menu"));
        Assert.False(Logged("Application.Quit"));

        Run("key Escape");
        Assert.True(Logged("Application.Quit"));
    }

    [Fact]
    public void SettingsPopupHoldsInputAndClosesByScene()
    {
        Assert.Contains("contact us at: Example Studio privacy@studio.example", Find<Text>("PrivacyPolicyText").text);
        Run("send SettingsButton Press");
        Assert.False(Program.FindObject("CameraTouch", false).activeSelf);
        Run("send FpsToggle Press");
        Assert.True(Find<FPSDisplay>("LaunchController").enabled);
        Assert.Equal("toggle_on", Find<Image>("FpsToggleLeft").sprite.name);
        Assert.Equal("toggle_off", Find<Image>("FpsToggleRight").sprite.name);
        Run("send FpsToggle Press");
        Assert.False(Find<FPSDisplay>("LaunchController").enabled);

        // In the menu, closing gives the camera touch back and resumes a paused clock, unless rate-us was pressed.
        Time.timeScale = 0f;
        Run("send RateUsButton Press", "send CloseButton Press");
        Assert.False(Active("Settings"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Program.FindObject("CameraTouch", false).activeSelf);
        Run("send SettingsButton Press", "send CloseButton Press");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("PauseCanvas"));

        // Inside a level closing brings the pause canvas back and leaves the camera touch off.
        Run("load Level2", "send PauseButton Press", "send PauseSettingsButton Press");
        Assert.True(Active("Settings"));
        Assert.False(Active("PauseCanvas"));
        Run("send CloseButton Press");
        Assert.True(Active("PauseCanvas"));
        Assert.False(Program.FindObject("CameraTouch", false).activeSelf);
    }
}
