// The start: dotnet run --project example -- [--language NAME] [--prefs FILE] [--no-camera]
// [--installed PACKAGE]... then commands on standard input, one a line (see README.md).
using System;
using System.Collections.Generic;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string language = null;
            string prefs = null;
            bool camera = true;
            var installed = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--language": language = args[++i]; break;
                    case "--prefs": prefs = args[++i]; break;
                    case "--no-camera": camera = false; break;
                    case "--installed": installed.Add(args[++i]); break;
                    default:
                        Console.Error.WriteLine("usage: Example [--language NAME] [--prefs FILE] [--no-camera] [--installed PACKAGE]");
                        return 2;
                }
            }

            var game = new Game(Console.Out, language, prefs, camera, installed.ToArray());
            string line;
            while (!game.Quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                game.Run(line);
            }
            return 0;
        }
    }
}
