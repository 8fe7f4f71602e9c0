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
    // A new start of the program: the scripts' static state as a fresh process has it.
    public static void Load(int scene, params (string key, int value)[] prefs)
    {
        Host.Reset();
        ModeSelection.FreeMoode = Constants.starttime = false;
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

    public static int Pref(string key) => PlayerPrefs.GetInt(key);
    public static Animator Anim(string name) => Find(name).GetComponent<Animator>();
    public static float Fuel => Find("FuelBar").GetComponent<UnityEngine.UI.Image>().fillAmount;

    public static T Get<T>() => Host.Objects.SelectMany(g => g.GetComponents<T>()).First();

    public static bool Shown(string name) => Find(name).activeInHierarchy;

    // A scene that a test builds for the track components that the start's scenes don't hold.
    public static void Build(Action build)
    {
        Host.Reset();
        PlayerPrefs.SetInt("rateuscounter", -1);
        Host.Register(9, build);
        Host.LoadScene(9);
        Host.Frame();
    }

    // What was printed meanwhile (the pages opened), or with log, what was logged.
    public static string Printed(Action action, bool log = false)
    {
        var previous = log ? Console.Error : Console.Out;
        var printed = new StringWriter();
        if (log) Console.SetError(printed); else Console.SetOut(printed);
        try { action(); }
        finally { if (log) Console.SetError(previous); else Console.SetOut(previous); }
        return printed.ToString();
    }
}
