using System;
using System.IO;
using RenroRex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the Player does, in a fresh data folder, and drives it through the
/// Player's own commands.
/// </summary>
public static class Play
{
    public static string Data;

    public static void Boot(string data = null)
    {
        Data = data ?? Directory.CreateTempSubdirectory("renrorex").FullName;
        Environment.SetEnvironmentVariable("RENROREX_DATA", Data);
        Engine.Reset();
        new GameObject("Game").AddComponent<Game>();
        Program.Frames(5);
    }

    public static void Wait(float seconds)
    {
        Program.Frames(Mathf.RoundToInt(seconds / 0.02f));
    }

    public static void Click(string name)
    {
        UnityEngine.EventSystems.Pointer.Click(Program.Find(name));
        Program.Frames(1);
    }

    public static GameObject Find(string name)
    {
        return Program.Find(name);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }
}
