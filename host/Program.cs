// The start: loads scene 0 and plays the commands of a script or of standard input, one a line.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string saveDir = null;
        int seed = Environment.TickCount;
        string script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length)
            {
                saveDir = args[++i];
            }
            else if (args[i] == "--seed" && i + 1 < args.Length)
            {
                seed = int.Parse(args[++i]);
            }
            else
            {
                script = args[i];
            }
        }
        Game game = Game.Start(saveDir, seed, Console.Out);
        TextReader input = script == null ? Console.In : new StreamReader(script);
        string line;
        while (!Application.IsQuitRequested && (line = input.ReadLine()) != null)
        {
            game.Execute(line);
        }
        return 0;
    }
}
