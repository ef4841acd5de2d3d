/*
 * Drives the hurdles race through Play, which enters a discipline, runs text scripts of waits,
 * presses, clicks and repeats, and returns the shown screen as text for the tests to match.
 * Helpers find the first runner whose isPlayer2 is false, reach its hurdles as children of its
 * HurdlesLine, and tap until a condition or a finish holds. Each fact starts from a fresh Play and
 * checks the results screen, the stored best, animator states or speeds that follow from these
 * scripted inputs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HurdlesTests
{
    /// <summary>
    /// First throws if no such runner exists, so callers look it up only after Enter; in a
    /// two-player race this is the runner that is not player 2.
    /// </summary>
    private static PlayerController110Hurdles Runner()
    {
        return Play.All<PlayerController110Hurdles>().First(p => !p.isPlayer2);
    }

    /// <summary>
    /// Hurdle i is the i-th child of the runner's row, so an index past the row's last child
    /// throws; the tests here only use 0 to 2.
    /// </summary>
    private static Animator Hurdle(PlayerController110Hurdles runner, int i)
    {
        return runner.HurdlesLine.GetChild(i).GetComponent<Animator>();
    }

    /// <summary>
    /// The condition is checked before each tap, so nothing is tapped if it already holds, and at
    /// most 100 taps are sent; if it never holds the loop just ends and the caller's next assertion
    /// is left to fail.
    /// </summary>
    private static void TapUntil(Play play, System.Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++)
        {
            play.Tap(1);
        }
    }

    /// <summary>Taps pairs from GO until the results; `button` jumps just before each of the runner's hurdles.</summary>
    private static string Race(Play play, bool twoPlayers, string button = null)
    {
        // A tap 5 seconds after entering counts as a false start in the false-start test, so
        // tapping here begins 6.1 seconds in.
        play.Run("wait 6.1");
        PlayerController110Hurdles runner = Runner();
        int next = 0;
        // Stops once the runner reaches the finish or end state, or after 200 rounds, so a race
        // that never ends cannot hang the test.
        for (int i = 0; i < 200 && !(runner.CurrentState is Hurdles110FinishState || runner.CurrentState is Hurdles110EndState); i++)
        {
            play.Tap(1, twoPlayers: twoPlayers);
            // Jumps for at most ten hurdles, each once, since next moves on after the click: with
            // hurdle 0 at x = 20, the click comes on the first round in which the runner's x
            // exceeds 19.6, and later rounds test against hurdle 1.
            if (button != null && next < 10 && runner.transform.position.x > runner.HurdlesLine.GetChild(next).position.x - 0.4f)
            {
                play.Run("click " + button);
                next++;
            }
        }
        return play.Results();
    }

    [Fact]
    public void ARunThatJumpsEveryHurdleBeatsOneThatJumpsNoneOnTheResults()
    {
        Play play = new Play();
        play.Enter(Discipline.Hurdles);
        string screen = Race(play, false, "PlayerController110Hurdles.JumpButton");
        // The stored best must already be this run's time: the score and the best line both show
        // it to three decimals ("N3"), and it lies between 13 and 16 seconds.
        float best = Prefs.GetBest(Discipline.Hurdles);
        Assert.Contains("PlaceP1: 1st", screen);
        Assert.Contains("ScoreP1: " + best.ToString("N3") + "s", screen);
        Assert.Contains("Best: " + best.ToString("N3") + "s", screen);
        Assert.InRange(best, 13f, 16f);
        play.Collect();
        play.Run("click UIGameOver.ButtonRetry\nwait 0.1");
        // Without a button no jumps are made, so the runner ends 2nd to 4th with 18 to 19.999
        // seconds, and the slower time leaves the stored best unchanged.
        screen = Race(play, false);
        Assert.Matches(@"PlaceP1: [234]", screen);
        Assert.Matches(@"ScoreP1: 1[89]\.\d{3}s", screen);
        Assert.Contains("Best: " + best.ToString("N3") + "s", screen);
        Assert.Equal(best, Prefs.GetBest(Discipline.Hurdles));
    }

    [Fact]
    public void TwoPlayersRaceAtOnceEachWithItsOwnJumpButton()
    {
        Play play = new Play();
        play.Enter(Discipline.Hurdles, true);
        // Both sides tap but only player 1 jumps, via JumpP1, so player 1 is expected first and
        // player 2, who never jumps, second.
        string screen = Race(play, true, "JumpP1");
        Assert.Contains("PlaceP1: 1st", screen);
        Assert.Contains("PlaceP2: 2nd", screen);
        Assert.Matches(@"ScoreP1: 1\d\.\d{3}s", screen);
        Assert.Matches(@"ScoreP2: \d\d\.\d{3}s", screen);
        Assert.Contains("FRIENDLY GAME", screen);
    }

    [Fact]
    public void EachPlayersGaugeShowsThatPlayersSpeed()
    {
        Play play = new Play();
        play.Enter(Discipline.Hurdles, true);
        // Only player 1 taps, alternating left and right four times 0.08 seconds apart; player 1's
        // gauge must then match that runner's speed while player 2's fill stays at 1.
        play.Run("wait 6.1\nrepeat 4 down TapLeftP1; wait 0.08; down TapRightP1; wait 0.08");
        UIHurdles ui = (UIHurdles)CompetitionControllerTrack.Instance.ui;
        Play.ShowsSpeed(ui.speedometerFillP1, Runner());
        Assert.Equal(1f, ui.speedometerFillP2.fillAmount);
    }

    [Fact]
    public void AFalseStartRestartsTheRaceAndTheThirdEndsItAsFalse()
    {
        Play play = new Play();
        play.Enter(Discipline.Hurdles);
        // The tap at 5 seconds, before the start, is a false start and counts one fail for player
        // 1.
        string screen = play.Run("wait 5\ndown TapLeft\nwait 0.5\nshow");
        Assert.Contains("Judge: FALSE START!", screen);
        Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
        // 2.3 seconds later the reload flag shows the Great Britain flag.
        Assert.Contains("FlagReloadFlag: [flag Great Britain]", play.Run("wait 2.3\nshow"));
        // Two more early taps, one 5.5 seconds after that check and one 8 seconds later, make the
        // third false start, which ends the race with FALSE as the score, 4th place and the fail
        // count back at 0.
        play.Run("wait 5.5\ndown TapLeft\nwait 8\ndown TapLeft");
        screen = play.Run("wait 6\nshow");
        Assert.Contains("ScoreP1: FALSE", screen);
        Assert.Contains("PlaceP1: 4th", screen);
        Assert.Equal(0, ExperienceController.Instance.NumberOfPlayer1Fails);
    }

    [Fact]
    public void TheNakedManRunsAcrossEverySixthHurdlesRace()
    {
        Play play = new Play();
        // With the stored counter set to 4, the entered race shows no naked man within 15 seconds,
        // the retried race shows him within 15, and the counter is then 0.
        Prefs.SetInt("NakedManOccurenceNumber", 4);
        play.Enter(Discipline.Hurdles);
        Assert.DoesNotContain("NakedMan(Clone)", play.Run("wait 15\nshow"));
        play.Run("click UICompetition.ButtonPause\nclick UIPause.ButtonRetry\nwait 0.1");
        Assert.Contains("NakedMan(Clone): [naked man]", play.ShowWhen("NakedMan(Clone): [naked man]", 15));
        Assert.Equal(0, Prefs.GetInt("NakedManOccurenceNumber"));
    }

    [Fact]
    public void AJumpedHurdleStandsAndKeepsTheSpeedWhileOneRunIntoFallsAndCutsIt()
    {
        Play play = new Play();
        play.Enter(Discipline.Hurdles);
        play.Run("wait 6.1");
        PlayerController110Hurdles runner = Runner();
        // Closes to within 0.4 of the first hurdle, the same distance Race uses, before jumping.
        TapUntil(play, () => runner.transform.position.x > runner.HurdlesLine.GetChild(0).position.x - 0.4f);
        play.Run("click PlayerController110Hurdles.JumpButton\nwait 0.1");
        Assert.True(runner.hurdling);
        // The speed taken mid-jump must not drop by more than 0.01 by the time the runner is past
        // the first hurdle, which it must reach within 1 second.
        float speed = runner.speedFactor;
        play.WaitUntil(() => runner.transform.position.x > runner.HurdlesLine.GetChild(0).position.x, 1);
        Assert.True(runner.speedFactor >= speed - 0.01f);
        Assert.True(Hurdle(runner, 0).GetCurrentAnimatorStateInfo(0).IsName("Stand"));
        // No jump for hurdle 1: tapping until it falls must cut the speed to between minSpeed and
        // 0.7, put the runner in Crash 0.05 seconds later, and leave hurdle 2 standing.
        TapUntil(play, () => Hurdle(runner, 1).GetCurrentAnimatorStateInfo(0).IsName("Fall"));
        Assert.InRange(runner.speedFactor, runner.minSpeed, 0.7f);
        play.Run("wait 0.05");
        Assert.True(runner.animator.GetCurrentAnimatorStateInfo(0).IsName("Crash"));
        Assert.True(Hurdle(runner, 2).GetCurrentAnimatorStateInfo(0).IsName("Stand"));
    }

    [Fact]
    public void OnlyTapsThatAlternateSidesSpeedTheRunnerUp()
    {
        Play play = new Play();
        play.Enter(Discipline.Hurdles);
        // Twelve taps on the left alone leave the speed exactly at minSpeed; four right-then-left
        // pairs must then lift it above 0.7.
        play.Run("wait 6.1\nrepeat 12 down TapLeft; wait 0.1");
        PlayerController110Hurdles runner = Runner();
        Assert.Equal(runner.minSpeed, runner.speedFactor);
        play.Run("repeat 4 down TapRight; wait 0.1; down TapLeft; wait 0.1");
        Assert.True(runner.speedFactor > 0.7f);
    }

    [Fact]
    public void EachRunnerHasItsOwnLaneAndRowAndOnePlayerNeverGetsTheTopLane()
    {
        // Repeated for seeds 1 to 6: the ghosts' rows plus the runner's must make four distinct
        // rows, the runner's must never be Hurdles[0], and the runner must stand at its row's
        // height.
        for (int seed = 1; seed <= 6; seed++)
        {
            Play play = new Play(seed);
            play.Enter(Discipline.Hurdles);
            CompetitionController110Hurdles race = Object.FindObjectOfType<CompetitionController110Hurdles>();
            PlayerController110Hurdles runner = Runner();
            Transform[] rows = Play.All<GhostControllerHurdles110>().Select(g => g.HurdlesLine).Append(runner.HurdlesLine).ToArray();
            Assert.Equal(4, rows.Distinct().Count());
            Assert.NotSame(race.Hurdles[0], runner.HurdlesLine);
            Assert.Equal(runner.HurdlesLine.position.y, runner.transform.position.y);
        }
    }
}
