using System;

namespace Obmelia.Host
{
    // Unity's part: starts the game, then reads one command a line from standard input.
    public static class Program
    {
        public static int Main(string[] args)
        {
            var game = new Game(args.Length > 0 ? args[0] : null);
            game.Boot();
            Console.WriteLine("Commands: click <path> [count] | drag <path> <target> | type <path> <text> | key <KeyCode> | scroll <dy> | mouse <x> <y> | wait <seconds> | look | quit");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                Console.Write(game.Execute(line));
                if (UnityEngine.Application.IsQuitRequested) break;   // the game asked to quit (its quit callbacks have run)
            }
            return 0;
        }
    }
}
