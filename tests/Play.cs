using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run of the game in play/ and drives it with the host's commands,
/// reading what the game prints.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Console.SetOut(output);
        Game.Start(null);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>Runs the command lines and returns what they printed.</summary>
    protected string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines) Game.Run(line);
        return output.ToString().Substring(from);
    }

    protected static GameObject Find(string name) => Engine.Find(name);

    protected static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    /// <summary>Loads a scene with these prefs saved, as a later run would find them.</summary>
    protected static void Load(int scene, params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Engine.Load(scene);
    }
}
