// Helper for the tests: a fresh game on a new save folder, played through the host's commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play
{
    public readonly string SaveDir;
    private readonly StringWriter screen = new StringWriter();
    private Game game;
    private int consumed;

    public Play(int seed = 1, string saveDir = null)
    {
        SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Start(seed);
    }

    /// <summary>A new run of the game: static state back to its start, then scene 0.</summary>
    public void Start(int seed = 1)
    {
        Engine.Reset();
        ResetStatics();
        GameState.Is2PlayerGame = true;
        GameState.SkipTapToStart = false;
        GameState.GoToDiscipline = false;
        Console.SetOut(screen);
        game = Game.Start(SaveDir, seed, screen);
    }

    /// <summary>
    /// Static fields of the game and its plugins keep their values within one process, where a
    /// phone would start the game anew: they go back to their defaults (the engine resets itself).
    /// </summary>
    private static void ResetStatics()
    {
        foreach (Type t in typeof(Prefs).Assembly.GetTypes())
        {
            string ns = t.Namespace ?? "";
            if (ns.StartsWith("UnityEngine") || ns == "TMPro" || t.IsGenericTypeDefinition)
            {
                continue;
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
        }
    }

    /// <summary>
    /// Runs the commands, one a line, and returns what the game printed since the last Run: the
    /// screens `show` printed and the stand-ins' messages (addresses opened, ads, leaderboards).
    /// </summary>
    public string Run(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            game.Execute(line);
        }
        string all = screen.ToString();
        string printed = all.Substring(consumed);
        consumed = all.Length;
        return printed;
    }

    public string Show()
    {
        return Run("show");
    }

    /// <summary>Lets time pass until the condition holds (at most `seconds`).</summary>
    public void WaitUntil(Func<bool> condition, float seconds = 60f)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f)
        {
            Run("wait 0.1");
        }
    }

    /// <summary>Lets time pass until the screen shows the text (at most `seconds`); returns the last screen.</summary>
    public string ShowWhen(string text, float seconds)
    {
        string shown = null;
        WaitUntil(() => (shown = Show()).Contains(text), seconds);
        return shown;
    }

    /// <summary>Lets time pass until the results screen has come up.</summary>
    public string Results()
    {
        WaitUntil(() => GameOver.Instance != null && GameOver.Instance.IsGameOver);
        return Run("wait 2\nshow");
    }

    /// <summary>
    /// Collects the mastery medal and every bonus card on the results screen, after which its
    /// buttons come up; returns what was printed, ending with the screen then.
    /// </summary>
    public string Collect()
    {
        string printed = Run("click Mastery\nwait 1.5");
        for (int i = 0; i < 12 && !Engine.ActiveObjects().Exists(go => go.name == "Buttons"); i++)
        {
            printed += Run("click Bonus(Clone)\nwait 1.5");
        }
        return printed + Run("wait 1\nshow");
    }

    /// <summary>A race from the start: GO at 6.1 s, pairs of taps `gap` seconds apart, then the results screen.</summary>
    public string Finish(int pairs, float gap = 0.08f)
    {
        Run("wait 6.1");
        Tap(pairs, gap);
        return Results();
    }

    /// <summary>On from the table after an attempt (javelin, long jump, pole vault).</summary>
    public void Next()
    {
        Run("click TapToContinue\nwait 0.6");
    }

    /// <summary>From the mode panel to the events panel, for one or two players.</summary>
    public void Menu(bool twoPlayers)
    {
        Run("wait 1\nclick UIPanelSelectMode.Button" + (twoPlayers ? "2Player" : "1Player") + "\nwait 1\nclick UIPanelSelectPlayer.ButtonConfirm\nwait 1");
    }

    /// <summary>
    /// Plays an event from the menu, first unlocked in the save; a first game goes through the
    /// tutorial's Play.
    /// </summary>
    public void Enter(Discipline discipline, bool twoPlayers = false)
    {
        Prefs.UnlockDiscipline(discipline);
        Prefs.SetInt("LastDiscipline", (int)discipline);
        Menu(twoPlayers);
        Run("click UIPanelSelectDiscipline.ButtonPlaySelectedDiscipline");
        if (Prefs.GetGamesPlayed(discipline) == 0)
        {
            Run("click UITutorial.ButtonPlay");
        }
        Run("wait 0.1");
    }

    /// <summary>The components of a type on the game's active objects, looked up as the host finds what a finger touches.</summary>
    public static T[] All<T>() where T : Component
    {
        return Engine.ActiveObjects().Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    /// <summary>
    /// A run-up attempt (javelin, long jump): the whistle, pairs of taps, then the action button
    /// held (0: not pressed); the screen while held.
    /// </summary>
    public string Hold(int pairs, float hold, string button)
    {
        Run("wait 1.2");
        Tap(pairs);
        return hold > 0 ? Run("down " + button + "\nwait " + hold.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\nshow") : "";
    }

    /// <summary>The release, the flight, the landing and the table (or the results).</summary>
    public string Land(string release, Func<GameObject> tapToContinue)
    {
        Run(release);
        WaitUntil(() => tapToContinue().activeSelf || GameOver.Instance.IsGameOver, 15);
        return Show();
    }

    /// <summary>A speed gauge shows speed 0..1 as a fill of 0.04..0.36 in steps of 1/40: the step nearest the player's.</summary>
    public static void ShowsSpeed(Image gauge, BasePlayerController player)
    {
        Assert.InRange(gauge.fillAmount, 0.32f * player.playerSpeed + 0.02f, 0.32f * player.playerSpeed + 0.06f);
    }

    /// <summary>Alternate taps on the two areas, `gap` seconds apart; with two players both tap at once.</summary>
    public void Tap(int pairs, float gap = 0.08f, bool twoPlayers = false)
    {
        string wait = "; wait " + gap.ToString(System.Globalization.CultureInfo.InvariantCulture);
        string left = twoPlayers ? "down TapLeftP1; down TapLeftP2" : "down TapLeft";
        string right = twoPlayers ? "down TapRightP1; down TapRightP2" : "down TapRight";
        Run("repeat " + pairs + " " + left + wait + "; " + right + wait);
    }
}
