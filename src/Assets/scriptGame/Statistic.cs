/*
 * Shows win, draw and loss counts and a score for one level, plus a score across all levels, in UI
 * Text objects. Start and GetStatistic reload the level from PlayerPrefs. SetStatic then shifts it
 * by an offset and reads desk.LoadStaticsList, which holds one "/"-separated result string per
 * level. resetStatic clears the stored results of the level on display, saves them and redraws the
 * counts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Assets.scriptGame
{
    public class Statistic : MonoBehaviour
    {
        public GameObject lvlT, WinT, DrawT, LossT, Unfinished, TotalT, TotalSco;
        float Tot;
        int w, d, l;
        float T;
        int Level;

        void Start()
        {
            Level = PlayerPrefs.GetInt("LevlENgine");
            SetStatic(0);
        }

        public void resetStatic()
        {
            string name = lvlT.GetComponent<Text>().text;
            int temp = PlayerPrefs.GetInt("LevlENgine");

            // Results are cleared only when the shown level matches the stored one. int.Parse
            // throws if the label text is not a number.
            if (int.Parse(name) == temp)
            {
                desk.LoadFile();
                desk.LoadStaticsList[temp - 1] = string.Empty;
                desk.StaticList = desk.LoadStaticsList;
                desk.SaveFile();
                SetStatic(0);
                desk.EndGame = true;
            }
        }

        public void SetStatic(int lvl)
        {
            // Level keeps the offset even when the range check below returns early.
            Level += lvl;
            if (Level < 1 || Level > 20)
            {
                return;
            }
            int CountW = 0;
            int CountD = 0;
            int CountL = 0;
            Tot = 0;
            T = 0;
            w = 0;
            d = 0;
            l = 0;
            desk.LoadFile();
            {
                if (desk.LoadStaticsList.Length < Level)
                {
                    return;
                }
                // RemoveEmptyEntries lets a cleared entry count as zero games, and it skips stray
                // separators such as "W//L".
                string[] levelResults = desk.LoadStaticsList[Level - 1].Split(new string[] { "/" }, System.StringSplitOptions.RemoveEmptyEntries);
                lvlT.GetComponent<Text>().text = Level.ToString();
                foreach (string ss in levelResults)
                {
                    if (ss == "W") w++;
                    if (ss == "L") l++;
                    if (ss == "D") d++;
                }
                // Goes through every stored level, including the one shown, to build the overall
                // score.
                for (int i = 0; i < desk.LoadStaticsList.Length; i++)
                {
                    string[] results = desk.LoadStaticsList[i].Split(new string[] { "/" }, System.StringSplitOptions.RemoveEmptyEntries);

                    foreach (string s in results)
                    {
                        if (s == "W") CountW++;
                        if (s == "L") CountL++;
                        if (s == "D") CountD++;
                    }
                }
                Tot = CountW + (CountD * 0.5f) - (CountL * 0.5f);
                TotalSco.GetComponent<Text>().text = Tot.ToString();
                // A draw adds half a point and a loss takes half a point away. For example,
                // "W/D/L/W" gives w=2, d=1, l=1, so T = 2 + 0.5 - 0.5 = 2.
                T = w + (d * 0.5f) - (l * 0.5f);
                WinT.GetComponent<Text>().text = w.ToString();
                DrawT.GetComponent<Text>().text = d.ToString();
                LossT.GetComponent<Text>().text = l.ToString();
                TotalT.GetComponent<Text>().text = T.ToString();
            }
            
        }

        public void GetStatistic()
        {
            Level = PlayerPrefs.GetInt("LevlENgine");
            SetStatic(0);
        }        
    }
}
