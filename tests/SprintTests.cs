/*
 * Drives the 100 m sprint end to end. Each test starts a Play session, enters the event and feeds
 * scripted waits, clicks, key presses and taps. It then asserts on the returned screen text and on
 * progress saved through Prefs, so later steps read what earlier races in the same test wrote. Two
 * tests skip the race: a Track subclass feeds times straight into the track controller's ranking,
 * and one test scores bonuses from hand-built GameOverData.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SprintTests
{
    /// <summary>
    /// Matches names exactly, so spawned objects must be looked up with their (Clone) suffix.
    /// </summary>
    private static Vector3 Position(string name) => Engine.ActiveObjects().Find(go => go.name == name).transform.position;

    [Fact]
    public void ARaceEndsOnTheResultsWithBonusesExperienceAndTheNextEventUnlocked()
    {
        Play play = new Play();
        play.Enter(Discipline.Sprint);
        string screen = play.Finish(60);
        Assert.Contains("PlaceP1: 1st", screen);
        // Accepts only a time from 10.000 to 19.999 seconds, written with three decimals.
        Assert.Matches(@"ScoreP1: 1\d\.\d{3}s", screen);
        Assert.Equal(1, Prefs.GetMasteryLevel(Discipline.Sprint));
        Assert.Contains("MasteryText: NEW MASTERY MEDAL!", screen);
        play.Run("click Mastery\nwait 1.1");
        Assert.Equal(Position("ResultsMedal1").x, Position("FlyingMedal(Clone)").x, 3);
        // The three cards add 10 + 10 + 5 = 25 XP, exactly the 0/25 a fresh level 1 needs, so the
        // player reaches level 2 with nothing left over and the next bar reads 0/250.
        screen = play.Collect();
        Assert.Contains("BonusText: FIRST PLACE! | +10 XP", screen);
        Assert.Contains("BonusText: FIRST 100 M! | +10 XP", screen);
        Assert.Contains("BonusText: NEW BEST! | +5 XP", screen);
        Assert.Contains("LevelUpDiscipline: 110 M HURDLES", screen);
        Assert.Contains("LevelText: 2", screen);
        Assert.Contains("ExperienceText: 0/250", screen);
        Assert.Equal(2, Prefs.GetInt("Level"));
        Assert.True(Prefs.IsDisciplineUnlocked(Discipline.Hurdles));
        screen = play.Run("click UILevelUp.ButtonPlayNow\nwait 2\nshow");
        Assert.Contains("scenes: MainMenu", screen);
        Assert.Contains("DisciplineName: 110 M HURDLES", screen);
    }

    [Fact]
    public void PlayNowOnTheLevelUpPaysOnlyTheCardsNotYetCollected()
    {
        Play play = new Play();
        // Starting at 20 of 25 XP, the single card clicked after the medal brings the total to 30,
        // so level 2 is reached and 30 - 25 = 5 is carried over, as asserted below.
        Prefs.SetInt("CurrentExp", 20);
        play.Enter(Discipline.Sprint);
        play.Finish(60);
        string screen = play.Run("click Mastery\nwait 1.5\nclick Bonus(Clone)\nwait 3\nshow");
        Assert.Contains("LevelUpText2: You have reached level 2!", screen);
        Assert.DoesNotContain("LevelUpText:", screen);
        Assert.Equal(5, Prefs.GetInt("CurrentExp"));
        // Index 1 is the sprint's mastery level after this first win; these two cards are the ones
        // still uncollected when Play now is pressed.
        int waiting = BonusController.Instance.GetBonusData(Bonus.FirstPlay).masteryExperience[1] +
                      BonusController.Instance.GetBonusData(Bonus.NewBest).masteryExperience[1];
        play.Run("click UILevelUp.ButtonPlayNow\nwait 2");
        Assert.Equal(5 + waiting, Prefs.GetInt("CurrentExp"));
    }

    [Fact]
    public void ASlowerRunScoresWorseAndOnlyAFasterOneBecomesTheBest()
    {
        Play play = new Play();
        play.Enter(Discipline.Sprint);
        play.Finish(60);
        float best = Prefs.GetBest(Discipline.Sprint);
        play.Collect();
        play.Run("click UIGameOver.ButtonRetry\nwait 0.1");
        // The retried run with a 0.15 second argument must come out slower than the first, so the
        // best, its N3 text on screen and the mastery level all stay as before.
        string screen = play.Finish(60, 0.15f);
        Assert.Equal(best, Prefs.GetBest(Discipline.Sprint));
        Assert.Contains("Best: " + best.ToString("N3") + "s", screen);
        Assert.DoesNotContain("PlaceP1: 1st", screen);
        Assert.Equal(1, Prefs.GetMasteryLevel(Discipline.Sprint));
        play.Collect();
        // Escape from the results must clear the game-over state before the final, faster run with
        // 80 and 0.05.
        play.Run("key Escape\nwait 0.1");
        Assert.False(GameOver.Instance.IsGameOver);
        play.Finish(80, 0.05f);
        Assert.True(Prefs.GetBest(Discipline.Sprint) < best);
    }

    [Fact]
    public void TwoPlayersRaceAtOnceAndGetTheFriendlyCloseCallAndDoubleBestBonuses()
    {
        Play play = new Play();
        play.Enter(Discipline.Sprint, true);
        // Waits just past the start; the false-start tests tap at 5 s, which is still before it.
        play.Run("wait 6.1");
        play.Tap(60, twoPlayers: true);
        play.Run("wait 6");
        string screen = play.Collect();
        Assert.Matches(@"ScoreP1: 1\d\.\d{3}s", screen);
        Assert.Matches(@"ScoreP2: 1\d\.\d{3}s", screen);
        Assert.Contains("PlaceP2: ", screen);
        Assert.Contains("FRIENDLY GAME", screen);
        Assert.Contains("CLOSE CALL!", screen);
        Assert.Contains("DOUBLE BEST!", screen);
        // A two-player race leaves mastery at 0 even though both players set times.
        Assert.Equal(0, Prefs.GetMasteryLevel(Discipline.Sprint));
    }

    [Fact]
    public void EachPlayersGaugeShowsThatPlayersSpeed()
    {
        Play play = new Play();
        play.Enter(Discipline.Sprint, true);
        play.Run("wait 6.1\nrepeat 4 down TapLeftP1; wait 0.08; down TapRightP1; wait 0.08");
        UI100M ui = (UI100M)CompetitionControllerTrack.Instance.ui;
        Play.ShowsSpeed(ui.speedometerFillP1, Play.All<PlayerController100Run>().First(p => !p.isPlayer2));
        Assert.Equal(1f, ui.speedometerFillP2.fillAmount);
    }

    [Fact]
    public void AFalseStartRestartsTheRaceAndTheThirdEndsItAsFalse()
    {
        Play play = new Play();
        play.Enter(Discipline.Sprint);
        // A tap at 5 s comes before the start and counts as player 1's first fail.
        string screen = play.Run("wait 5\ndown TapLeft\nwait 0.5\nshow");
        Assert.Contains("Judge: FALSE START!", screen);
        Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
        screen = play.Run("wait 2.3\nshow");
        Assert.Contains("FlagReloadFlag: [flag Great Britain]", screen);
        // The second and third false starts come 5.5 s into the restarted race and 8 s after that.
        play.Run("wait 5.5\ndown TapLeft\nwait 8\ndown TapLeft");
        screen = play.Run("wait 6\nshow");
        Assert.Contains("ScoreP1: FALSE", screen);
        Assert.Contains("PlaceP1: 4th", screen);
        // The third fail ranks the player last of four and resets the fail count to 0.
        Assert.Equal(0, ExperienceController.Instance.NumberOfPlayer1Fails);
    }

    [Fact]
    public void RetryAndHomeFromThePauseStartTheFalseStartCountAgain()
    {
        Play play = new Play();
        play.Enter(Discipline.Sprint);
        // A false start, then Retry from the pause, then another false start: the count reads 1,
        // not 2, so Retry cleared it.
        play.Run("wait 5\ndown TapLeft\nwait 4\nclick UICompetition.ButtonPause\nclick UIPause.ButtonRetry\nwait 5\ndown TapLeft\nwait 4");
        Assert.Equal(1, ExperienceController.Instance.NumberOfPlayer1Fails);
        play.Run("click UICompetition.ButtonPause\nclick UIPause.ButtonHome\nwait 1");
        Assert.Equal(0, ExperienceController.Instance.NumberOfPlayer1Fails);
    }

    [Fact]
    public void PauseStopsTimeAndOffersSoundTutorialResumeRetryAndHome()
    {
        Play play = new Play();
        play.Enter(Discipline.Sprint);
        string screen = play.Run("wait 7\nclick UICompetition.ButtonPause\nshow");
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("PauseSound: [sound on]", screen);
        string timer = System.Text.RegularExpressions.Regex.Match(screen, @"Timer: \S+").Value;
        screen = play.Run("wait 1\nclick UIPause.ButtonAudio\nclick UIPause.ButtonTutorial\nshow");
        // The timer text captured before the 1 s wait must be unchanged, since a time scale of 0
        // stops the race clock.
        Assert.Contains(timer, screen);
        Assert.Contains("PauseSound: [sound off]", screen);
        Assert.False(Prefs.GetBool("AudioSound"));
        Assert.Contains("PauseTutorialSprint: [tutorial Sprint]", screen);
        screen = play.Run("click UIPause.ButtonCloseTutorial\nclick UIPause.ButtonClose\nwait 1\nshow");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("PauseSound", screen);
        Assert.DoesNotContain(timer, screen);
        play.Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        play.Run("key Escape");
        Assert.Equal(1f, Time.timeScale);
        screen = play.Run("click UICompetition.ButtonPause\nclick UIPause.ButtonHome\nwait 1\nshow");
        Assert.Contains("scenes: MainMenu", screen);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheJaguarRunsAcrossEverySeventhSprintFromTheFirstMastery()
    {
        Play play = new Play();
        Prefs.SetMasteryLevel(Discipline.Sprint, 1);
        // With mastery 1 and the counter at 5, the entered race shows no jaguar within 13 s; the
        // retried race shows it, and the counter returns to 0.
        Prefs.SetInt("JaguarOccurenceNumber", 5);
        play.Enter(Discipline.Sprint);
        Assert.DoesNotContain("Jaguar(Clone)", play.Run("wait 13\nshow"));
        play.Run("click UICompetition.ButtonPause\nclick UIPause.ButtonRetry\nwait 0.1");
        Assert.Contains("Jaguar(Clone): [jaguar]", play.ShowWhen("Jaguar(Clone): [jaguar]", 13));
        Assert.Equal(0, Prefs.GetInt("JaguarOccurenceNumber"));
    }

    [Fact]
    public void EqualTimesRankTheNewerEntryAheadForRivalsAndPlayers()
    {
        Play play = new Play();
        GameState.Is2PlayerGame = false;
        Track track = new Track();
        track.GameOverDataStorage = new GameOverData(Discipline.Sprint);
        // Rivals at 10, 11 and 12 plus player 1 at 11 give four entries, so the player's index is
        // 3. The tie with the 11 rival puts the player, added later, at position 1, right behind
        // the 10.
        Assert.Equal(3, track.Add(10f, 11f, 12f));
        Assert.Equal(1, track.GameOverDataStorage.Player1Position);
        GameState.Is2PlayerGame = true;
        track.GameOverDataStorage = new GameOverData(Discipline.Sprint);
        // With both players at 999, whichever is added second takes position 0 and the first takes
        // position 1.
        track.AddInOrder(true, 999f, 999f);
        Assert.Equal(0, track.GameOverDataStorage.Player1Position);
        Assert.Equal(1, track.GameOverDataStorage.Player2Position);
        track.GameOverDataStorage = new GameOverData(Discipline.Sprint);
        track.AddInOrder(false, 999f, 999f);
        Assert.Equal(1, track.GameOverDataStorage.Player1Position);
        Assert.Equal(0, track.GameOverDataStorage.Player2Position);
    }

    [Fact]
    public void BonusesPayByTheEventsMasteryLevel()
    {
        Play play = new Play();
        GameState.Is2PlayerGame = false;
        GameState.CurrentDiscipline = Discipline.Sprint;
        Prefs.SetMasteryLevel(Discipline.Sprint, 1);
        GameOverData data = new GameOverData(Discipline.Sprint);
        data.CharactersResultDataSet.Add(new CharacterResultData(new List<float> { 10f }, 0, 0, 0));
        BonusController.Instance.CheckBonuses(data, true, false, false, false, false);
        BonusController.Instance.GiveExpForRemainingBonuses();
        // At mastery level 1 the bonuses earned here pay 12 and 6; the total is read after
        // GiveExpForRemainingBonuses, with no card clicked.
        Assert.Equal(12 + 6, Prefs.GetInt("CurrentExp"));
    }

    /// <summary>The track's ranking on its own: three rivals' times, then player 1's.</summary>
    private class Track : CompetitionControllerTrack
    {
        public int Add(params float[] times)
        {
            foreach (float t in times)
            {
                AddGhostResult(new List<float> { t }, 0, 0, 0);
            }
            SetTime("p1Time", 11f);
            AddPlayerResult(false);
            return GameOverDataStorage.CharactersResultDataSet.Count - 1;
        }

        /// <summary>Both players' times, the first-named player first, as a third false start adds them.</summary>
        public void AddInOrder(bool player2First, float first, float second)
        {
            // Each player's time is written just before that player's result is added, so the
            // order of the two adds decides the tie-break.
            SetTime(player2First ? "p2Time" : "p1Time", first);
            AddPlayerResult(player2First);
            SetTime(player2First ? "p1Time" : "p2Time", second);
            AddPlayerResult(!player2First);
        }

        /// <summary>Sets a player's private finish time.</summary>
        private void SetTime(string field, float time)
        {
            // Looks up the private instance field by name on the base class; a name that does not
            // match gives a null field, and SetValue then throws.
            typeof(CompetitionControllerTrack).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(this, time);
        }
    }
}
