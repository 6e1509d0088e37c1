/*
 * Loads Level1 and drives its components with Run commands and EngineHost steps, then checks
 * transforms, materials, wiring between components and a timed switch-off. Further tests cover
 * HideJoystick across scene loads, a detection grid built by hand with no scene, TimeManager's
 * time comparisons, formatting and won weapons, and the touch area's drag measure.
 * TimeManager.Instance and PlayerPrefs are shared state that the tests set directly. Each test
 * loads or builds its objects before looking them up by name.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The components the level scenes hold, HideJoystick's branches, the detection grid and TimeManager's rules.</summary>
public class ComponentTests : SceneTest
{
    static GameObject Go(string name) { return Program.FindObject(name, false); }

    [Fact]
    public void LevelComponentsTakeEffect()
    {
        // Zoom press moves the banner from -400 up to 300, halves its x and y scale and hides the
        // Lens; release puts all three back.
        Run("load Level1");
        Transform banner = Go("Banner").transform;
        Assert.True(banner.localPosition == new Vector3(0f, -400f, 0f));
        Run("send \"FPS Player\" ZoomPress");
        Assert.True(banner.localPosition == new Vector3(0f, 300f, 0f));
        Assert.True(banner.localScale == new Vector3(0.5f, 0.5f, 1f));
        Assert.False(Go("Lens").activeSelf);
        Run("send \"FPS Player\" ZoomRelease");
        Assert.True(banner.localPosition == new Vector3(0f, -400f, 0f));
        Assert.True(banner.localScale == Vector3.one);
        Assert.True(Go("Lens").activeSelf);

        // One push along the main camera (facing +z) on the first physics step only.
        Assert.True(Find<Rigidbody>("AddForceRBody").velocity == new Vector3(0f, 50f, 100f));
        // Only material slot 12 has depth writing switched on; slot 11 beside it stays at 0.
        Assert.Equal(1, Go("ZbufferFix").GetComponent<MeshRenderer>().materials[12].GetInt("_ZWrite"));
        Assert.Equal(0, Go("ZbufferFix").GetComponent<MeshRenderer>().materials[11].GetInt("_ZWrite"));
        HeadShot head = Find<HeadShot>("Head");
        // The head is wired both to Enemy1's Stats and to the headshot canvas that UIManager
        // holds, which is reached through Locator.
        Assert.Same(Find<Stats>("Enemy1"), head.curEnemyDmg);
        Assert.Same(Locator.Get<UIManager>().m_HeadshotCanvas, head.headShotCanvas);

        Transform spin = Go("Spin").transform;
        Quaternion before = spin.rotation;
        Transform sign = Go("LookAtPlayer").transform;
        Run("wait 1");
        // One second turns the spinner 90 degrees, so it turns at 90 degrees per second; the check
        // is rounded to one decimal place.
        Assert.Equal(90f, Quaternion.Angle(before, spin.rotation), 1);
        Run("wait 2");

        // Damped turn toward the player, kept upright.
        Vector3 toPlayer = Go("FPS Player").transform.position - sign.position;
        // Height is dropped so that only the turn about the vertical axis is compared, and
        // forward.y near 0 shows the sign stays upright.
        toPlayer.y = 0f;
        Assert.True(Vector3.Angle(sign.forward, toPlayer) < 5f);
        Assert.Equal(0f, sign.forward.y, 3);

        // Scaled by the time of the last frame (the clock has moved on by one frame since).
        float scale = Go("SineScaler").transform.localScale.x;
        // With t as the last frame's time the scale is 1.5^sin(2t): 1 at t = 0, 1.5 at its peak
        // and about 0.667 at its low.
        Assert.Equal(Mathf.Pow(1.5f, Mathf.Sin((Time.time - Time.deltaTime) * 2f)), scale, 3);
        Vector3 muzzle = Go("MuzzleFX").transform.localScale;
        Assert.InRange(muzzle.x, 0.5f, 1.5f);

        // The "Go!" label switches itself off five seconds after it was enabled.
        Assert.True(Go("timedDeactivate").activeSelf);
        // Three seconds have passed since the load, so 2.1 more reaches 5.1 s, just past the
        // five-second mark.
        Run("wait 2.1");
        Assert.False(Go("timedDeactivate").activeSelf);
    }

    [Fact]
    public void HideJoystickHidesOnlyInSniperScenesAndRestoresWhenDisabled()
    {
        Run("load Level1");
        Image area = Find<Image>("joystick_area");
        Assert.True(Go("joystick_top_a").activeSelf);
        Assert.True(Go("joystick_bottom").activeSelf);
        // While the joystick is shown in Level1 the area takes no raycasts; disabling the
        // component gives them back.
        Assert.False(area.raycastTarget);

        Find<HideJoystick>("HideJoystick").enabled = false;
        Assert.True(area.raycastTarget);
        // After Level1 loads, level 0's target is 4:40.
        Assert.Equal(4, TimeManager.Instance.m_MinutesToBeat[0]);
        Assert.Equal(40, TimeManager.Instance.m_SecondsToBeat[0]);

        // The same Image stays in use across loads; SniperHorde hides both joystick parts, and
        // Menu restores them along with the raycasts.
        Run("load SniperHorde");
        Assert.False(Go("joystick_top_a").activeSelf);
        Assert.False(Go("joystick_bottom").activeSelf);
        Assert.False(area.raycastTarget);
        Run("load Menu");
        Assert.True(Go("joystick_top_a").activeSelf);
        Assert.True(Go("joystick_bottom").activeSelf);
        Assert.True(area.raycastTarget);
    }

    [Fact]
    public void GridCellsTakeTheirIndexFromTheNameAndHoldTheLastEntrant()
    {
        // Thirteen slots, so 12 is the last index a cell can fill.
        GameObject bot = new GameObject("Bot");
        AIPlayer ai = bot.AddComponent<AIPlayer>();
        ai.detectionArray = new GameObject[13];
        GameObject grid = new GameObject("Grid");
        grid.transform.SetParent(bot.transform, false);
        // The cell's index, 12, is read from the digits after "GridObj" in its name.
        GameObject cell = new GameObject("GridObj12");
        cell.transform.SetParent(grid.transform, false);
        cell.AddComponent<Collider>().isTrigger = true;
        cell.AddComponent<GridObjectController>();
        // "GridObjX" has no number, so reading its index logs the FormatException checked after
        // the flush.
        GameObject bad = new GameObject("GridObjX");
        bad.transform.SetParent(grid.transform, false);
        bad.AddComponent<GridObjectController>();
        // Both probes start at z = 10, outside the cell at the origin, so nothing counts until
        // they are moved in.
        GameObject first = new GameObject("First");
        first.AddComponent<Collider>().radius = 0.2f;
        first.transform.position = new Vector3(0f, 0f, 10f);
        GameObject second = new GameObject("Second");
        second.AddComponent<Collider>().radius = 0.2f;
        second.transform.position = new Vector3(0f, 0f, 10f);
        EngineHost.Flush();
        Assert.True(Logged("Error: FormatException"));

        first.transform.position = Vector3.zero;
        EngineHost.Step();
        Assert.Same(first, ai.detectionArray[12]);
        // The second entrant overwrites the first in slot 12; the cell keeps only the latest.
        second.transform.position = Vector3.zero;
        EngineHost.Step();
        Assert.Same(second, ai.detectionArray[12]);
        // Any exit clears the cell, though the other one is still inside.
        first.transform.position = new Vector3(0f, 0f, 10f);
        EngineHost.Step();
        Assert.Null(ai.detectionArray[12]);
    }

    [Fact]
    public void TimeManagerBeatsOnlyStrictlyLessTimesAndReadsTheWonWeapons()
    {
        // Level 2's target is set to 4:40; only a strictly shorter time beats it, so 4:40 fails
        // while 4:39 and 3:59 pass and 5:00 fails.
        TimeManager time = TimeManager.Instance;
        time.SetMinutes(2, 4);
        time.SetSeconds(2, 40);
        time.m_LevelIndex = 2;
        time.m_MinutesToTest = 4;
        time.m_SecondsToTest = 40;
        Assert.False(time.CompletedInTime());
        time.m_SecondsToTest = 39;
        Assert.True(time.CompletedInTime());
        time.m_MinutesToTest = 3;
        time.m_SecondsToTest = 59;
        Assert.True(time.CompletedInTime());
        time.m_MinutesToTest = 5;
        time.m_SecondsToTest = 0;
        Assert.False(time.CompletedInTime());
        // Even 0:00 is not counted once the Tutorial scene is loaded.
        time.m_MinutesToTest = 0;
        Run("load Tutorial");
        Assert.False(time.CompletedInTime());

        time.SetMinutes(1, 3);
        time.SetSeconds(1, 5);
        // Seconds are padded to two digits, so 5 gives "3:05" and 12 gives "3:12".
        Assert.Equal("3:05", TimeManager.FormatTimeRequire(1));
        time.SetSeconds(1, 12);
        Assert.Equal("3:12", TimeManager.FormatTimeRequire(1));

        // The keys WeaponWon1 and WeaponWon5 set slots 1 and 5 of the six-slot array; every other
        // slot reads 0.
        PlayerPrefs.SetInt("WeaponWon1", 1);
        PlayerPrefs.SetInt("WeaponWon5", 1);
        time.SetWeaponsWon();
        Assert.Equal(new[] { 0, 1, 0, 0, 0, 1 }, time.m_WeaponsWon);
    }

    [Fact]
    public void TouchAreaMeasuresTheDragOfTheSecondFingerUntilReleased()
    {
        Run("load Level1");
        UIMovementTouch area = Go("UIMovementTouch").GetComponent<UIMovementTouch>();
        // With two fingers down, the area takes the second one, index 1.
        EngineHost.SetTouches(new Touch { position = new Vector2(10f, 10f) }, new Touch { position = new Vector2(100f, 100f) });
        area.OnPointerDown(null);
        Assert.Equal(1, area.GetTouchIndex());
        // A 30-pixel move of that finger in x over one step gives 30 × deltaTime; a step with no
        // move gives zero.
        EngineHost.SetTouches(new Touch { position = new Vector2(10f, 10f) }, new Touch { position = new Vector2(130f, 100f) });
        EngineHost.Step();
        Assert.Equal(30f * Time.deltaTime, area.m_DistanceMoved.x, 4);
        EngineHost.Step();
        Assert.Equal(Vector2.zero, area.m_DistanceMoved);
        // Once the pointer is up, a further 10-pixel move is not measured.
        EngineHost.SetTouches(new Touch { position = new Vector2(10f, 10f) }, new Touch { position = new Vector2(140f, 100f) });
        area.OnPointerUp(null);
        EngineHost.Step();
        Assert.Equal(Vector2.zero, area.m_DistanceMoved);
    }
}
