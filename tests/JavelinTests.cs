/*
 * Drives the javelin event through the Play harness with scripted input, then checks the screen
 * text, the scene's controllers, ResultHolder and saved Prefs. Hold runs the run-up and holds
 * Throw, Land releases and plays on until the result screen, and Attempt chains the two; each
 * returns the text printed along the way. The tests cover a full single-player competition, the
 * three kinds of foul, the parrot counter, two players taking turns, the flight distance against a
 * projectile formula, and the way ResultHolder ranks the player among rivals. Every test builds
 * its own Play and enters the event before any controller lookup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class JavelinTests
{
    /// <summary>
    /// The pairs count and hold time go straight to Play.Hold with the "Throw" input name, so every
    /// javelin attempt uses the same input path.
    /// </summary>
    private static string Hold(Play play, int pairs, float hold) => play.Hold(pairs, hold, "Throw");

    /// <summary>
    /// The UI is looked up inside a lambda, so the search runs each time Play.Land calls it, not
    /// once when Land starts.
    /// </summary>
    private static string Land(Play play, string release = "up Throw") => play.Land(release, () => Object.FindObjectOfType<UIJavelinThrow>().TapToContinue);

    /// <summary>
    /// The two screens are joined, so asserts on the result can see text printed during the run-up
    /// as well as after landing.
    /// </summary>
    private static string Attempt(Play play, int pairs, float hold) => Hold(play, pairs, hold) + Land(play);

    /// <summary>
    /// Searches the scene on every call, so it returns whichever controller exists at that moment.
    /// </summary>
    private static JavelinController Javelin() => Object.FindObjectOfType<JavelinController>();

    [Fact]
    public void ThreeThrowsAtDifferentAnglesFillTheTableThenTheResultsShowTheBestAndThePlace()
    {
        Play play = new Play();
        play.Enter(Discipline.Javelin);
        List<float> distances = new List<float>();
        // Holds of 1.3 and 0.7 seconds give angles of about 39 and 21 degrees; the 3-second hold
        // uses fewer run-up pairs and passes 80 degrees.
        foreach (float hold in new[] { 1.3f, 0.7f, 3f })
        {
            // Held longer, the angle rises past 80 degrees and the javelin goes by itself.
            string screen = Hold(play, hold < 2 ? 20 : 12, hold);
            // Only the 3-second hold should already have thrown before any release.
            Assert.Equal(hold > 2, Javelin().HasJavelinBeenThrown);
            if (hold < 2)
            {
                int degrees = int.Parse(Regex.Match(screen, @"Degrees: (\d+)").Groups[1].Value);
                // The shown angle sits in [30·hold − 4, 30·hold]: for 1.3 s that is [35, 39], for
                // 0.7 s it is [17, 21].
                Assert.InRange(degrees, 30 * hold - 4, 30 * hold);
                // Integer division buckets the arrow in 15-degree steps: 37 / 15 * 15 = 30, so the
                // screen must contain "[angle 30-".
                Assert.Contains("AngleArrow: [angle " + degrees / 15 * 15 + "-", screen);
                Play.ShowsSpeed(Object.FindObjectOfType<UIJavelinThrow>().speedometerFillP1, Javelin().player);
            }
            screen = Land(play);
            float distance = Javelin().player.result;
            distances.Add(distance);
            Assert.Contains("DistanceP1: " + distance + "m", screen);
            // After the third attempt the loop ends without Next, and the results are checked
            // further down.
            if (distances.Count < 3)
            {
                // The row digit is left open because the player's row in the table is not fixed
                // here; only the attempt column and the value are pinned.
                Assert.Matches("Row\\dAttempt" + distances.Count + ": " + Regex.Escape(distance.ToString()), screen);
                Assert.Contains("TapToContinue: [tap to continue]", screen);
                Assert.Contains("Attempt: ATTEMPT " + distances.Count, screen);
                play.Next();
            }
        }
        // The three holds must give three different distances.
        Assert.Equal(3, distances.Distinct().Count());
        string results = play.Run("wait 2\nshow");
        float best = distances.Max();
        // The results print the best with N2, two decimals, unlike the plain float text on the
        // attempt screen.
        Assert.Contains("Best: " + best.ToString("N2") + "m", results);
        Assert.Equal(best, Prefs.GetBest(Discipline.Javelin));
        Assert.Contains("Row1Name: PLAYER 1", results);
        Assert.Contains("Row1Attempt1: " + best, results);
        // One complete competition with valid throws raises the mastery level from 0 to 1.
        Assert.Equal(1, Prefs.GetMasteryLevel(Discipline.Javelin));
        // Collect returns the bonus screen, which must list both first place and the new best with
        // their XP.
        results = play.Collect();
        Assert.Contains("BonusText: FIRST PLACE! | +10 XP", results);
        Assert.Contains("BonusText: NEW BEST! | +5 XP", results);
    }

    [Fact]
    public void SteppingOverWhileRunningPreparingOrAfterTheThrowIsAFoulThatCountsAsAnAttempt()
    {
        Play play = new Play();
        play.Enter(Discipline.Javelin);
        // Running on past the line, holding the throw past it, releasing just before it:
        var fouls = new[] { (30, 0f, JavelinEndType.RunFail), (20, 2.5f, JavelinEndType.PrepareThrowFail), (22, 1.3f, JavelinEndType.ThrowFail) };
        for (int i = 0; i < fouls.Length; i++)
        {
            string screen = Attempt(play, fouls[i].Item1, fouls[i].Item2);
            Assert.Equal(fouls[i].Item3, Javelin().player.EndAttemptType);
            Assert.Contains("Judge: STEPPED OVER!", screen);
            // A foul still uses up the attempt, so the counter reads 2, 3 and then 4 after the
            // three fouls.
            Assert.Equal(i < 2 ? i + 2 : 4, ResultHolder.Instance.CurrentAttempt);
            if (i < 2)
            {
                // With only fouls, the player is on row 4 of the table and each foul column shows
                // X.
                Assert.Contains("Row4Name: PLAYER 1", screen);
                Assert.Contains("Row4Attempt" + (i + 1) + ": X", screen);
                play.Next();
            }
        }
        string results = play.Run("wait 2\nshow");
        Assert.Contains("Row4Attempt1: X\nRow4Attempt2: X\nRow4Attempt3: X", results);
        Assert.Contains("Best: 10.00m", results);
        // Three fouls leave the mastery level at 0.
        Assert.Equal(0, Prefs.GetMasteryLevel(Discipline.Javelin));
    }

    [Fact]
    public void TheParrotFallsOnEveryThirdHighThrow()
    {
        Play play = new Play();
        // Starting the counter at 1 puts the parrot two counted throws away.
        Prefs.SetInt("ParrotOccurenceNumber", 1);
        play.Enter(Discipline.Javelin);
        // The same kind of input as Hold, written by hand: 20 left/right key pairs 0.05 s apart,
        // then Space held for only 0.4 s.
        play.Run("wait 1.2\nrepeat 20 key LeftArrow; wait 0.05; key RightArrow; wait 0.05\nkeydown Space\nwait 0.4");
        Assert.DoesNotContain("Parrot(Clone)", Land(play, "keyup Space"));
        Assert.True(Javelin().player.result > 20f);
        // That throw went over 20 m yet left the counter at 1, so distance alone does not advance
        // it.
        Assert.Equal(1, Prefs.GetInt("ParrotOccurenceNumber"));
        play.Next();
        // A 1.3 s hold counts, moving the counter from 1 to 2 with no parrot yet.
        Assert.DoesNotContain("Parrot(Clone)", Attempt(play, 20, 1.3f));
        Assert.Equal(2, Prefs.GetInt("ParrotOccurenceNumber"));
        play.Next();
        // The third counted throw is released by hand and the screen is polled until the parrot
        // appears.
        Hold(play, 20, 1.3f);
        play.Run("up Throw");
        Assert.Contains("Parrot(Clone): [parrot]", play.ShowWhen("Parrot(Clone): [parrot]", 3));
        // Once the parrot has fallen, the counter is reset to 0.
        Assert.Equal(0, Prefs.GetInt("ParrotOccurenceNumber"));
    }

    [Fact]
    public void TwoPlayersThrowInTurnsAndARoundEndsAfterPlayerTwo()
    {
        Play play = new Play();
        play.Enter(Discipline.Javelin, true);
        for (int round = 1; round <= 3; round++)
        {
            foreach (bool second in new[] { false, true })
            {
                // Player 1 throws first in each round, and the controller is switched to player 2
                // for the second throw.
                Assert.Equal(!second, ResultHolder.Instance.P1Turn);
                Assert.Equal(second, Javelin().player.isPlayer2);
                string screen = Attempt(play, 20, second ? 1.0f : 1.3f);
                Assert.Contains("Distance" + (second ? "P2" : "P1") + ": ", screen);
                // CurrentAttempt only advances after player two: in round 1 it reads 1 after P1
                // and 2 after P2.
                Assert.Equal(second ? round + 1 : round, ResultHolder.Instance.CurrentAttempt);
                if (round < 3)
                {
                    // During a two-player game the table has two rows and no third row.
                    Assert.Contains("Row2Name: PLAYER", screen);
                    Assert.DoesNotContain("Row3Name", screen);
                }
                // After player two's last throw there is no Next; the results come from the wait
                // below.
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

    [Fact]
    public void TheDistanceFollowsTheLaunchSpeedAndAngleUnderGravityFromTheLine()
    {
        Play play = new Play();
        play.Enter(Discipline.Javelin);
        Hold(play, 20, 1.3f);
        JavelinController javelin = Javelin();
        var competition = Object.FindObjectOfType<CompetitionControllerJavelinThrow>();
        float v = 0f, angle = 0f;
        Vector3 start = Vector3.zero;
        // The loop releases Throw once, then steps 0.01 s at a time until the javelin is out. The
        // values are sampled before each step, so v, angle and start keep the last sample taken
        // before the step in which the throw happened.
        for (string release = "up Throw"; !javelin.HasJavelinBeenThrown; release = "wait 0.01")
        {
            // The javelin leaves the hand at the end of the throw's swing, with the values of then.
            v = javelin.player.throwMultiplier * javelin.player.currentSpeedFactor;
            angle = javelin.angle * Mathf.Deg2Rad;
            start = javelin.transform.position;
            play.Run(release);
        }
        Land(play, "wait 0.01");
        float vx = v * Mathf.Cos(angle), vy = v * Mathf.Sin(angle);
        float g = competition.gravity, drop = start.y - competition.groundLevel.position.y;
        // Landing distance for a launch at height drop above the ground: vx·(vy + √(vy² +
        // 2·g·drop)) / g. For v = 20 at 45° with drop 0 and g = 9.81, vx = vy ≈ 14.14 and the
        // range ≈ 40.8.
        float range = vx * (vy + (float)System.Math.Sqrt(vy * vy + 2 * g * drop)) / g;
        // The gap from the line is scaled so that 2.8444 world units count as 10 in the result.
        float expected = (start.x + range - competition.meta.position.x) / 2.8444f * 10f;
        // The result must land within one either side of the formula's value.
        Assert.InRange(javelin.player.result, expected - 1f, expected + 1f);
    }

    [Fact]
    public void RivalsDrawFromTheirTierAndTheRankingCountsOnlyTheAttemptsMadeWithTiesBehind()
    {
        Play play = new Play();
        GameState.Is2PlayerGame = false;
        ResultHolder holder = ResultHolder.Instance;
        // Mastery 6 selects tier 6 of the javelin rival tiers.
        Prefs.SetMasteryLevel(Discipline.Javelin, 6);
        holder.ResetTechnicalCompetition(Discipline.Javelin);
        List<float> bests = holder.CompetitionProcessData.Take(3).Select(c => c.Results.Max()).ToList();
        // The three rivals' bests must equal the first bot result of each bot in tier 6, in order.
        Assert.Equal(holder.BehavioursHolder.JavelinThrowTiers[6].BotsResults.Select(b => b.BotResults[0]), bests);
        // Every other rival result is either -1, meaning no mark, or at least 90% of that rival's
        // best, with 0.01 allowed for float rounding.
        Assert.All(holder.CompetitionProcessData.Take(3), c => Assert.All(c.Results, r => Assert.True(r == -1f || r >= 0.9f * c.Results.Max() - 0.01f)));

        // The rivals are replaced by fixed results so the ranking can be traced by hand; -1 marks
        // a missing attempt.
        holder.CompetitionProcessData[0] = new CharacterResultData(new List<float> { 70f, -1f, 80f }, 0, 0, 0);
        holder.CompetitionProcessData[1] = new CharacterResultData(new List<float> { 65f, 75f, -1f }, 0, 0, 0);
        holder.CompetitionProcessData[2] = new CharacterResultData(new List<float> { 60f, 60f, 60f }, 0, 0, 0);
        // Only attempts made so far count. Attempt 1: 66 beats 65 and 60 but not 70, so index 1.
        // Attempt 2: the best stays 66, while rival 1 now has 75 and rival 0 has 70, so index 2.
        // Attempt 3: 80 ties rival 0's 80 and is ranked behind it, so index 1.
        foreach (var (result, place) in new[] { (66f, 1), (50f, 2), (80f, 1) })
        {
            holder.AddPlayerResult(result, false);
            Assert.Equal(place, holder.Player1Position);
            // The player's mark is stored in the table entry at the player's position, in the
            // current attempt's column.
            Assert.Equal(result, holder.CompetitionProcessData[place].Results[holder.CurrentAttempt - 1]);
            holder.IncrementAttempt();
        }
        // Rival 0 keeps index 0 and its 80 after the tie.
        Assert.Equal(80f, holder.CompetitionProcessData[0].Results[2]);
    }
}
