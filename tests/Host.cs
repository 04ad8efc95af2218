using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the engine's part for a test: loads a scene built in code and reads the log.</summary>
static class Host
{
    /// <summary>A new start of the program, with scene index built as its file would be and its
    /// first frame run.</summary>
    public static void Load(int scene, Action build)
    {
        Engine.Reset();
        Engine.Scenes[scene] = build;
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>What the action writes through Debug.Log, without the last line break.</summary>
    public static string Log(Action action)
    {
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return log.ToString().TrimEnd();
    }
}
