using Assets.scriptGame;
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The scene the start builds, in the test's working folder.</summary>
static class Scene
{
    /// <summary>A new scene with no saved preferences or statistics.</summary>
    public static void New(bool pvp = false)
    {
        File.Delete("PlayerPrefs.txt");
        File.Delete("Statistic.txt");
        desk.Pvp = pvp;
        desk.OnlineP = false;
        Program.Build();
    }

    public static void Moves(params string[] steps)
    {
        foreach (string step in steps) Program.Command("move " + step);
    }

    /// <summary>Runs frames until done holds, for ten seconds at most.</summary>
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 400; i++)
        {
            Program.Frame();
            if (done()) return;
            Thread.Sleep(25);
        }
        Assert.Fail("timed out");
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
}
