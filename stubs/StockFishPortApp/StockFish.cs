// Stand-in for the StockFish C# port, which no registry serves: it hands the UCI commands on to
// Debian's stockfish and keeps its best move.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace StockFishPortApp_5._0
{
    public static class Misc
    {
        /// <summary>A stack of the commands in str, one a line, the first on top.</summary>
        public static Stack<string> CreateStack(string str) => new Stack<string>(str.Split('\n').Reverse());
    }

    public static class Engine
    {
        /// <summary>The move of the last search, "none" when there is none.</summary>
        public static string bestmove;
    }

    public static class Uci
    {
        public static void loop(Stack<string> commands)
        {
            string path = File.Exists("/usr/games/stockfish") ? "/usr/games/stockfish" : "stockfish";
            using Process engine = Process.Start(new ProcessStartInfo(path) { RedirectStandardInput = true, RedirectStandardOutput = true });
            while (commands.Count > 0)
            {
                string command = commands.Pop();
                engine.StandardInput.WriteLine(command);
                if (!command.StartsWith("go")) continue;
                string line;
                while (!(line = engine.StandardOutput.ReadLine()).StartsWith("bestmove")) { }
                Engine.bestmove = line.Split(' ')[1].Replace("(none)", "none");
            }
            engine.StandardInput.WriteLine("quit");
            engine.WaitForExit();
        }
    }
}
