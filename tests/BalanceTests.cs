/*
 * Tests how the game chooses its balance values: a bundled file by default, a downloaded copy
 * saved as DynamicBalanceSettings.json when a download succeeds, and percentages applied to level
 * objects when a level loads. The inherited SceneTest helpers (Run, Logged, Boot, Find, StepUntil)
 * drive the game. Restart stands in for the balance server with a loopback TCP listener that
 * speaks just enough HTTP. The server field holds the current listener between Restart calls, and
 * each Restart stops the previous one before booting the game again on the new port. The
 * ManualResetEventSlim passed in lets a test hold every reply until it chooses to release it.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>Balance settings read, cached and applied at level start.</summary>
public class BalanceTests : SceneTest
{
    /// <summary>
    /// Where the game keeps a good download; the tests read it to see what was cached and write it
    /// to plant settings.
    /// </summary>
    static string CachePath { get { return Path.Combine(Application.persistentDataPath, "DynamicBalanceSettings.json"); } }

    [Fact]
    public void WithoutADownloadTheBundledFileIsUsed()
    {
        // In the default boot no download text arrives (the log reports zero), so no cache file is
        // written and Level3 gets the bundled values, 50 ammo drops and 5 invulnerability.
        Assert.True(Logged("Balance Settings URL: http://balance.example/DynamicVariables/com.example.game/balance-settings.json?q="));
        Assert.True(Logged("Dynamic Balance text equals zero"));
        Assert.False(File.Exists(CachePath));
        Run("load Level3");
        Assert.Equal(50f, BalanceCentral.instance.GetAmmoDrops());
        Assert.Equal(5, BalanceCentral.instance.GetInvulnerabilityDuration());
    }

    [Fact]
    public void TheDownloadRunsBesideTheGameAndOnlyAGoodAnswerIsCached()
    {
        // A slow answer: the menu keeps running while the request is out.
        var answer = new ManualResetEventSlim();
        // The event is not yet set, so the server accepts the request but holds its reply, and the
        // game must still be at the waiting stage.
        Restart(answer, 200, "{\"level3_ammoDrops\": 100}");
        Assert.True(Logged("waiting for response..."));
        Assert.False(Logged("JSON downloaded"));
        answer.Set();
        StepUntil("Dynamic Balance text", 300);
        Assert.Contains("level3_ammoDrops", File.ReadAllText(CachePath));

        // An error status, though its body is JSON, and a page that is not JSON: the saved copy stays and is read.
        Restart(answer, 500, "{\"error\": \"not found\"}");
        StepUntil("Dynamic Balance text", 300);
        Restart(answer, 200, "<html>proxy login</html>");
        StepUntil("Dynamic Balance text", 300);
        Assert.Contains("level3_ammoDrops", File.ReadAllText(CachePath));
        Run("load Level3");
        // 100 comes from the first good answer, which shows that neither the 500 nor the HTML
        // reply replaced the cached file.
        Assert.Equal(100f, BalanceCentral.instance.GetAmmoDrops());
        // Stopping the listener makes its pending accept fail, which ends the accept loop of the
        // last Restart.
        server.Stop();
    }

    TcpListener server;

    /// <summary>Starts the game again (same saved files) behind a loopback server that answers every request with this status and body once `answer` is set.</summary>
    void Restart(ManualResetEventSlim answer, int status, string body)
    {
        if (server != null)
            server.Stop();
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
        // booting.
        var listener = server = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                // Each connection gets its own task, so a reply held by the event does not stop
                // further connections being accepted.
                TcpClient client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(() =>
                {
                    using (client)
                    using (var reader = new StreamReader(client.GetStream()))
                    {
                        // Reads request lines up to the blank line that ends the headers, or to
                        // the end of the stream, before answering.
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        answer.Wait();
                        byte[] reply = Encoding.UTF8.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                        client.GetStream().Write(reply, 0, reply.Length);
                    }
                });
            }
        });
        // Quitting and clearing the logged lines means later Logged and StepUntil checks only see
        // output from this boot.
        EngineHost.Quit();
        Lines.Clear();
        Boot("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
    }

    [Fact]
    public void KeysMatchWithoutCaseAndUnknownKeysAreIgnored()
    {
        // LEVEL3_AMMODROPS and level3_AiDamage still set Level3 values, while level9 and others
        // change nothing there; the cache keeps the text as sent, capitals included.
        BalanceCentral.instance.UseNewSettings("{\"LEVEL3_AMMODROPS\": 10, \"level3_AiDamage\": 25, \"level9_ammoDrops\": 3, \"others\": 1}");
        Assert.Contains("LEVEL3_AMMODROPS", File.ReadAllText(CachePath));
        Run("load Level3");
        Assert.Equal(10f, BalanceCentral.instance.GetAmmoDrops());
        Assert.Equal(25f, BalanceCentral.instance.GetAIDamage());
        // Not named in the settings, so it keeps the bundled 50.
        Assert.Equal(50f, BalanceCentral.instance.GetAIHealthPoints());
        Run("load Tutorial");
        Assert.Equal(0f, BalanceCentral.instance.GetAmmoDrops());
    }

    [Fact]
    public void TheCachedDownloadComesBeforeTheBundledFile()
    {
        // UseCurrentSettings rereads the planted file, and its 7 wins over the bundled 50.
        File.WriteAllText(CachePath, "{\"level3_ammoDrops\": 7}");
        BalanceCentral.instance.UseCurrentSettings();
        Run("load Level3");
        Assert.Equal(7f, BalanceCentral.instance.GetAmmoDrops());
    }

    [Fact]
    public void LevelStartAddsThePercentagesAndTruncatesWholeNumbers()
    {
        BalanceCentral.instance.UseNewSettings("{\"level3_ammoDrops\": 30, \"level3_aiDamage\": 25, \"level3_aiHealthPoints\": 15, "
            + "\"level3_healthPacks\": 10, \"level3_playerSpeed\": 15}");
        // The left terms are the base values: pistol 12 × 30% = 3.6 adds 3, enemy health 40 × 15%
        // = 6, health pack 25 × 10% = 2.5 adds 2, and walk 4 and sprint 8 × 15% give 4.6 and 9.2.
        Run("load Level3");
        // Whole-number fields drop the fraction (5 × 30% = 1.5 adds 1, 10 × 25% = 2.5 adds 2); speeds keep it.
        Assert.Equal(12 + 3, Find<AmmoPickupC17>("Ammo Pickup Pistol").ammoToAdd);
        Assert.Equal(5 + 1, Find<AmmoPickupC17>("Ammo Pickup Sniper").ammoToAdd);
        Assert.Equal(10f + 2f, Find<EnemyWeapon>("Enemy1").damage);
        Assert.Equal(40f + 6f, Find<Stats>("Enemy1").MaxHealth);
        Assert.Equal(25f + 2f, Find<HealthPickup>("Health Pack").healthToAdd);
        Assert.Equal(4.6f, Find<FPSRigidBodyWalker>("FPS Player").walkSpeed, 4);
        Assert.Equal(9.2f, Find<FPSRigidBodyWalker>("FPS Player").sprintSpeed, 4);
    }
}
