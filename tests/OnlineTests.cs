/*
 * Runs a host in this process and a second player as a child process, joined over TCP on the
 * loopback address. The child is driven by lines on its standard input and watched through its
 * "show" output. Moves go both ways and two malformed steps are sent. The child's disconnect must
 * then bring both sides to the main menu with no exception printed.
 */
using Assets.scriptGame;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class OnlineTests
{
    [Fact]
    public void TwoPlayersMoveBothWaysAndLeave()
    {
        Scene.New();
        Program.Command("click Network getIP");
        Assert.Equal("IP SERVER: 127.0.0.1", Scene.Text("IPadress"));
        Program.Command("click Network CreateServer");
        Scene.Until(() => GameObject.Find("TEX") && !GameObject.Find("BTN"));
        desk.gamepanel.SetActive(false);

        // The child runs in its own temporary folder, so its PlayerPrefs.txt and Statistic.txt are
        // not this process's files.
        string folder = Directory.CreateTempSubdirectory().FullName;
        using Process client = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll"))
            { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = folder });
        StringBuilder output = new StringBuilder();
        client.OutputDataReceived += (sender, line) => { lock (output) output.AppendLine(line.Data); };
        client.BeginOutputReadLine();
        void Shows(string expected) => Scene.Until(() => { client.StandardInput.WriteLine("show"); lock (output) return output.ToString().Contains(expected); });
        try
        {
            client.StandardInput.WriteLine("type inteIP 127\ntype inteIP1 0\ntype inteIP2 0\ntype inteIP3 1\nclick Network Connect_Server");
            Scene.Until(() => desk.gamepanel.activeSelf);
            Program.Command("move e2e4");
            Shows("4 -- -- -- -- WP -- -- --");
            client.StandardInput.WriteLine("move e7e5");
            Scene.Until(() => desk.unitOnDesk[4, 4] == "BPe7");
            // Malformed steps; the later d2d4 must still reach the child.
            ServerCreate.SendStepToOthers("e9e4");
            ServerCreate.SendStepToOthers("xyz");
            Program.Command("move d2d4");
            Shows("4 -- -- -- WP WP -- -- --");
            client.StandardInput.WriteLine("click Network Disconecting");
            Scene.Until(() => GameObject.Find("MainMenu"));
            Assert.False(desk.OnlineP);
            Shows("MainMenu on");
            lock (output) Assert.DoesNotContain("Exception", output.ToString());
        }
        finally { client.Kill(); }
    }
}
