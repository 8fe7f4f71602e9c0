using System;
using System.IO;
using System.Linq;
using FluffyUnderware.Curvy.Controllers;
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

    // The drive: level n of the city mode with the first train, objective read and buttons chosen.
    public static void Drive(int level, params (string key, int value)[] prefs)
    {
        Load(4, prefs.Concat(new[] { ("levelno", level), ("ModeNo", 1) }).ToArray());
        Run("press GameControl.objectiveok", "press GameControl.ButtonControl");
    }

    public static SplineController Head => Find("Locomotive").GetComponent<SplineController>();

    // Puts the shown train's head at a distance along its track, its cars behind it.
    public static void Place(float position)
    {
        float shift = position - Head.Position;
        foreach (var car in Find("Train" + VehicleManager.vNo).GetComponentsInChildren<SplineController>()) car.Position += shift;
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
