/*
 * Plays games through the player's own entry points and checks the effects on desk's static board
 * and move string, on object positions and animator states, on the panels, and on the
 * Statistic.txt and PlayerPrefs files. Each test begins with Scene.New, makes moves with
 * Program.Command or Scene.Moves, and waits with Scene.Until for a condition before it asserts.
 */
using Assets.scriptGame;
using Assets.scriptGame.unit;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BotGameTests
{
    [Fact]
    public void EngineAnswersOnTheBoard()
    {
        Scene.New();
        Program.Command("move e2e4");
        Scene.Until(() => desk._who == "White" && !WhiteQueen.piece);
        // desk.moves starts with a space, so " e2e4 e7e5" splits into "", "e2e4" and "e7e5", and
        // index 2 is the engine's reply.
        string answer = desk.moves.Split(' ')[2];
        converter.convert(answer.Substring(2), out int x, out int y);
        GameObject piece = GameObject.Find(desk.unitOnDesk[x, y]);
        Assert.Equal("Black", piece.tag);
        Assert.True(GameObject.Find(answer.Substring(2)).transform.position == piece.transform.position);
    }

    [Fact]
    public void MatedEngineLosesAndTheLevelRises()
    {
        Scene.New();
        // h5f7 mates Black, so the engine search that follows finds no move; the test expects that
        // loss recorded as "W/" on level 1's line and the level raised to 2.
        Scene.Moves("e2e4", "e7e5", "f1c4", "b8c6", "d1h5", "g8f6", "h5f7");
        BotStep.startbot("position startpos moves" + desk.moves + "\ngo depth 1");
        Assert.True(desk.panelGameOver.activeSelf);
        Assert.False(desk.gamepanel.activeSelf);
        Assert.Equal("W/", File.ReadAllLines("Statistic.txt")[0]);
        Assert.Equal(2, PlayerPrefs.GetInt("LevlENgine"));
    }

    [Fact]
    public void OnlyTheKingsLeftIsADraw()
    {
        Scene.New();
        foreach (int x in Enumerable.Range(0, 8))
            foreach (int y in new[] { 0, 1, 6, 7 })
                if (x != 4 || y % 7 != 0) desk.unitOnDesk[x, y] = null;
        MoveBase.CheckDraw();
        Assert.True(desk.panelGameOver.activeSelf);
        Assert.Equal("D/", File.ReadAllLines("Statistic.txt")[0]);
    }

    [Fact]
    public void PawnTakesEnPassantAndPromotes()
    {
        Scene.New(pvp: true);
        // e5d6 takes the pawn that passed to d5, so d5, [3, 4], must be empty though d6 was the
        // square moved to.
        Scene.Moves("e2e4", "a7a6", "e4e5", "d7d5", "e5d6");
        Assert.Null(desk.unitOnDesk[3, 4]);
        Scene.Moves("a6a5", "d6c7", "a5a4", "c7b8q");
        // The promoted pawn keeps its starting square in its name: WPe2 becomes WQe2 on b8, [1,
        // 7].
        Assert.Equal("WQe2", desk.unitOnDesk[1, 7]);
        Assert.True(GameObject.Find("WQe2"));
        Assert.EndsWith(" e5d6 a6a5 d6c7 a5a4 c7b8q", desk.moves);
    }
}

public class RunOutTests
{
    [Fact]
    public void CapturedPieceWalksToItsSideLine()
    {
        Scene.New(pvp: true);
        Scene.Moves("e2e4", "d7d5", "a2a3", "d5e4");
        GameObject taken = GameObject.Find("WPe2");
        Program.Frame();
        Assert.False(RunOut.walk);
        Assert.Equal("DeadWalk", taken.GetComponent<Animator>().state);
        Scene.Until(() => RunOut.walk);
        Assert.True(new Vector3(-9.5f, 0, -6) == taken.transform.position);
        Assert.Equal("Idle", taken.GetComponent<Animator>().state);
    }

    [Fact]
    public void CastlingRookWalksToItsSquare()
    {
        Scene.New(pvp: true);
        Scene.Moves("e2e4", "e7e5", "g1f3", "b8c6", "f1c4", "g8f6", "e1g1");
        Scene.Until(() => RunOut.walk);
        Assert.Equal("WRh1", desk.unitOnDesk[5, 0]);
        Assert.True(GameObject.Find("f1").transform.position == GameObject.Find("WRh1").transform.position);
    }
}

public class StatisticTests
{
    static void Record()
    {
        Scene.New();
        // Level 1's line holds two wins, a draw and a loss; level 3's holds a loss and a win.
        File.WriteAllLines("Statistic.txt", new[] { "W/W/D/L/", "", "L/W/" }.Concat(Enumerable.Repeat("", 17)));
        Program.Command("click Statistic GetStatistic");
    }

    static string Shown() => string.Join(" ", new[] { "lvlT", "WinT", "DrawT", "LossT", "TotalT", "TotalSco" }.Select(Scene.Text));

    [Fact]
    public void ShowsTheSavedLevelAndBrowses()
    {
        Record();
        Assert.Equal("1 2 1 1 2 2.5", Shown());
        Program.Command("click Statistic SetStatic 1");
        Program.Command("click Statistic SetStatic 1");
        Assert.Equal("3 1 0 1 0.5 2.5", Shown());
    }

    [Fact]
    public void ResetClearsOnlyTheSavedLevel()
    {
        Record();
        Program.Command("click Statistic SetStatic 2");
        // Reset while level 3 is browsed leaves level 1's line; only after GetStatistic returns to
        // the saved level does reset clear that line, and level 3's line stays.
        Program.Command("click Statistic resetStatic");
        Assert.Equal("W/W/D/L/", File.ReadAllLines("Statistic.txt")[0]);
        Program.Command("click Statistic GetStatistic");
        Program.Command("click Statistic resetStatic");
        Assert.Equal("1 0 0 0 0 0.5", Shown());
        Assert.Equal(new[] { "", "", "L/W/" }, File.ReadAllLines("Statistic.txt").Take(3));
    }
}
