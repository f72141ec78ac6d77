using Assets.scriptGame.unit;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Assets.scriptGame
{
    /// <summary>The board and the state of the game, on the main camera.</summary>
    public class desk : MonoBehaviour
    {
        public static bool Server, OnlineP, EndGame, bot, Pvp, Send;
        public static bool pic_unitWhite = true;
        public static string _who = "White";
        public static string unitName;
        /// <summary>[file, rank] gives the name of the piece object there, e.g. "WPe2".</summary>
        public static string[,] unitOnDesk = new string[8, 8];
        /// <summary>The moves so far, each after a space, as the engine reads them.</summary>
        public static string moves = "";
        public static GameObject gamepanel, panelGameOver;
        public static string[] LoadStaticsList, StaticList;
        public GameObject GamePanel, PanelGameOver, MainMenu;
        const string StatisticFile = "Statistic.txt";

        void Start()
        {
            gamepanel = GamePanel;
            panelGameOver = PanelGameOver;
            if (!PlayerPrefs.HasKey("LevlENgine")) { PlayerPrefs.SetInt("LevlENgine", 1); }
            _who = "White";
            moves = "";
            EndGame = false;
            unitOnDesk = new string[8, 8];
            for (int x = 0; x < 8; x++)
            {
                string file = "abcdefgh"[x].ToString();
                unitOnDesk[x, 0] = "W" + "RNBQKBNR"[x] + file + 1;
                unitOnDesk[x, 1] = "WP" + file + 2;
                unitOnDesk[x, 6] = "BP" + file + 7;
                unitOnDesk[x, 7] = "B" + "RNBQKBNR"[x] + file + 8;
            }
        }

        /// <summary>In a game against the engine, the engine moves when its side is to move and no piece walks.</summary>
        void Update()
        {
            if (!Pvp && !OnlineP && !EndGame && (_who == "White") != pic_unitWhite && RunOut.walk && !WhiteQueen.piece)
            {
                BotStep.startbot("position startpos moves" + moves + "\ngo depth " + PlayerPrefs.GetInt("LevlENgine"));
            }
        }

        /// <summary>The player's move, such as "e2e4" or "e7e8q": the piece on the first square goes to the second.</summary>
        public static void PlayerStep(string step)
        {
            int x, y;
            converter.convert(step.Substring(0, 2), out x, out y);
            if (step.Length == 5)
            {
                MoveBase.BotObmen = true;
                MoveBase.Newp = step.Substring(4);
            }
            unitName = unitOnDesk[x, y];
            WhiteQueen.toPoint(step.Substring(2, 2), GameObject.Find(unitName));
            if (OnlineP)
            {
                Send = true;
                ServerCreate.SendStepToOthers(step);
            }
        }

        /// <summary>Reads the statistics file: one entry a level, 20 levels, each a "/"-separated list of W, D and L.</summary>
        public static void LoadFile()
        {
            LoadStaticsList = File.Exists(StatisticFile) ? File.ReadAllLines(StatisticFile) : Enumerable.Repeat(string.Empty, 20).ToArray();
            StaticList = LoadStaticsList;
        }

        public static void SaveFile()
        {
            File.WriteAllLines(StatisticFile, StaticList);
        }

        public static void nextLvl()
        {
            PlayerPrefs.SetInt("LevlENgine", System.Math.Min(PlayerPrefs.GetInt("LevlENgine") + 1, 20));
        }

        /// <summary>The full-screen banner is an ad, which is not part of this build.</summary>
        public void ShowFSB()
        {
            Debug.Log("full-screen banner");
        }
    }
}
