/*
 * Tests the rowing event by driving its stroke strip with host touch commands. A stroke is a
 * finger pressed on the first cell, slid into the next ones and lifted off the end. Row plays a
 * fixed number of strokes and waits for the results, and Race reaches the track controller as its
 * rowing type. Lane and Flag turn a boat's height and a country number into the text the screen
 * prints, so an assertion can name the line a given boat should light. The tests cover the
 * countdown lamp and the release, flags at the start and the finish, two-player lanes, false
 * starts, and how each cell entered adds to a stroke's boost.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RowingTests
{
    /// <summary>Full strokes along the strip (the finger slides off its end), `gap` seconds apart.</summary>
    private static string Row(Play play, int strokes, float gap)
    {
        // Range(2, 4) yields 2 to 5, so this builds enter Stroke2 through enter Stroke5.
        string cells = string.Join("; ", Enumerable.Range(2, 4).Select(i => "enter Stroke" + i));
        // The whole race is one repeat line: press Stroke1, slide through Stroke5, leave and lift
        // there, then wait the gap.
        play.Run("repeat " + strokes + " down Stroke1; " + cells + "; exit Stroke5; up Stroke5; wait " + gap.ToString(System.Globalization.CultureInfo.InvariantCulture));
        return play.Results();
    }

    private static CompetitionControllerRowing Race()
    {
        // The cast throws if the live track controller is not the rowing one, so these helpers
        // only work inside the rowing scene.
        return (CompetitionControllerRowing)CompetitionControllerTrack.Instance;
    }

    private static string Lane(Component boat)
    {
        // The screen numbers lanes one above GetTrackPosition's value for the boat's height, as in
        // StartFlag3.
        return (Race().GetTrackPosition(boat.transform.position.y) + 1).ToString();
    }

    private static string Flag(int country)
    {
        // Brackets the flag sprite's name, the form in which show prints an image.
        return "[" + ResourcesHolder.Instance.GetFlagForCountry((Country)country).name + "]";
    }

    [Fact]
    public void ARaceFromTheMenuEndsOnTheResultsWithTimePlaceBestAndEachFinishersFlag()
    {
        Play play = new Play();
        play.Enter(Discipline.Rowing);
        play.Run("wait 6.1");
        string screen = Row(play, 100, 0.2f);
        PlayerControllerRowing p1 = Object.FindObjectOfType<PlayerControllerRowing>();
        // 100 strokes 0.2 s apart win in 20 to 29.999 s. At that moment only the player's finish
        // flag is up.
        Assert.Matches(@"ScoreP1: 2\d\.\d{3}s", screen);
        Assert.Contains("PlaceP1: 1st", screen);
        Assert.Contains("Best: " + Prefs.GetBest(Discipline.Rowing).ToString("N3") + "s", screen);
        Assert.True(Prefs.GetBest(Discipline.Rowing) < 30f);
        Assert.Equal(1, Prefs.GetMasteryLevel(Discipline.Rowing));
        Assert.Contains("FinishFlag" + Lane(p1) + ": [flag Great Britain]", screen);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "FinishFlag"));

        play.Collect();
        play.Run("click UIGameOver.ButtonRetry\nwait 6.1");
        // The slower retry, 80 strokes 0.6 s apart, places 4th in over 50 s. Every ghost's finish
        // flag is up, and the saved best stays the earlier time under 30 s.
        screen = Row(play, 80, 0.6f);
        Assert.Contains("PlaceP1: 4th", screen);
        Assert.Matches(@"ScoreP1: 5\d\.\d{3}s", screen);
        foreach (GhostControllerRowing ghost in Play.All<GhostControllerRowing>())
        {
            Assert.Contains("FinishFlag" + Lane(ghost) + ": " + Flag(ghost.CountryID), screen);
        }
        Assert.True(Prefs.GetBest(Discipline.Rowing) < 30f);
    }

    [Fact]
    public void TheLampShowsRedAtTheMarksAndGreenAtTheGunWhenTheHoldingGuysReleaseTheBoats()
    {
        Play play = new Play();
        play.Enter(Discipline.Rowing);
        CompetitionControllerRowing race = Race();
        // Timed from Enter's last frame: not red at 2.7 s, red by 3.0 s, still red and the boats
        // still held at 5.6 s; by 6.0 s the lamp is green and every holding guy releases.
        play.Run("wait 2.7");
        Assert.False(race.lampAnimator.GetCurrentAnimatorStateInfo(0).IsName("LightRed"));
        play.Run("wait 0.3");
        Assert.True(race.lampAnimator.GetCurrentAnimatorStateInfo(0).IsName("LightRed"));
        play.Run("wait 2.6");
        Assert.True(race.lampAnimator.GetCurrentAnimatorStateInfo(0).IsName("LightRed"));
        Assert.False(race.CanRun);
        Assert.DoesNotContain(race.holdingGuysAnimator, a => a.GetCurrentAnimatorStateInfo(0).IsName("HoldingGuyRelease"));
        play.Run("wait 0.4");
        Assert.True(race.CanRun);
        Assert.True(race.lampAnimator.GetCurrentAnimatorStateInfo(0).IsName("LightGreen"));
        Assert.All(race.holdingGuysAnimator, a => Assert.True(a.GetCurrentAnimatorStateInfo(0).IsName("HoldingGuyRelease")));
    }

    [Fact]
    public void WithoutAJudgeTheGunStillReleasesTheBoats()
    {
        Play play = new Play();
        play.Enter(Discipline.Rowing);
        // Clearing the judge's animator controller must not stop the start: CanRun still turns on
        // by 6.1 s.
        Race().JudgeAnimatorController = null;
        play.Run("wait 6.1");
        Assert.True(Race().CanRun);
    }

    [Fact]
    public void EachLaneFlagsItsBoatsCountryAndItsFinishFlagShowsWhenThatBoatArrives()
    {
        Play play = new Play();
        play.Enter(Discipline.Rowing);
        string screen = play.Run("wait 0.5\nshow");
        GhostControllerRowing[] ghosts = Play.All<GhostControllerRowing>();
        Assert.Contains("StartFlag" + Lane(Object.FindObjectOfType<PlayerControllerRowing>()) + ": [flag Great Britain]", screen);
        foreach (GhostControllerRowing ghost in ghosts)
        {
            Assert.Contains("StartFlag" + Lane(ghost) + ": " + Flag(ghost.CountryID), screen);
        }
        Assert.DoesNotContain("FinishFlag", screen);
        play.WaitUntil(() => ghosts.Any(g => g.CurrentState == g.finishState));
        // Single expects that only one ghost has finished by the first 0.1 s step in which any
        // has.
        GhostControllerRowing first = ghosts.Single(g => g.CurrentState == g.finishState);
        screen = play.Show();
        Assert.Contains("FinishFlag" + Lane(first) + ": " + Flag(first.CountryID), screen);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "FinishFlag"));
    }

    [Fact]
    public void TwoPlayersRowInTheirOwnFlaggedLanesToBothResults()
    {
        Play play = new Play();
        // Set before Enter, so player 2's boat picks up this country.
        Prefs.SetInt("Country_2", (int)Country.Poland);
        play.Enter(Discipline.Rowing, true);
        GameObject[] guys = Race().holdingGuysAnimator.Select(a => a.gameObject).ToArray();
        string screen = play.Run("wait 6.1\nshow");
        PlayerControllerRowing[] boats = Play.All<PlayerControllerRowing>();
        const string flag2 = "[flag Poland]";
        foreach (PlayerControllerRowing boat in boats)
        {
            Assert.Contains("StartFlag" + Lane(boat) + ": " + (boat.isPlayer2 ? flag2 : "[flag Great Britain]"), screen);
        }
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(screen, "StartFlag").Count);
        // Only two holding guys are active, one for each player's boat.
        Assert.Equal(2, guys.Count(g => g.activeSelf));
        // Here each player's strip is three cells, Stroke1 to Stroke3, swiped by both players in
        // the same frames.
        play.Run("repeat 90 down Stroke1P1; down Stroke1P2; enter Stroke2P1; enter Stroke2P2; enter Stroke3P1; enter Stroke3P2; exit Stroke3P1; exit Stroke3P2; up Stroke3P1; up Stroke3P2; wait 0.25");
        screen = play.Results();
        Assert.Matches(@"ScoreP1: \d+\.\d{3}s", screen);
        Assert.Matches(@"ScoreP2: \d+\.\d{3}s", screen);
        Assert.Contains("FlagP2: " + flag2, screen);
        foreach (PlayerControllerRowing boat in boats)
        {
            Assert.Contains("FinishFlag" + Lane(boat) + ": " + (boat.isPlayer2 ? flag2 : "[flag Great Britain]"), screen);
        }
    }

    [Fact]
    public void ASwipeInTheLastCountdownStageIsAFalseStartAndTheThirdEndsTheRaceAsFalse()
    {
        Play play = new Play();
        play.Enter(Discipline.Rowing);
        const string swipe = "down Stroke1\nenter Stroke2\nexit Stroke2\nup Stroke2";
        // A swipe at 3.5 s is not yet a false start; one 1.2 s later falls in the last countdown
        // stage and counts as player 1's first fail.
        string screen = play.Run("wait 3.5\n" + swipe + "\nshow");
        Assert.DoesNotContain("FALSE START", screen);
        screen = play.Run("wait 1.2\n" + swipe + "\nwait 0.5\nshow");
        Assert.Contains("Judge: FALSE START!", screen);
        Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
        // Two more swipes follow waits of 8.1 s each; the third false start ends the race, scored
        // FALSE and placed 4th.
        play.Run("wait 3.1\nwait 5\n" + swipe + "\nwait 3.1\nwait 5\n" + swipe);
        screen = play.Run("wait 5\nshow");
        Assert.Contains("ScoreP1: FALSE", screen);
        Assert.Contains("PlaceP1: 4th", screen);
    }

    [Fact]
    public void StrokesCountCellsInOrderWithFallingBoostsAndAFullStripWaitsForTheFingerToLift()
    {
        Play play = new Play();
        play.Enter(Discipline.Rowing);
        PlayerControllerRowing p1 = Object.FindObjectOfType<PlayerControllerRowing>();
        // This first swipe, after GO, puts the boat in its run state; the lift comes before the
        // exit here.
        play.Run("wait 6.1\ndown Stroke1\nenter Stroke2\nup Stroke2\nexit Stroke2");
        Assert.Same(p1.runState, p1.CurrentState);
        System.Func<string, int> boost = command =>
        {
            float before = p1.speedFactor;
            play.Run(command);
            // Dividing by one frame's drag factor undoes that frame's drag, so the result is the
            // rise in units of accelerationFactor; a 3 means speedFactor went up by 3 ×
            // accelerationFactor.
            return Mathf.RoundToInt((p1.speedFactor / (1f - p1.dragFactor * Time.deltaTime) - before) / p1.accelerationFactor);
        };
        play.Run("down Stroke1");
        // Skipping a cell adds nothing; in order, Stroke2 to Stroke5 add 3, 2, 1 and 0.
        Assert.Equal(0, boost("enter Stroke3"));
        Assert.Equal(new[] { 3, 2, 1, 0 }, new[] { 2, 3, 4, 5 }.Select(i => boost("enter Stroke" + i)));
        // Once the strip is full, cells add nothing until the finger lifts; after a new press
        // Stroke2 adds 3 again, and re-entering it or skipping to Stroke4 adds 0.
        Assert.Equal(0, boost("enter Stroke2"));
        play.Run("up Stroke5\nexit Stroke5\ndown Stroke1");
        Assert.Equal(3, boost("enter Stroke2"));
        Assert.Equal(0, boost("enter Stroke2"));
        Assert.Equal(0, boost("enter Stroke4"));
    }
}
