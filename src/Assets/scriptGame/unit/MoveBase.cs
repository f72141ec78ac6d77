using UnityEngine;

namespace Assets.scriptGame.unit
{
    public static class MoveBase
    {
        /// <summary>A promotion is pending; Newp is the new kind ("q", "r", "b" or "n").</summary>
        public static bool BotObmen;
        public static string Newp;

        /// <summary>When only the two kings are left the game ends as a draw, and "D/" is added to this level's record.</summary>
        public static void CheckDraw()
        {
            int pieces = 0;
            foreach (string name in desk.unitOnDesk) { if (name != null) pieces++; }
            if (pieces > 2 || desk.EndGame) { return; }
            int level = PlayerPrefs.HasKey("LevlENgine") ? PlayerPrefs.GetInt("LevlENgine") : 1;
            desk.gamepanel.SetActive(false);
            desk.EndGame = true;
            desk.LoadFile();
            desk.StaticList[level - 1] = desk.LoadStaticsList[level - 1] + "D/";
            desk.SaveFile();
            desk.panelGameOver.SetActive(true);
        }
    }
}
