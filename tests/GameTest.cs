using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, from Splash, on an empty PlayerPrefs file of the test's own,
/// and drives it with the host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    /// <summary>Starts from Splash with these PlayerPrefs lines (key=value) already saved.</summary>
    protected void Start(params string[] saved)
    {
        File.WriteAllLines(prefs, saved);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Console.SetOut(Output);
        FirebaseAnalytics.Events.Clear();
        UnityEngine.Random.InitState(7);
        Program.Start();
    }

    /// <summary>Fails the test on any exception a script, the stand-ins or the host threw.</summary>
    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", null);
        Assert.Empty(Engine.Errors);
    }

    protected void ToMain(params string[] saved)
    {
        Start(saved);
        Do("click Play", "click Next");
        Assert.Equal("Main", Engine.SceneName);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    protected static GameObject Get(string name) => Engine.Objects.Last(g => g.name == name);
    protected static T Get<T>(string name) => Get(name).GetComponent<T>();
    protected static bool Shown(string name) => Engine.Objects.Any(g => g.name == name && g.activeInHierarchy);
    protected static string Text(string name) => Get<Text>(name).text;
    protected static List<string> Events => FirebaseAnalytics.Events.Select(e => e.Name).ToList();

    protected static object Figure(string name, string parameter) =>
        FirebaseAnalytics.Events.Last(e => e.Name == name).Parameters.First(p => p.Name == parameter).Value;

    /// <summary>Puts the object on the ship and runs two frames, so their colliders meet.</summary>
    protected static void Touch(GameObject g)
    {
        g.SetActive(true);
        g.transform.position = Player.instance.transform.position;
        Engine.Frame();
        Engine.Frame();
    }

    protected static void Hit() => Touch(PoolManager.instance.GetEnemyObject());

    /// <summary>Waits out the starting shield, then takes the ship's three health.</summary>
    protected static void Die()
    {
        Do("wait 3.1");
        for (int i = 0; i < 3; i++) Hit();
    }
}
