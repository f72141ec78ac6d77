// The start: stands in for the Unity player and the scene. It builds the scene, runs frames and
// reads commands from standard input (see the README).
using Assets.scriptGame;
using Assets.scriptGame.unit;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The objects the inspector fields name: panels, buttons and texts.</summary>
    static readonly List<GameObject> ui = new List<GameObject>();
    static readonly List<GameObject> pieces = new List<GameObject>();

    public static void Main()
    {
        Build();
        ConcurrentQueue<string> input = new ConcurrentQueue<string>();
        // Standard input is read on a background thread so a blocked ReadLine never stalls frames;
        // at the end of input "quit" is queued, which ends the loop below.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;) input.Enqueue(line);
            input.Enqueue("quit");
        }) { IsBackground = true }.Start();
        DateTime resume = DateTime.Now;
        // Each pass runs the queued commands, then one Frame and a 33 ms sleep, close to the 1/30
        // s that Build gives Time.deltaTime. "wait 2" stops taking commands for two seconds while
        // some 60 frames still run. An empty queue makes TryDequeue set line to null, which does
        // not end the loop.
        for (string line = ""; line != "quit"; Frame(), Thread.Sleep(33))
            while (line != "quit" && DateTime.Now >= resume && input.TryDequeue(out line))
                if (line.StartsWith("wait ")) resume = DateTime.Now.AddSeconds(double.Parse(line.Substring(5)));
                else Command(line);
        Send("OnApplicationQuit");
    }

    /// <summary>
    /// Maps file and rank 0 to 7 onto -7 to 7 in steps of 2, centred on the origin: e2, that is (4,
    /// 1), gives (1, 0, -5).
    /// </summary>
    static Vector3 At(int x, int y) => new Vector3((x - 3.5f) * 2, 0, (y - 3.5f) * 2);

    /// <summary>Builds the scene, sends Start, then puts the pieces on their squares.</summary>
    public static void Build()
    {
        GameObject.all.Clear();
        ui.Clear();
        pieces.Clear();
        Time.deltaTime = 1 / 30f;
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<Settings>();
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 8; y++)
                new GameObject("abcdefgh"[x].ToString() + (y + 1)).transform.position = At(x, y);
        GameObject board = new GameObject("Board");
        board.AddComponent<RunOut>();
        board.AddComponent<WhiteQueen>();
        GameObject network = new GameObject("Network");
        network.AddComponent<NetworkView>();
        ServerCreate server = network.AddComponent<ServerCreate>();
        // Set before the loop below, which fills only fields still null, so this reference is
        // kept.
        server.netunet = network;
        foreach (Component script in new Component[] { camera.AddComponent<desk>(), server, new GameObject("Statistic").AddComponent<Statistic>() })
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType != typeof(string) && f.GetValue(script) == null))
            {
                GameObject o = new GameObject(field.Name);
                Text text = o.AddComponent<Text>();
                field.SetValue(script, field.FieldType == typeof(Text) ? text : o);
                o.SetActive(!"MainMenu PanelGameOver TEX panelLoad panelload2".Split(' ').Contains(field.Name));
                ui.Add(o);
            }
        // Start goes out only after the fields are set, since desk.Start copies GamePanel and
        // PanelGameOver into its statics; the pieces come after it because desk.Start fills
        // unitOnDesk.
        Send("Start");
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 8; y++)
                if (desk.unitOnDesk[x, y] != null)
                {
                    GameObject piece = new GameObject(desk.unitOnDesk[x, y]) { tag = y < 2 ? "White" : "Black" };
                    piece.AddComponent<Animator>();
                    piece.AddComponent<AudioSource>();
                    piece.transform.position = At(x, y);
                    pieces.Add(piece);
                }
    }

    static void Send(string method)
    {
        // A copy is walked because a handler may create objects, which adds to GameObject.all;
        // objects with activeSelf false get nothing.
        foreach (GameObject o in GameObject.all.ToArray())
            if (o.activeSelf) o.SendMessage(method);
    }

    /// <summary>One frame: the network's messages, then Update on active components.</summary>
    public static void Frame()
    {
        Network.Dispatch();
        Send("Update");
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ');
        try
        {
            switch (words[0])
            {
                case "click": GameObject.Find(words[1]).SendMessage(words[2], words.Skip(3).ToArray()); break;
                // Split with a count of 3 keeps the rest of the line whole, spaces included: "type
                // inteIP 127" gives "127", and "type inteIP" gives an empty text.
                case "type": GameObject.Find(words[1]).GetComponent<Text>().text = line.Split(' ', 3).ElementAtOrDefault(2) ?? ""; break;
                case "move": desk.PlayerStep(words[1]); break;
                case "show": Show(); break;
            }
        }
        catch (Exception e) { Console.WriteLine(e.Message); }
    }

    static void Show()
    {
        for (int y = 7; y >= 0; y--)
            Console.WriteLine(y + 1 + " " + string.Join(" ", Enumerable.Range(0, 8).Select(x => desk.unitOnDesk[x, y]?.Substring(0, 2) ?? "--")));
        Console.WriteLine(desk._who + " to move; moves:" + desk.moves);
        foreach (GameObject piece in pieces.Where(p => !desk.unitOnDesk.Cast<string>().Contains(p.name)))
            Console.WriteLine("off the board: " + piece.name + " at " + piece.transform.position);
        foreach (GameObject o in ui)
            Console.WriteLine(o.name + (o.activeSelf ? " on: " : " off: ") + o.GetComponent<Text>().text);
    }
}
