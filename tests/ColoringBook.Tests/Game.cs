// Starts the game as the console start does (the same scene builders and typed commands), on a fresh data folder and
// with every static of the game and the stand-ins back at its first value, so each test begins like a new install.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static readonly List<(FieldInfo field, object value)> firstValues = new List<(FieldInfo, object)>();

    static Game()
    {
        foreach (Type type in typeof(GlobalValues).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add((f, Copy(f.GetValue(null))));
        }
    }

    static object Copy(object value)
    {
        return value is System.Collections.ICollection && !(value is Array)
            ? Activator.CreateInstance(value.GetType(), value) : value;
    }

    public static void Start(bool classic = false, string scene = "HomeScene")
    {
        Host.ResetAll();
        foreach (var (field, value) in firstValues) field.SetValue(null, Copy(value));
        Host.DataPath = Path.Combine(Path.GetTempPath(), "coloringbook-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Host.DataPath);
        Host.Output = null;
        Host.SetMouse(Vector3.zero, false);
        Host.SetTouches();
        Commands.Stopped = false;
        Scenes.Register(classic);
        Host.LoadScene(scene);
        Host.RunFrames(3);
    }

    public static void Run(params string[] commands)
    {
        foreach (string c in commands) Commands.Run(c);
    }

    public static GameObject Find(string path) { return Commands.Find(path); }

    public static T Find<T>(string path) where T : Component { return Commands.Find(path).GetComponent<T>(); }

    public static bool Printed(string part) { return Host.Lines.Exists(l => l.Contains(part)); }
}
