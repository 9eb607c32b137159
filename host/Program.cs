/*
 * Starts the game with a data folder (default "data") and a seed (default 1), then runs
 * standard-input lines until input ends or quit.
 */
using System;

namespace Host {

    public static class Program {

        // dotnet run --project host [DATA_FOLDER] [SEED]
        public static void Main(string[] args) {
            Game.Start(args.Length > 0 ? args[0] : "data", args.Length > 1 ? int.Parse(args[1]) : 1);
            string line;
            while ((line = Console.ReadLine()) != null && Game.Run(line)) {
            }
        }
    }
}
