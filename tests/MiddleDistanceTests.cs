/*
 * Drives the 800 m race through the Play harness and checks the result screen, the MDR_ENVIRONMENT
 * cycle of three stadium settings, false starts, a rival's finish position, the jaguar counter and
 * how taps change speed. Each test builds its own Play and enters the event; lookups go to the
 * loaded scene's controllers. The environment pref carries over from one race to the next, so
 * asserts on Environment numbers depend on the order of reloads within a test.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MiddleDistanceTests
{
    [Fact]
    public void ARaceFromTheMenuEndsOnTheResultsAndTheNextRaceShowsTheNextEnvironment()
    {
        Play play = new Play();
        play.Enter(Discipline.MiddleDistanceRunning);
        Assert.Contains("Environment2: [stadium sunset]", play.Show());
        // The finished player must be placed first, with a time of the form 1xx.xxxs.
        string screen = play.Finish(590);
        Assert.Contains("PlaceP1: 1st", screen);
        string time = Regex.Match(screen, @"ScoreP1: (1\d\d\.\d{3}s)").Groups[1].Value;
        // An empty group means the time regex did not match.
        Assert.NotEqual("", time);
        Assert.Contains("Best: " + time, screen);
        Assert.Equal(1, Prefs.GetMasteryLevel(Discipline.MiddleDistanceRunning));
        play.Collect();
        // Retry reloads the race scene with the next environment.
        screen = play.Run("click UIGameOver.ButtonRetry\nwait 0.5\nshow");
        Assert.Contains("scenes: MiddleDistanceRunning, Overlay", screen);
        Assert.Contains("Environment3: [stadium night]", screen);
        Assert.DoesNotContain("Environment2", screen);
        // The minimap shows rival 3 at the start again.
        Assert.Contains("MiniMapRival3: <0.00>", screen);
    }

    [Fact]
    public void TwoPlayersRaceWithoutRivalsAndBothGetATimeAndAPlace()
    {
        Play play = new Play();
        play.Enter(Discipline.MiddleDistanceRunning, true);
        play.Run("wait 6.1");
        // The same tapping is sent for both players.
        play.Tap(650, twoPlayers: true);
        string screen = play.Run("wait 6\nshow");
        Assert.Matches(@"ScoreP1: 1\d\d\.\d{3}s", screen);
        Assert.Matches(@"ScoreP2: 1\d\d\.\d{3}s", screen);
        Assert.Contains("PlaceP1: 1st", screen);
        Assert.Contains("PlaceP2: 2nd", screen);
        // Two players race with P2's marker and no rivals on the minimap.
        Assert.Contains("MarkerP2: [P2]", screen);
        Assert.DoesNotContain("MiniMapRival", screen);
    }

    [Fact]
    public void FalseStartsReloadTheRaceInTheNextEnvironmentAndTheThirdEndsItAsFalse()
    {
        Play play = new Play();
        play.Enter(Discipline.MiddleDistanceRunning);
        // A tap at 5 s, before the start, is a false start, and the race reloads in the next
        // environment.
        string screen = play.Run("wait 5\ndown TapLeft\nwait 0.5\nshow");
        Assert.Contains("Judge: FALSE START!", screen);
        Assert.Contains("Environment2: [stadium sunset]", screen);
        screen = play.Run("wait 2.8\nshow");
        Assert.Contains("Environment3: [stadium night]", screen);
        Assert.DoesNotContain("Judge:", screen);
        screen = play.Run("wait 5\ndown TapLeft\nwait 3.5\nshow");
        // A second false start moves from night back to day, and the saved environment becomes 0,
        // so three settings cycle.
        Assert.Contains("Environment1: [stadium day]", screen);
        Assert.Equal(0, Prefs.GetInt("MDR_ENVIRONMENT"));
        screen = play.Run("wait 5\ndown TapLeft\nwait 6\nshow");
        Assert.Contains("ScoreP1: FALSE", screen);
        // The third false start ends the race as FALSE in 4th place, and the player fail counter
        // stays at 0.
        Assert.Contains("PlaceP1: 4th", screen);
        Assert.Equal(0, ExperienceController.Instance.NumberOfPlayer1Fails);
    }

    [Fact]
    public void ARivalFinishesAtTheLinePastItsOwnStartAndTheCameraNeedsNoSecondRunner()
    {
        Play play = new Play();
        play.Enter(Discipline.MiddleDistanceRunning);
        GhostControllerMiddleDistanceRunning rival = Play.All<GhostControllerMiddleDistanceRunning>()[0];
        // The rival starts 2 units from its usual spot, so it must stop 2 to 2.1 units past the
        // line.
        rival.startXPosition = 2f;
        MiddleDistanceRunningCameraTargetBehaviour target = Object.FindObjectOfType<MiddleDistanceRunningCameraTargetBehaviour>();
        // The second camera target is cleared and Awake rerun, so the camera works with one
        // runner.
        Kit.Set(target, "target2", null);
        target.Awake();
        play.WaitUntil(() => rival.CurrentState == rival.finishState, 200);
        Assert.InRange(rival.transform.position.x - CompetitionControllerTrack.Instance.meta.position.x, 2f, 2.1f);
    }

    [Fact]
    public void TheJaguarRunsAcrossTheSeventh800m()
    {
        Play play = new Play();
        // A counter of 6 makes this the seventh race, where the jaguar runs across.
        Prefs.SetInt("JaguarOccurenceNumber", 6);
        play.Enter(Discipline.MiddleDistanceRunning);
        Assert.Contains("Jaguar(Clone): [jaguar]", play.ShowWhen("Jaguar(Clone): [jaguar]", 13));
        // The counter resets to 0 after the jaguar appears.
        Assert.Equal(0, Prefs.GetInt("JaguarOccurenceNumber"));
    }

    [Fact]
    public void EveryTapCountsWhicheverSideItComesFrom()
    {
        Play play = new Play();
        play.Enter(Discipline.MiddleDistanceRunning);
        play.Run("wait 6.1\ndown TapRight");
        PlayerControllerMiddleDistanceRunning runner = Object.FindObjectOfType<PlayerControllerMiddleDistanceRunning>();
        Assert.Same(runner.runState, runner.CurrentState);
        float speed = runner.speedFactor;
        // Left and right taps, called directly with no frame in between, each add one
        // accelerationFactor: three calls add three times it, to four decimals.
        runner.OnButtonClicked(true);
        runner.OnButtonClicked(true);
        runner.OnButtonClicked(false);
        Assert.Equal(speed + 3 * runner.accelerationFactor, runner.speedFactor, 4);
    }
}
