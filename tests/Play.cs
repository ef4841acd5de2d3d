// Helper for the tests: a fresh game on a new save folder, played through the host's commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
    public readonly string SaveDir;
    private readonly StringWriter screen = new StringWriter();
    private Game game;

    public Play(int seed = 1, string saveDir = null)
    {
        SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Start(seed);
    }

    public void Start(int seed = 1)
    {
        GameState.Is2PlayerGame = true;
        GameState.SkipTapToStart = false;
        GameState.GoToDiscipline = false;
        game = Game.Start(SaveDir, seed, screen);
    }

    /// <summary>Runs the commands, one a line, and returns what `show` printed meanwhile.</summary>
    public string Run(string commands)
    {
        screen.GetStringBuilder().Clear();
        foreach (string line in commands.Split('\n'))
        {
            game.Execute(line);
        }
        return screen.ToString();
    }

    public string Show()
    {
        return Run("show");
    }
}
