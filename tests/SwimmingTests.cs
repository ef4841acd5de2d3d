/*
 * Tests the 50 m swim, where each stroke is a finger dragged across a strip of numbered elements.
 * Stroke is a format string filled with an empty suffix for one player or a P1/P2 suffix, and
 * Scrawl visits the elements out of order. Swim waits past the start, makes one in-order stroke,
 * repeats the given stroke with 0.2 s pauses and returns the results screen. Other tests read the
 * swimmer's controller fields directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SwimmingTests
{
    /// <summary>A finger across the strip: down on the first element, in over the next ones, lifted.</summary>
    private const string Stroke = "down Stroke1{0}; enter Stroke2{0}; enter Stroke3{0}; enter Stroke4{0}; enter Stroke5{0}; up Strip{0}; exit Strip{0}";
    private const string Scrawl = "down Stroke1; enter Stroke3; enter Stroke5; enter Stroke4; enter Stroke6; up Strip; exit Strip";

    private static string Swim(Play play, string stroke, int strokes = 80)
    {
        // The leading stroke always uses the unsuffixed strip, whatever stroke is repeated after
        // it.
        play.Run("wait 6.1\nrepeat 1 " + string.Format(Stroke, "") + "\nrepeat " + strokes + " " + stroke + "; wait 0.2");
        return play.Results();
    }

    private static PlayerControllerSwimming50 Swimmer()
    {
        // Single throws unless exactly one swimmer is not player 2.
        return Play.All<PlayerControllerSwimming50>().Single(p => !p.isPlayer2);
    }

    [Fact]
    public void StrokesInOrderFinishTheFiftyMetresFirstAndOutOfOrderOnesLeaveTheSwimmerSlower()
    {
        Play play = new Play();
        play.Enter(Discipline.Swimming);
        PlayerControllerSwimming50 swimmer = Swimmer();
        CountryScriptable country = ResourcesHolder.Instance.GetCountryScriptable((Country)Prefs.GetInt("Country"));
        Assert.Same(country.ShortsMaterial, swimmer.shirtRenderer.material);
        Assert.Same(country.ShirtMaterial, swimmer.shortsRenderer.material);
        string screen = Swim(play, string.Format(Stroke, ""));
        Assert.Contains("PlaceP1: 1st", screen);
        // Accepts 20.000 to 29.999 seconds; the 200 scrawled strokes later must land between 40
        // and 59.999.
        Assert.Matches(@"ScoreP1: 2\d\.\d{3}s", screen);
        float best = Prefs.GetBest(Discipline.Swimming);
        Assert.Contains("Best: " + best.ToString("N3") + "s", screen);
        Assert.Equal(1, Prefs.GetMasteryLevel(Discipline.Swimming));

        play.Collect();
        play.Run("click UIGameOver.ButtonRetry\nwait 0.1");
        screen = Swim(play, Scrawl, 200);
        Assert.Matches(@"ScoreP1: [45]\d\.\d{3}s", screen);
        Assert.DoesNotContain("PlaceP1: 1st", screen);
        Assert.Equal(best, Prefs.GetBest(Discipline.Swimming));
    }

    [Fact]
    public void TheStripBoostsThreeTwoOneInOrderThenResetsAndBlocksUntilTheFingerLiftsOrLeaves()
    {
        Play play = new Play();
        play.Enter(Discipline.Swimming);
        // One stroke at 6 s moves the swimmer into its run state before the measured steps.
        play.Run("wait 6\ndown Stroke1\nenter Stroke2\nup Strip\nexit Strip");
        PlayerControllerSwimming50 swimmer = Swimmer();
        Assert.Same(swimmer.runState, swimmer.CurrentState);
        // Each command is a frame, in which the drag takes a 60th of the speed factor away.
        string[] steps =
        {
            "down Stroke1", "0", "enter Stroke3", "0", "enter Stroke2", "3", "enter Stroke3", "2", "enter Stroke4", "1",
            "enter Stroke5", "0", "enter Stroke6", "0", "down Stroke1", "0", "enter Stroke2", "0",
            "up Strip", "0", "enter Stroke6", "3", "exit Strip", "0", "enter Stroke4", "0", "down Stroke1", "0", "enter Stroke2", "3",
            "enter Stroke2", "0",
        };
        // Expected gains are in units of accelerationFactor: after a down on Stroke1, entering
        // Stroke2, Stroke3 and Stroke4 in turn pays 3, 2 and 1, while a skipped element, or
        // Stroke2 after a second down with no lift, pays 0.
        for (int i = 0; i < steps.Length; i += 2)
        {
            float before = swimmer.speedFactor;
            play.Run(steps[i]);
            // Undoes the frame's drag before comparing: from 0.6 with no boost the speed drops to
            // 0.59, and 0.59 × 60 / 59 - 0.6 = 0.
            float gain = swimmer.speedFactor * 60f / 59f - before;
            Assert.True(Mathf.Abs(gain - int.Parse(steps[i + 1]) * swimmer.accelerationFactor) < 0.01f, "step " + (i / 2) + ": " + steps[i] + " gained " + gain);
        }
    }

    [Fact]
    public void TwoSwimmersRaceAtOnceAfterAFalseStartRestartsTheRace()
    {
        Play play = new Play();
        play.Enter(Discipline.Swimming, true);
        // Player 2 strokes at 5 s, before the start, and the fail is counted for player 2.
        string screen = play.Run("wait 5\ndown Stroke1P2\nenter Stroke2P2\nwait 0.5\nshow");
        Assert.Contains("Judge: FALSE START!", screen);
        Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer2Fails);
        play.Run("wait 3");
        // Each repetition strokes both players' strips, P1 first.
        screen = Swim(play, string.Format(Stroke, "P1") + "; " + string.Format(Stroke, "P2"));
        Assert.Matches(@"ScoreP1: [23]\d\.\d{3}s", screen);
        Assert.Matches(@"ScoreP2: [23]\d\.\d{3}s", screen);
        Assert.Contains("FRIENDLY GAME", screen);
    }

    [Fact]
    public void EachSwimmersGaugeShowsThatSwimmersSpeed()
    {
        Play play = new Play();
        play.Enter(Discipline.Swimming, true);
        play.Run("wait 6.1\nrepeat 4 " + string.Format(Stroke, "P1") + "; wait 0.2");
        UISwimming ui = (UISwimming)CompetitionControllerTrack.Instance.ui;
        Play.ShowsSpeed(ui.speedometerFillP1, Swimmer());
        // Player 2 stayed idle, and its gauge keeps a fill of 1.
        Assert.Equal(1f, ui.speedometerFillP2.fillAmount);
    }

    [Fact]
    public void AThirdFalseStartEndsTheRaceAsFalse()
    {
        Play play = new Play();
        play.Enter(Discipline.Swimming);
        // Three rounds of waiting for the start, one stroke before it, and 3.5 s for the restart.
        play.Run("repeat 3 wait 5; down Stroke1; enter Stroke2; up Strip; exit Strip; wait 3.5");
        string screen = play.Results();
        Assert.Contains("ScoreP1: FALSE", screen);
        Assert.Contains("PlaceP1: 4th", screen);
    }

    [Fact]
    public void TheSharkSwimsByEverySixthSwimFromTheSecondMastery()
    {
        Play play = new Play();
        Prefs.SetMasteryLevel(Discipline.Swimming, 1);
        Prefs.SetInt("SharkOccurenceNumber", 5);
        play.Enter(Discipline.Swimming);
        // With mastery 1 and the counter at 5, no shark appears and the counter is not advanced.
        Assert.DoesNotContain("Shark(Clone)", play.Run("wait 1.5\nshow"));
        Assert.Equal(5, Prefs.GetInt("SharkOccurenceNumber"));
        Prefs.SetMasteryLevel(Discipline.Swimming, 2);
        play.Run("click UICompetition.ButtonPause\nclick UIPause.ButtonRetry\nwait 0.1");
        // At mastery 2 the retried swim shows the shark and resets the counter to 0; the shark is
        // gone 2.5 s later, and the next retry only raises the counter to 1.
        Assert.Contains("Shark(Clone): [shark]", play.Run("wait 1.5\nshow"));
        Assert.Equal(0, Prefs.GetInt("SharkOccurenceNumber"));
        Assert.DoesNotContain("Shark(Clone)", play.Run("wait 2.5\nshow"));
        play.Run("click UICompetition.ButtonPause\nclick UIPause.ButtonRetry\nwait 0.1");
        Assert.DoesNotContain("Shark(Clone)", play.Run("wait 1.5\nshow"));
        Assert.Equal(1, Prefs.GetInt("SharkOccurenceNumber"));
    }
}
