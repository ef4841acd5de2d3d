/*
 * Drives the long jump through the Play harness and checks the angle display, slow motion, camera,
 * distance, best marks, fouls, the fail easter egg and two-player turns. Hold runs the run-up and
 * holds Jump, Land releases and waits for the result screen, and Attempt chains them. Mark
 * converts a best result back into the track position where its marker should stand: the inverse
 * of the distance rule checked below, so Mark(6) = 7 + 6 · 0.170664 = 8.024, and -999 while no
 * best above 1 exists. The marker checks depend on that pairing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LongJumpTests
{
    private static string Hold(Play play, int pairs, float hold) => play.Hold(pairs, hold, "Jump");

    /// <summary>
    /// The TapToContinue lookup sits inside a lambda, so it is found anew each time Play.Land calls
    /// it.
    /// </summary>
    private static string Land(Play play) => play.Land("up Jump", () => Object.FindObjectOfType<UILongJump>().TapToContinue);

    private static string Attempt(Play play, int pairs, float hold) => Hold(play, pairs, hold) + Land(play);

    /// <summary>
    /// Searched on each call, so it finds the jumper present at that moment.
    /// </summary>
    private static PlayerControllerLongJump Jumper() => Object.FindObjectOfType<PlayerControllerLongJump>();

    private static BackgroundController Track() => Object.FindObjectOfType<BackgroundController>();

    /// <summary>Where a best mark stands: that many metres past the line, or out of sight for none.</summary>
    private static float Mark(float best) => best > 1f ? 7f + best * 0.170664f : -999f;

    [Fact]
    public void ThreeJumpsAtDifferentAnglesFillTheTableThenTheResultsShowTheBestAndThePlace()
    {
        Play play = new Play();
        play.Enter(Discipline.LongJump);
        List<float> distances = new List<float>();
        // Each pair is (run-up pairs, hold seconds); the angle is about 60·hold, so 45, 24 and 60
        // degrees.
        foreach ((int pairs, float hold) in new[] { (18, 0.75f), (19, 0.4f), (17, 1f) })
        {
            string screen = Hold(play, pairs, hold);
            int degrees = int.Parse(Regex.Match(screen, @"Degrees: (\d+)").Groups[1].Value);
            // Allows three degrees either side: for 0.75 s that is [42, 48].
            Assert.InRange(degrees, 60 * hold - 3, 60 * hold + 3);
            // The arrow image is bucketed in 15-degree steps by integer division, so 44 becomes
            // 30.
            Assert.Contains("AngleArrow: [angle " + degrees / 15 * 15 + "-", screen);
            screen = Land(play);
            float distance = Jumper().result;
            distances.Add(distance);
            Assert.InRange(distance, 3f, 8f);
            if (distances.Count < 3)
            {
                // The third attempt's screen is not checked; the loop ends and the results are
                // read below.
                Assert.Contains("DistanceP1: " + distance + "m", screen);
                Assert.Matches("Row\\dAttempt" + distances.Count + ": " + Regex.Escape(distance.ToString()), screen);
                Assert.Contains("Attempt: ATTEMPT " + distances.Count, screen);
                play.Next();
            }
        }
        Assert.Equal(3, distances.Distinct().Count());
        // The 45-degree jump must be the longest of the three.
        Assert.Equal(distances[0], distances.Max());
        string results = play.Run("wait 2\nshow");
        Assert.Contains("Best: " + distances[0].ToString("N2") + "m", results);
        Assert.Equal(distances[0], Prefs.GetBest(Discipline.LongJump));
        Assert.Contains("Row1Name: PLAYER 1", results);
        Assert.Contains("Row1Attempt1: " + distances[0], results);
        // A first full competition raises mastery from 0 to 1.
        Assert.Equal(1, Prefs.GetMasteryLevel(Discipline.LongJump));
    }

    [Fact]
    public void AGoodTakeOffPlaysInSlowMotionAndPastEightyDegreesTheJumpGoesByItself()
    {
        Play play = new Play();
        play.Enter(Discipline.LongJump);
        Hold(play, 18, 0.75f);
        Play.ShowsSpeed(Object.FindObjectOfType<UILongJump>().speedometerFillP1, Jumper());
        // Released after a good run-up and 0.3 s into the flight, the game runs at between 0.29
        // and 0.5 of normal speed.
        play.Run("up Jump\nwait 0.3");
        Assert.InRange(Time.timeScale, 0.29f, 0.5f);
        Land(play);
        // Landing restores normal speed.
        Assert.Equal(1f, Time.timeScale);
        play.Next();
        // A 1.4 s hold passes 80 degrees (about 84), so the jumper leaves without a release;
        // "Degrees: 8" matches any reading from 80 to 89.
        string screen = Hold(play, 15, 1.4f);
        Assert.True(Jumper().HasJumped);
        Assert.Contains("Degrees: 8", screen);
        // Time scale stays at 1 to three decimals, so this jump has no slow motion.
        Assert.Equal(1f, Time.timeScale, 3);
        Land(play);
        Assert.InRange(Jumper().result, 0.5f, 4f);
    }

    [Fact]
    public void TheCameraFollowsTheJumperWithNoSecondTargetSet()
    {
        Play play = new Play();
        play.Enter(Discipline.LongJump);
        LongJumpCameraTargetBehaviour target = Object.FindObjectOfType<LongJumpCameraTargetBehaviour>();
        // The private target2 field is cleared, and Awake is called again so the behaviour sets
        // itself up with no second target.
        Kit.Set(target, "target2", null);
        target.Awake();
        Hold(play, 10, 0f);
        // Ten run-up pairs in, the camera target sits 0.5 to 1 units ahead of the jumper.
        Assert.InRange(target.transform.position.x - Jumper().transform.position.x, 0.5f, 1f);
    }

    [Fact]
    public void TheDistanceCountsInMetresFromTheLineToTheLandingAndTheBestIsMarkedThere()
    {
        Play play = new Play();
        play.Enter(Discipline.LongJump);
        Attempt(play, 18, 0.75f);
        PlayerControllerLongJump jumper = Jumper();
        float landing = jumper.transform.position.x;
        // The jumper must have come down below y = -0.281 before the position is read.
        Assert.True(jumper.transform.position.y < -0.281f);
        // Result = round((x − 7) / 1.70664 · 1000) / 100; a landing at x = 8.024 gives 1.024 /
        // 1.70664 = 0.6, then 600, then 6.00.
        Assert.Equal(Mathf.Round((landing - 7f) / 1.70664f * 1000f) / 100f, jumper.result);
        play.Next();
        // Straight after Next the mark is still parked at -999; it moves once a second has passed.
        Assert.Equal(-999f, Track().bestMarkP1.localPosition.x);
        play.Run("wait 1");
        Assert.Equal(Mark(jumper.result), Track().bestMarkP1.localPosition.x, 3);
        // The marker's world position must equal the landing x to two decimals, which confirms
        // that Mark inverts the distance rule.
        Assert.Equal(landing, Track().bestMarkP1.position.x, 2);
        // In a one-player game the P2 mark stays out of sight.
        Assert.Equal(-999f, Track().bestMarkP2.localPosition.x);
        // The same run-up and angle taken off a step earlier lands that much shorter.
        play.Run("wait 0.2");
        play.Tap(17);
        play.Run("down Jump\nwait 0.75");
        Land(play);
        // One pair fewer in the run-up, with the same 0.75 s hold, must lose at least 1.5 m
        // against the first jump.
        Assert.InRange(Jumper().result, 1f, jumper.result - 1.5f);
    }

    [Fact]
    public void RunningOrHoldingTheJumpPastTheLineIsSteppedOverAndAnX()
    {
        Play play = new Play();
        play.Enter(Discipline.LongJump);
        // 22 pairs with no hold runs over the line; 19 pairs with a 0.75 s hold oversteps at
        // take-off.
        var fouls = new[] { (22, 0f, LongJumpEndType.RunFail), (19, 0.75f, LongJumpEndType.JumpFail) };
        for (int i = 0; i < fouls.Length; i++)
        {
            string screen = Attempt(play, fouls[i].Item1, fouls[i].Item2);
            Assert.Equal(fouls[i].Item3, Jumper().EndAttemptType);
            // Neither foul counts as a jump.
            Assert.False(Jumper().HasJumped);
            Assert.Contains("Judge: STEPPED OVER!", screen);
            Assert.Contains("Row4Name: PLAYER 1", screen);
            Assert.Contains("Row4Attempt" + (i + 1) + ": X", screen);
            play.Next();
        }
    }

    [Fact]
    public void TheFailEasterEggReplacesTheFallOnEveryThirdFoulAtTakeOff()
    {
        Play play = new Play();
        // Starting the counter at 1 means the second take-off foul makes the third and plays the
        // egg.
        Prefs.SetInt("LongJumpFailOccurenceNumber", 1);
        play.Enter(Discipline.LongJump);
        // A run-up foul does not count; the take-off fouls do, and the third plays the egg.
        foreach ((int pairs, float hold, string clip, int count) in new[] { (22, 0f, "Fail", 1), (19, 0.75f, "Fail", 2), (19, 0.75f, "FailEasterEgg", 0) })
        {
            Attempt(play, pairs, hold);
            // The animator's current state in layer 0 must be the named clip.
            Assert.True(Jumper().animator.GetCurrentAnimatorStateInfo(0).IsName(clip));
            Assert.Equal(count, Prefs.GetInt("LongJumpFailOccurenceNumber"));
            // After the egg the counter is 0 and the test stops without Next.
            if (count > 0)
            {
                play.Next();
            }
        }
    }

    [Fact]
    public void TwoPlayersJumpInTurnsWithEachBestMarkedAndARoundEndsAfterPlayerTwo()
    {
        Play play = new Play();
        play.Enter(Discipline.LongJump, true);
        float[] best = new float[2];
        for (int round = 1; round <= 3; round++)
        {
            foreach (bool second in new[] { false, true })
            {
                // Player 1 jumps first in each round, and the jumper is switched to player 2 for
                // the second jump.
                Assert.Equal(!second, ResultHolder.Instance.P1Turn);
                Assert.Equal(second, Jumper().isPlayer2);
                Hold(play, 18, second ? 0.6f : 0.75f);
                // Before each landing, both marks must show each player's best so far; Mark(0)
                // keeps a player who has no jump yet at -999.
                Assert.Equal(Mark(best[0]), Track().bestMarkP1.localPosition.x, 3);
                Assert.Equal(Mark(best[1]), Track().bestMarkP2.localPosition.x, 3);
                string screen = Land(play);
                // Keeps each player's running best so the next jump's marks can be predicted.
                best[second ? 1 : 0] = Mathf.Max(best[second ? 1 : 0], Jumper().result);
                Assert.Contains("Distance" + (second ? "P2" : "P1") + ": " + Jumper().result + "m", screen);
                // The attempt counter advances only after player two has jumped.
                Assert.Equal(second ? round + 1 : round, ResultHolder.Instance.CurrentAttempt);
                if (round < 3 || !second)
                {
                    play.Next();
                }
            }
        }
        string results = play.Run("wait 2\nshow");
        Assert.Contains("Row1Name: PLAYER 1", results);
        Assert.Contains("Row2Name: PLAYER 2", results);
        Assert.Contains("FRIENDLY GAME", play.Collect());
    }
}
