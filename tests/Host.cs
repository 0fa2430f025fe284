using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's start and commands in this process, printing into a string. Each start puts
/// the game's static fields back as they were before the first run, as a new process would.
/// </summary>
static class Host
{
    static readonly Dictionary<FieldInfo, object> statics = typeof(GameController).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>A new start on the menu; PlayerPrefs are kept only when asked.</summary>
    public static string Start(bool keepPrefs = false)
    {
        if (!keepPrefs)
            PlayerPrefs.DeleteAll();
        foreach (KeyValuePair<FieldInfo, object> field in statics)
            field.Key.SetValue(null, field.Value);
        Facebook.Unity.FB.LogOut();
        return Capture(Program.Start);
    }

    public static string Run(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, Program.Execute));
    }

    /// <summary>Starts a stage from the menu at the given difficulty and taps to start the countdown.</summary>
    public static string Stage(string difficulty)
    {
        return Run("click Play", "click " + difficulty, "tap");
    }

    /// <summary>
    /// Places the board at (3, 0, 0), presses on the grip, draws to (69, y) and lets go, then waits
    /// the given time (by 2.2 s the bow is ready again). Drawing to y 256 hits yellow, 251 red, 245
    /// blue, 240 black, 300 misses.
    /// </summary>
    public static string Shoot(int y = 256, float wait = 2.2f)
    {
        GameObject.Find("Board").transform.position = new Vector3(3, 0, 0);
        Vector3 grip = Camera.main.WorldToScreenPoint(GameObject.Find("Trigger").transform.position);
        return Run("press " + grip.x + " " + grip.y, "drag 69 " + y, "wait 0.2", "release", "wait " + wait);
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }
}
