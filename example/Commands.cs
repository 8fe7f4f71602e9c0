/*
 * Parses one typed line into a command word and the rest of the line, and acts on the scene that
 * Host holds. press finds a script by its bare type name through reflection, preferring scripts on
 * active objects. It then calls a public method with no argument, or with one converted from the
 * text; slider sets a named Slider's value. After press, slider or wait, Run compares Host's first
 * object with the one it saw before the command and prints the scene number when they differ. Show
 * prints the active hierarchy from its roots, then every pref.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using FluffyUnderware.Curvy.Controllers;

/// <summary>
/// The typed commands of the start; the tests run the game through them too. A press or a slider
/// move is one frame, as a tap on a button is.
/// </summary>
public static class Commands
{
    public const string Help = "commands: press Script.Method [number|text|object name] | slider Name value | wait seconds | show | quit";

    public static string Run(string line)
    {
        // At most two pieces result, the command word and everything after it: "slider SpeedSlider
        // 0.5" gives "slider" and "SpeedSlider 0.5".
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line does nothing and prints nothing.
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        // Kept so that, after the command, a different first object can be taken as a new scene.
        var sceneObject = Host.Objects.FirstOrDefault();
        switch (words[0])
        {
            case "press":
                Press(rest);
                Host.Frame();
                break;
            case "slider":
                var parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // The value is parsed with the invariant culture, so "0.5" reads as one half on
                // any locale; a missing value throws, and the error reaches the caller.
                Host.Find(parts[0]).GetComponent<Slider>().value = float.Parse(parts[1], CultureInfo.InvariantCulture);
                Host.Frame();
                break;
            case "wait":
                // wait runs no extra frame of its own, but it still goes through the scene check
                // below.
                Host.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "show":
                // show returns at once, so it never reaches the scene check.
                return Show();
            case "quit":
                Application.Quit();
                return "";
            default:
                return "unknown command: " + words[0] + "\n" + Help + "\n";
        }
        // The same first object means no scene change, so nothing is printed.
        if (Host.Objects.FirstOrDefault() == sceneObject) return "";
        Host.Frame();
        // Application.loadedLevel is the scene's index, which is 0 to 4 as Scenes registers them.
        return "scene " + Application.loadedLevel + "\n";
    }

    // Calls a public method of the first script of that type, on an active object if there is one.
    static void Press(string text)
    {
        // No empty entries are removed here, so "ModeSelection.CityMode" gives one part and no
        // argument, while all text after the first space, spaces included, becomes one argument.
        var parts = text.Split(' ', 2);
        // The last dot splits the type from the method; a word without a dot gives -1, and
        // Substring throws, so the command ends with an error.
        int dot = parts[0].LastIndexOf('.');
        // typeName is matched against Type.Name, so it must be the bare class name with no
        // namespace.
        string typeName = parts[0].Substring(0, dot), methodName = parts[0].Substring(dot + 1);
        string argument = parts.Length > 1 ? parts[1].Trim() : null;
        // OrderBy is stable: scripts on active objects come first in Host.Objects order, then
        // inactive ones, so a script on a hidden object is still found when no active object has
        // one.
        var target = Host.Objects.OrderBy(g => g.activeInHierarchy ? 0 : 1)
            .SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(m => m.GetType().Name == typeName)
            ?? throw new ArgumentException("no script " + typeName + " in this scene");
        // Only public instance methods with the matching parameter count qualify: none without an
        // argument, exactly one with it.
        var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1))
            ?? throw new ArgumentException("no method " + methodName + " of " + typeName + " takes " + (argument == null ? "no" : "one") + " argument");
        var args = argument == null ? null : new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
        // DoNotWrapExceptions lets an exception thrown inside the method surface as itself rather
        // than as TargetInvocationException, so the printed error is the method's own message.
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    // A GameObject argument is the object of that name; a button the scene does not hold is made.
    static object Convert(string argument, Type type)
    {
        if (type == typeof(GameObject)) return Host.Find(argument) ?? new GameObject(argument);
        if (type == typeof(Slider)) return Host.Find(argument).GetComponent<Slider>();
        // Every other type goes through ChangeType with the invariant culture: "3" becomes an int,
        // "0.5" a float, and a string parameter gets the text unchanged; text that does not
        // convert throws.
        return System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }

    public static string Show()
    {
        var text = new StringBuilder("scene " + Application.loadedLevel + "\n");
        foreach (var root in Host.Objects.Where(g => g.transform.parent == null).ToList()) Describe(root, 0, text);
        text.Append("prefs:");
        foreach (var pref in Host.Prefs) text.Append(' ').Append(pref.Key).Append('=').Append(string.Format(CultureInfo.InvariantCulture, "{0}", pref.Value));
        return text.Append('\n').ToString();
    }

    static void Describe(GameObject obj, int depth, StringBuilder text)
    {
        // An inactive object is left out together with its whole subtree, because the recursion
        // below is never reached.
        if (!obj.activeInHierarchy) return;
        // Indents two spaces per level of depth.
        text.Append(' ', depth * 2).Append(obj.name);
        var label = obj.GetComponent<Text>();
        if (label != null) text.Append(" \"").Append(label.text).Append('"');
        var image = obj.GetComponent<Image>();
        // Prints two decimals, so a fill of 0.5 prints as 0.50.
        if (image != null) text.Append(FormattableString.Invariant($" fill {image.fillAmount:0.00}"));
        var slider = obj.GetComponent<Slider>();
        // 0.## drops trailing zeros, so a value of 0.5 prints 0.5 and a value of 1 prints 1.
        if (slider != null) text.Append(FormattableString.Invariant($" slider {slider.value:0.##} of {slider.minValue}..{slider.maxValue}"));
        var car = obj.GetComponent<SplineController>();
        // A controller without a spline prints an empty name.
        if (car != null) text.Append(FormattableString.Invariant($" at {car.Position:0.#} on {car.Spline?.name} speed {car.Speed:0.#}"));
        var audio = obj.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying) text.Append(" playing");
        text.Append('\n');
        for (int i = 0; i < obj.transform.childCount; i++) Describe(obj.transform.GetChild(i).gameObject, depth + 1, text);
    }
}
