/*
 * Plays levels and wave mode and checks the analytics lines the game writes to the captured log,
 * then checks the Menu's log post and the form posts against a local web server. The first two
 * tests read event names and their counted ad views straight from the log. The third runs
 * web_server.py as the HTTP proxy and reads what arrived from the server's posts.log. WaitForPort
 * and Posts poll against deadlines and keep stepping frames, because the server and the posts
 * finish outside the test's own flow.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Analytics events with their parameters, SendLog and SendToGoogle posts and the form's send gate.</summary>
public class ReportingTests : SceneTest
{
    [Fact]
    public void LevelAndWaveEventsCarryTheAdCountsAndResetThem()
    {
        // Loading a level logs three start events: the level name, the mode and a lower-case
        // numbered form.
        Run("load Level2");
        Assert.True(Logged("Analytics: Level2Started"));
        Assert.True(Logged("Analytics: Enterednormalmode"));
        Assert.True(Logged("Analytics: level2_Started"));

        // One ammo video and one death video (the save-me popup takes a press after one real second).
        Run("send EarnAmmo RewardAmmo", "send \"FPS Player\" ApplyDamage 100", "wait 1.1", "send SaveLifeButton Press");

        // Leaving for LevelSelect is what emits the Played summary; LevelTime varies, so only the
        // text before it and the closing part are matched.
        Run("load LevelSelect");
        Assert.True(Logged("Analytics: Level2_Played {NumberOfDeaths=1, AmmoWatch=1, LevelTime="));
        Assert.True(Logged(", isLevelFinished=False}"));
        Assert.True(Logged("Analytics: LevelSelect"));

        // Wave mode: an ammo video in wave 1 is that wave's count only.
        Run("load SniperHorde");
        Assert.True(Logged("Analytics: EnteredSurvivalmode"));
        Assert.True(Logged("Analytics: level7_Started"));
        // At most 150 frames are stepped, so a wave that never starts fails at the next assertion
        // rather than hanging.
        StepUntil("Analytics: wave1_Started", 30 * 5);
        // Called directly while wave 1 runs; wave2_Ended showing Ammowatches=0 proves the count is
        // reset at each wave end.
        Find<EarnAmmoScript>("EarnAmmo").RewardAmmo();
        StepUntil("Analytics: wave2_Ended", 30 * 60);
        Assert.True(Logged("Analytics: wave1_Ended {Deathwatches=0, Ammowatches=1}"));
        Assert.True(Logged("Analytics: wave2_Ended {Deathwatches=0, Ammowatches=0}"));

        // Leaving reports the horde with its wave count; quitting reports both play times.
        Run("load Menu");
        Assert.True(Logged("Analytics: SniperHorde_Played {NumberOfDeaths=0, AmmoWatch=1, LevelTime="));
        Assert.True(Logged(", isLevelFinished=False, numberOfWavesPlayed=3}"));
        // Level select sends its event on the first visit only, and no level event on a later one.
        Lines.Clear();
        Run("load LevelSelect");
        Assert.DoesNotContain(Lines, l => l.StartsWith("Analytics: "));
        EngineHost.Quit();
        // Single fails unless exactly one exit event was logged; the regex captures both totals as
        // decimals, and the wave total must pass 30 s after two full waves in SniperHorde.
        Match exit = Regex.Match(Lines.Single(l => l.StartsWith("Analytics: ExitAplication")),
            @"^Analytics: ExitAplication \{TotalPlayTime_normalmode=([0-9.]+), TotalPlayTime_wavemode=([0-9.]+)\}$");
        Assert.True(float.Parse(exit.Groups[1].Value) > 0f);
        Assert.True(float.Parse(exit.Groups[2].Value) > 30f);
    }

    [Fact]
    public void AWonLevelReportsItsEndOnce()
    {
        // One ammo video before the win, so level1_Ended shows Ammo_Level1=1.
        Run("load Level1", "send EarnAmmo RewardAmmo");
        EnemiesFall();
        Assert.True(Logged("Analytics: level1_Ended {Death_Level1=0, Ammo_Level1=1}"));
        Run("load LevelSelect");
        // Single fails if Level1_Played was logged twice, and the last comma-separated field is
        // the finished flag.
        Assert.Equal("isLevelFinished=True}", Lines.Single(l => l.StartsWith("Analytics: Level1_Played")).Split(", ").Last());
    }

    [Fact]
    public void LogAndFormArePostedAndTheFormWaitsTwoSecondsBetweenSends()
    {
        // No server: the Menu's log post reports its error.
        Stopwatch clock = Stopwatch.StartNew();
        // The constructor booted with the proxy on port 9, where nothing answers, so the Menu's
        // log post fails; frames are stepped for up to 10 s until its error shows.
        while (!Logged("There was an error saving data: ") && clock.ElapsedMilliseconds < 10000)
            EngineHost.Step();
        Assert.True(Logged("There was an error saving data: "));

        string root = Directory.CreateTempSubdirectory("web").FullName;
        // Port 0 lets the OS pick a free port; the listener is stopped at once so the server can
        // bind that number.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string script = Path.Combine(Repo(), "stubs", "web_server.py");
        // The script gets the port and the temp root, whose posts.log Posts reads later; both
        // paths are quoted in case they hold spaces.
        Process server = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + port + " \"" + root + "\"") { UseShellExecute = false });
        try
        {
            // Requests sent before the server listens would fail, so this blocks until a
            // connection succeeds.
            WaitForPort(port);
            Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + port);
            Environment.SetEnvironmentVariable("FORM_URL", "http://forms.example/formResponse");
            // Loading Menu sends the log post; the first U sends the form with its defaults, and
            // the second U, one second later, falls inside the two-second gate and sends nothing.
            Run("load Menu", "key U", "wait 1", "key U");
            // About one second after the first send the gate is still shut, so this call posts
            // nothing.
            SendToGoogle.Instance.SetData("3", "61.5", "1", "2", "0", "4", "1", "30", "0.5", "12", "8", "", "", "20", "9", "", "", "", "", "", "0.4", "", "");
            Run("wait 1.1");
            // 2.1 s after the first send the gate has reopened, so these values are posted.
            SendToGoogle.Instance.SetData("3", "61.5", "1", "2", "0", "4", "1", "30", "0.5", "12", "8", "", "", "20", "9", "", "", "", "", "", "0.4", "", "");

            // Three lines are expected: the log post and the two forms that got through the gate.
            string[] posts = Posts(root, 3);
            Assert.Equal(3, posts.Length);
            Assert.Contains("/PlayerAI/WriteLog.php action=No log added", posts);
            // The key press sends the defaults, the reopened gate lets SetData's values through (the posts may arrive in either order).
            string[] forms = posts.Where(p => p.StartsWith("/formResponse ")).OrderBy(p => p.Contains("no data") ? 0 : 1).ToArray();
            Assert.Equal(2, forms.Length);
            Assert.StartsWith("/formResponse entry.643253983=no data&entry.1536995864=no data&entry.728566669=no data&entry.1891192937=no data&", forms[0]);
            // Empty strings given to SetData are posted as empty fields, as the checked tail
            // shows.
            Assert.StartsWith("/formResponse entry.643253983=com.example.game&entry.1536995864=1.0&entry.728566669=" + ReadLoadBVC.BVC + "&entry.1891192937=3&entry.273792491=61.5&", forms[1]);
            Assert.EndsWith("&entry.1856912743=0.4&entry.1669185658=&entry.1439379512=", forms[1]);
        }
        finally
        {
            // Only FORM_URL is cleared here; the next test's constructor resets HTTP_PROXY through
            // Boot.
            Environment.SetEnvironmentVariable("FORM_URL", null);
            server.Kill();
            server.WaitForExit();
        }
    }

    static string Repo()
    {
        string dir = AppContext.BaseDirectory;
        // Walks up from the test binaries until it finds the script; at the root GetDirectoryName
        // returns null, and Path.Combine then throws.
        while (!File.Exists(Path.Combine(dir, "stubs", "web_server.py")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    static void WaitForPort(int port)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (true)
        {
            try
            {
                // A successful connect means the server is listening; the client is disposed at
                // once.
                using (new TcpClient("127.0.0.1", port))
                    return;
            }
            catch (SocketException)
            {
                // Refused connections are retried every 50 ms, and after 5 s the last
                // SocketException is rethrown so the test fails.
                if (clock.ElapsedMilliseconds > 5000)
                    throw;
                Thread.Sleep(50);
            }
        }
    }

    /// <summary>The lines of posts.log once it holds this many (the posts run on background tasks), within 10 s.</summary>
    static string[] Posts(string root, int count)
    {
        string file = Path.Combine(root, "posts.log");
        Stopwatch clock = Stopwatch.StartNew();
        string[] lines = new string[0];
        while (clock.ElapsedMilliseconds < 10000)
        {
            // Stepping frames while waiting keeps the game's pending request callbacks running.
            EngineHost.Step();
            lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            if (lines.Length >= count)
                break;
            Thread.Sleep(20);
        }
        // Once the count is reached, a short pause and a second read let any extra post show up in
        // the caller's length check.
        Thread.Sleep(200);
        return File.Exists(file) ? File.ReadAllLines(file) : lines;
    }
}
