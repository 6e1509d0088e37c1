using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does (fresh PERSISTENT_DATA_PATH, build list, Menu loaded) and drives it with the host's commands.
/// </summary>
public abstract class SceneTest
{
    protected readonly List<string> Lines = new List<string>();

    protected SceneTest()
    {
        EngineHost.Quit();
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory("game-test").FullName);
        Boot("http://127.0.0.1:9");
    }

    /// <summary>Starts the game as the example does, its web requests going through this proxy.</summary>
    protected void Boot(string proxy)
    {
        Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
        EngineHost.Reset();
        EngineHost.Log = Lines.Add;
        Program.Start();
    }

    /// <summary>Runs host commands, one a line.</summary>
    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    protected static T Find<T>(string name) where T : Component
    {
        GameObject go = Program.FindObject(name, false);
        return go != null ? go.GetComponent<T>() : null;
    }

    protected bool Logged(string text)
    {
        return Lines.Any(l => l.Contains(text));
    }

    /// <summary>Runs frames until a line holds this text, at most this many.</summary>
    protected void StepUntil(string text, int frames)
    {
        for (int i = 0; i < frames && !Logged(text); i++)
            EngineHost.Step();
    }

    /// <summary>The level's enemies walk into the Death zone: they die as if shot, and the level is won.</summary>
    protected void EnemiesFall()
    {
        Run("move Enemy1 0 -10 0", "move Enemy2 0 -10 0", "move Enemy3 0 -10 0", "wait 0.1");
        Assert.True(Find<Transform>("LevelComplete").gameObject.activeSelf);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
}
