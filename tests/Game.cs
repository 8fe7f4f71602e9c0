using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine and the scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the start does and runs it through the start's commands.</summary>
public static class Game
{
    public static void Load(int scene, params (string key, int value)[] prefs)
    {
        Host.Reset();
        Scenes.Register();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Host.LoadScene(scene);
        Host.Frame();
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    public static GameObject Find(string name) => Host.Find(name);

    public static T Get<T>() => Host.Objects.SelectMany(g => g.GetComponents<T>()).First();

    public static bool Shown(string name) => Find(name).activeInHierarchy;

    // What the start printed meanwhile: the pages that were opened.
    public static string Printed(Action action)
    {
        var previous = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(previous); }
        return printed.ToString();
    }
}
