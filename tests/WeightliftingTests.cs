/*
 * Tests weightlifting through its weight selector, its start and lift buttons and tap pairs,
 * reading the outcome from scoreboard text, the UI controller and Prefs. Attempt plays one try at
 * the weight currently set and stops at the next-attempt prompt or at game over. Next then moves
 * to the following attempt, which may belong to the other player. In these single-player tests a
 * won lift fills Row1 and a failed one Row4; the last test skips the UI and checks the rival lifts
 * generated by ResultHolder.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class WeightliftingTests
{
    private static UIControllerWeightlifting Ui
    {
        // Read on every access, so it follows whichever weightlifting controller instance is
        // current.
        get { return CompetitionControllerWeightlifting.Instance.uiController; }
    }

    /// <summary>
    /// One attempt at the weight set: start, steady taps (at most `taps` pairs) until the lift
    /// button shows (a press while it comes in does not lift), then the lift and `holdTaps` pairs
    /// through the hold; returns the screen once the attempt has ended.
    /// </summary>
    private static string Attempt(Play play, int taps = 40, bool lift = true, int holdTaps = 25, float gap = 0.08f)
    {
        play.Run("down StartLift\nwait 3.5");
        // Stops as soon as the lift button is active; with taps set to 0, no tap is made.
        for (int i = 0; i < taps && !Ui.LiftButton.gameObject.activeSelf; i++)
        {
            play.Tap(1, gap);
        }
        if (Ui.LiftButton.gameObject.activeSelf)
        {
            play.Run("down Lift");
            // This press, made while the button comes in, only moves the UI into its lift state.
            Assert.IsType<WeightliftingLiftUIState>(Ui.CurrentUIState);
        }
        if (lift)
        {
            // The real lift is the press 0.6 s later, followed by the hold taps; with lift set to
            // false, the attempt is left to run out.
            play.Run("wait 0.6\ndown Lift");
            play.Tap(holdTaps);
        }
        // Waits at most 12 s for the next-attempt prompt or for the end of the game.
        play.WaitUntil(() => Ui.TapForNextAttempt.activeSelf || GameOver.Instance.IsGameOver, 12);
        return play.Show();
    }

    private static string Next(Play play)
    {
        return play.Run("click CompetitionControllerWeightlifting.NextAttemptTap\nwait 1\nshow");
    }

    [Fact]
    public void AWonLiftScoresItsWeightAndTheNextMustBeHeavier()
    {
        Play play = new Play();
        play.Enter(Discipline.Weightlifting);
        // Decrease at the opening 50 leaves the weight at 50.
        string screen = play.Run("wait 3.1\ndown Decrease\nup Decrease\nshow");
        Assert.Contains("ScoreBoardAttempt: PLAYER 1   ATTEMPT 1", screen);
        Assert.Contains("ScoreBoardWeight: 50.00", screen);
        Assert.Contains("Plate3: [plate]", screen);
        Assert.DoesNotContain("Plate4", screen);
        Assert.DoesNotContain("LastAttempt", screen);
        play.Run("down Increase\nup Increase");
        Assert.Equal(51f, Ui.GetCurrentWeight());
        // Holding Increase for 1.5 s steps the weight repeatedly, and with the one Decrease after
        // it the weight lands between 75 and 90.
        play.Run("down Increase\nwait 1.5\nup Increase\ndown Decrease\nup Decrease");
        float weight = Ui.GetCurrentWeight();
        Assert.InRange(weight, 75f, 90f);

        screen = Attempt(play);
        Assert.Contains("Light3: [light ok]", screen);
        Assert.Contains("TapForNextAttemptText: TAP FOR NEXT ATTEMPT", screen);
        Assert.Contains("Row1Name: PLAYER 1", screen);
        Assert.Contains("Row1Attempt1: " + weight, screen);
        screen = Next(play);
        Assert.Contains("ScoreBoardAttempt: PLAYER 1   ATTEMPT 2", screen);
        // After a won lift the next attempt starts one kilogram higher, and Decrease cannot go
        // below that.
        Assert.Contains("ScoreBoardWeight: " + (weight + 1) + ".00", screen);
        play.Run("down Decrease\nup Decrease");
        Assert.Equal(weight + 1, Ui.GetCurrentWeight());
    }

    [Fact]
    public void NoTapsNoLiftAndNoBalanceEachFailAndThreeAttemptsEndOnTheResults()
    {
        Play play = new Play();
        play.Enter(Discipline.Weightlifting);
        // Five Increase presses set the weight to 55.
        play.Run("wait 3.1\nrepeat 5 down Increase; up Increase");
        // With no taps the lift button never appears, and the attempt fails.
        string screen = Attempt(play, 0);
        Assert.Contains("Row4Attempt1: X", screen);
        Assert.DoesNotContain("light ok", screen);
        screen = Next(play);
        Assert.Contains("ScoreBoardWeight: 50.00", screen);
        // The board resets to 50, while LastAttempt offers the 55 just tried and restores it when
        // pressed.
        Assert.Contains("LastAttemptText: 55.00", screen);
        play.Run("down LastAttempt");
        Assert.Equal(55f, Ui.GetCurrentWeight());

        screen = Attempt(play, lift: false);
        Assert.Contains("Row4Attempt2: X", screen);
        Assert.DoesNotContain("light ok", screen);
        Next(play);
        // Lifted but not held: only the first light comes on, and the attempt fails.
        screen = Attempt(play, holdTaps: 0);
        Assert.Contains("Light1: [light ok]", screen);
        Assert.DoesNotContain("Light3: [light ok]", screen);

        screen = play.Results();
        Assert.Contains("ResultsDiscipline: WEIGHTLIFTING", screen);
        Assert.Contains("Row4Name: PLAYER 1", screen);
        Assert.Contains("Row4Attempt3: X", screen);
        Assert.Contains("Best: 10kg", screen);
        // The three failed attempts count as one game played.
        Assert.Equal(1, Prefs.GetGamesPlayed(Discipline.Weightlifting));
    }

    [Fact]
    public void BothBarsDroppedTogetherInTheHoldAreOneFailedAttempt()
    {
        // Runs once alone and once with two players, each time with a new Play.
        foreach (bool twoPlayers in new[] { false, true })
        {
            Play play = new Play();
            play.Enter(Discipline.Weightlifting, twoPlayers);
            play.Run("wait 3.1");
            if (twoPlayers)
            {
                Attempt(play);
                Next(play);
            }
            play.Run("down Increase\nwait 1.3\nup Increase");
            // Taps with no gap and makes no hold taps, so both bars drop together in the hold.
            string screen = Attempt(play, holdTaps: 0, gap: 0f);
            Assert.Contains("Light1: [light ok]", screen);
            string row = twoPlayers ? "Row2" : "Row4";
            Assert.Contains(row + "Attempt1: X", screen);
            // One drop fails one attempt: the next column is still '-', and the next attempt is
            // number 2.
            Assert.Contains(row + "Attempt2: -", screen);
            Assert.Contains("PLAYER 1   ATTEMPT 2", Next(play));
            if (twoPlayers)
            {
                Attempt(play, 0);
                Assert.Contains("PLAYER 2   ATTEMPT 2", Next(play));
            }
        }
    }

    [Fact]
    public void TheBestOfThreeLiftsBeatsTheRivalsAndBecomesTheBest()
    {
        Play play = new Play();
        play.Enter(Discipline.Weightlifting);
        play.Run("wait 3.1");
        Attempt(play);
        Next(play);
        // The second attempt is raised, and the third is not lifted.
        play.Run("down Increase\nwait 1.5\nup Increase");
        float weight = Ui.GetCurrentWeight();
        Attempt(play);
        Next(play);
        Attempt(play, lift: false);
        string screen = play.Results();
        Assert.Contains("Row1Name: PLAYER 1", screen);
        Assert.Contains("Row1Attempt1: " + weight, screen);
        Assert.Contains("Row1Attempt2: 50", screen);
        Assert.Contains("Best: " + weight + "kg", screen);
        Assert.Equal(weight, Prefs.GetBest(Discipline.Weightlifting));
        Assert.Equal(1, Prefs.GetMasteryLevel(Discipline.Weightlifting));
    }

    [Fact]
    public void TwoPlayersAlternateEachWithTheirOwnWeight()
    {
        Play play = new Play();
        play.Enter(Discipline.Weightlifting, true);
        play.Run("wait 3.1");
        string screen = Attempt(play);
        Assert.Contains("Row1Name: PLAYER 1", screen);
        Assert.Contains("Row1Attempt1: 50", screen);
        screen = Next(play);
        Assert.Contains("ScoreBoardAttempt: PLAYER 2   ATTEMPT 1", screen);
        // Player 2 starts from its own 50, not from player 1's next 51.
        Assert.Contains("CurrentPlayer: P2", screen);
        Assert.Contains("ScoreBoardWeight: 50.00", screen);
        Assert.True(Ui.GetIsCurrentPlayer2());
        screen = Attempt(play, 0);
        Assert.Contains("Row2Name: PLAYER 2", screen);
        Assert.Contains("Row2Attempt1: X", screen);
        // Only two rows are shown in a two-player game.
        Assert.DoesNotContain("Row3Name", screen);
        screen = Next(play);
        Assert.Contains("ScoreBoardAttempt: PLAYER 1   ATTEMPT 2", screen);
        Assert.Contains("ScoreBoardWeight: 51.00", screen);
    }

    [Fact]
    public void FromTheSecondMasteryEveryThirdLiftAtOrAboveTheBestFarts()
    {
        Play play = new Play();
        Prefs.SetMasteryLevel(Discipline.Weightlifting, 2);
        Prefs.SetBest(Discipline.Weightlifting, 51f);
        // FartAttempt is written with PlayerPrefs directly, bypassing Prefs.
        PlayerPrefs.SetInt("FartAttempt", 1);
        play.Enter(Discipline.Weightlifting);
        Animator fart = CompetitionControllerWeightlifting.Instance.weightliftingPlayerController.fart.GetComponent<Animator>();
        play.Run("wait 3.1");
        Attempt(play);
        // The first lift, at 50, is under the best of 51 and leaves both the counter and the
        // animator alone.
        Assert.Equal(1, PlayerPrefs.GetInt("FartAttempt"));
        Assert.False(fart.GetCurrentAnimatorStateInfo(0).IsName("FartShow"));
        Next(play);
        Attempt(play);
        // The second lift, at 51, equals the best: the counter reads 3 and the fart animation
        // plays.
        Assert.Equal(3, PlayerPrefs.GetInt("FartAttempt"));
        Assert.True(fart.GetCurrentAnimatorStateInfo(0).IsName("FartShow"));
    }

    [Fact]
    public void RivalsLiftUpToTheirTierBestEachLiftHeavierThanTheLast()
    {
        Play play = new Play();
        GameState.Is2PlayerGame = false;
        for (int tier = 0; tier <= 6; tier++)
        {
            Prefs.SetMasteryLevel(Discipline.Weightlifting, tier);
            // The tier's best is the first result of its first bot, and the first competitor entry
            // must reach it by its third lift.
            float best = ResultHolder.Instance.BehavioursHolder.WeightliftingTiers[tier].BotsResults[0].BotResults[0];
            for (int seed = 1; seed <= 12; seed++)
            {
                Random.InitState(seed);
                // Generation runs on a worker thread and must finish within 2 s, so a run that
                // never ends fails instead of hanging.
                Assert.True(Task.Run(() => ResultHolder.Instance.ResetTechnicalCompetition(Discipline.Weightlifting)).Wait(2000));
                List<float> lifts = ResultHolder.Instance.CompetitionProcessData[0].Results;
                int top = lifts.IndexOf(best);
                Assert.InRange(top, 0, 2);
                float last = 0f;
                for (int i = 0; i < top; i++)
                {
                    // Each lift before the best is either -1 for a miss, or strictly heavier than
                    // every earlier lift and no heavier than the best.
                    Assert.True(lifts[i] == -1f || (lifts[i] > last && lifts[i] <= best));
                    last = Mathf.Max(last, lifts[i]);
                }
            }
        }
    }
}
