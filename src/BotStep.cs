/*
 * Asks the engine for a move and applies it to the board. startbot runs the command string through
 * Uci.loop, then reads Engine.bestmove. A five-character move sets the MoveBase promotion fields
 * and is cut to four. "none" ends the game and appends a win or loss to the stats entry for the
 * current engine level. Otherwise the first two characters locate the piece and the last two go to
 * WhiteQueen.toPoint.
 */
using Assets.scriptGame;
using StockFishPortApp_5._0;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

    public class BotStep : MonoBehaviour
    {
        private static int x;
        private static int y;
        public static void startbot(string str)
        {
            Stack<string> commands = Misc.CreateStack(str);
            Uci.loop(commands);
            x = -1;
            y = -1;
            string step_eng = Engine.bestmove;
            if (step_eng.Length == 5)
            {
                Assets.scriptGame.unit.MoveBase.BotObmen = true;
                Assets.scriptGame.unit.MoveBase.Newp = step_eng.Substring(4);
                step_eng = step_eng.Remove(4, 1);
            }
            // "none" ends the game only once; if EndGame is already set, the method goes on with
            // the move handling below.
            if (step_eng == "none" && !desk.EndGame)
            {
                int level = 1;  if (PlayerPrefs.HasKey("LevlENgine")) { level = PlayerPrefs.GetInt("LevlENgine"); }
                string record;
                desk.gamepanel.SetActive(false);
                desk.EndGame = true;
                desk.LoadFile();
                // Levels are 1-based; with no saved LevlENgine, the first level is used.
                if (desk.pic_unitWhite && !desk.bot && !desk.Pvp)
                {
                    // Appends "L/" or "W/" to the loaded entry for this level; only a "W/" result
                    // also calls desk.nextLvl.
                    if (desk._who == "White") { record = desk.LoadStaticsList[level - 1] + "L/"; }
                    else { record = desk.LoadStaticsList[level - 1] + "W/"; desk.nextLvl(); }
                    desk.StaticList[level - 1] = record;
                    desk.SaveFile();
                }
                else
                {
                    if (desk._who == "White" && !desk.bot && !desk.Pvp) { record = desk.LoadStaticsList[level - 1] + "W/"; desk.nextLvl(); }
                    else { record = desk.LoadStaticsList[level - 1] + "L/"; }
                    desk.StaticList[level - 1] = record;
                    desk.SaveFile();
                }
                desk.panelGameOver.SetActive(true);
                return;
            }          
            // Runs the draw check before the engine's move is applied.
            Assets.scriptGame.unit.MoveBase.CheckDraw();
            // Remove(2, 2) keeps the first two characters, e.g. "e2e4" gives "e2" for the source
            // square.
            converter.convert(step_eng.Remove(2, 2), out x, out y);
            string C = step_eng.Substring(2);
            desk.unitName = desk.unitOnDesk[x, y];
            Assets.scriptGame.unit.WhiteQueen.toPoint(C, GameObject.Find(desk.unitOnDesk[x, y]));
        }
    }
