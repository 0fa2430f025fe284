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

    /// <summary>Draws from the grip and lets go; with the board at (3, 0, 0), drawing to y 256 hits yellow.</summary>
    public static string Shoot(int y = 256, float boardY = 0)
    {
        GameObject.Find("Board").transform.position = new Vector3(3, boardY, 0);
        return Run("press 172 288", "drag 69 " + y, "wait 0.2", "release", "wait 0.6");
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
        return output.ToString();
    }
}
