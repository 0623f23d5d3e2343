using System;
using System.IO;
using UnityEngine;

namespace Player
{
    // The start: boots the game, then reads commands, one a line, from the file named as the first
    // argument or from standard input; a # starts a comment. End of input quits.
    public static class Program
    {
        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
            bool echo = args.Length > 0 || Console.IsInputRedirected;
            Game.Boot();
            string line;
            while (!Host.quitRequested && (line = input.ReadLine()) != null)
            {
                int comment = line.IndexOf(" #");
                line = (comment < 0 ? line : line.Substring(0, comment)).Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (echo) Console.WriteLine("> " + line);
                Console.Write(Game.Do(line));
            }
            if (!Host.quitRequested) Console.Write(Game.Do("quit"));
            return 0;
        }
    }
}
