// Helpers for the tests: start the game the way the start does, in a fresh save folder, and type commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Read before any game code runs (every test starts with Start), so these are the initial values.
    static readonly (FieldInfo, object)[] initialStatics = typeof(ScreenManager).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsInitOnly && !f.IsLiteral)
        .Select(f => (f, f.GetValue(null))).ToArray();

    /// <summary>Starts scene Main on a new save (or the given one), as the start does.</summary>
    public static string Start(string save = null, Action<string> prepare = null)
    {
        EngineLoop.Reset();
        // A start is a new process: the game's static fields go back to their first values.
        foreach (var (field, value) in initialStatics)
            field.SetValue(null, value);
        save = save ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(save);
        prepare?.Invoke(save);
        Scenes.Start(save);
        return save;
    }

    /// <summary>A save past its first session, so scene Main opens the menu; change alters the save first.</summary>
    public static string Menu(Action change = null)
    {
        string save = Start();
        Run("wait 1");
        change?.Invoke();
        DataController.SavePlayer();
        Start(save);
        Run("wait 2");
        return save;
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line.Split(' '));
    }

    /// <summary>What the game prints while the lines run.</summary>
    public static string Log(params string[] lines)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Run(lines); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>Text of the active TextMeshPro objects named name.</summary>
    public static string Text(string name) => EngineLoop.AllObjects()
        .Where(go => go.activeInHierarchy && go.name == name && go.GetComponent<TextMeshPro>() != null)
        .Select(go => go.GetComponent<TextMeshPro>().text).FirstOrDefault();

    public static T Find<T>() where T : Component => EngineLoop.AllObjects()
        .Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
}
