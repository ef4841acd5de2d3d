/*
 * Tests the ads, rating prompt, leaderboards and sign-in around finished events. Most checks read
 * the messages the host prints (Ad, Leaderboard, OpenURL lines) and the counters kept in Prefs.
 * Sprint plays a 100 m race to its results and collects them, so the end-of-game buttons are live.
 * LevelTwo starts a game with the saved level set to 2, which the interstitial and rewarded tests
 * build on. Boot instead starts a separate host process on a hand-written prefs file, so start-up
 * runs from a saved file rather than from this process's game.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    /// <summary>A sprint run to its results, with the mastery medal and the bonuses collected.</summary>
    private static string Sprint(Play play)
    {
        // 60 pairs of taps from GO; Collect then takes the medal and bonus cards until the results
        // buttons appear.
        play.Finish(60);
        return play.Collect();
    }

    private static Play LevelTwo()
    {
        Play play = new Play();
        // Set after the game has started, so it only affects what reads the level afterwards, such
        // as the events entered next.
        Prefs.SetInt("Level", 2);
        return play;
    }

    [Fact]
    public void FromLevelTwoAnEventEndsInAnInterstitialOnceTheCounterRunsOutAndTimeAndSoundComeBack()
    {
        Play play = LevelTwo();
        play.Enter(Discipline.Sprint);
        Assert.DoesNotContain("Ad: an interstitial plays", Sprint(play));
        // The first game plays no ad but leaves the counter at -1; the next game's end then plays
        // one and refills it to 4 or 5.
        Assert.Equal(-1, Prefs.GetInt("GamesToInterstitial"));
        play.Run("click UIGameOver.ButtonRetry\nwait 0.1");
        Assert.Contains("Ad: an interstitial plays", Sprint(play));
        Assert.InRange(Prefs.GetInt("GamesToInterstitial"), 4, 5);
        // Time scale and volume must both be back at 1 once the ad has played.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void TheCounterFallsByGameKindAndTheAdWaitsAMinuteAndStopsOnceAdsAreRemoved()
    {
        Play play = LevelTwo();
        AdsController ads = AdsController.Instance;
        GameState.CurrentDiscipline = Discipline.Sprint;
        // With the sprint as the current event, one call takes the counter from its start to -1.
        ads.HandleInterstitials(false);
        Assert.Equal(-1, Prefs.GetInt("GamesToInterstitial"));
        play.Run("wait 0.1");
        GameState.CurrentDiscipline = Discipline.Javelin;
        // A javelin call now plays the ad.
        Assert.Contains("Ad: an interstitial plays", Handle(play, ads));
        Prefs.SetInt("GamesToInterstitial", 0);
        Handle(play, ads);
        // Within a minute of that ad, no other interstitial plays even with the counter driven to
        // 0 again.
        Assert.DoesNotContain("Ad: an interstitial plays", Handle(play, ads));
        // The field is private; backdating it 61 s puts the last ad over a minute ago, leaving
        // AdsRemoved as the only thing that blocks the next one.
        typeof(AdsController).GetField("lastInterstitialTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ads, DateTime.Now.AddSeconds(-61));
        Prefs.SetBool("AdsRemoved", true);
        Assert.DoesNotContain("Ad: an interstitial plays", Handle(play, ads));
        Prefs.SetBool("AdsRemoved", false);
        Assert.Contains("Ad: an interstitial plays", Handle(play, ads));
    }

    private static string Handle(Play play, AdsController ads)
    {
        // The first wait's output is dropped; the second Run returns everything printed from then
        // on, including what HandleInterstitials printed between the two.
        play.Run("wait 0.1");
        ads.HandleInterstitials(false);
        return play.Run("wait 0.1");
    }

    [Fact]
    public void TheAdsGuyOffersAVideoAfterFourGamesAndWatchingItAdds75Experience()
    {
        Play play = LevelTwo();
        // Three games already counted, so this sprint is the fourth and brings the ads guy; the
        // counter then goes back to 0.
        Prefs.SetInt("GamesToRewarded", 3);
        play.Enter(Discipline.Sprint);
        string screen = Sprint(play);
        Assert.Contains("AdsGuyV2: [ads guy]", screen);
        Assert.Equal(0, Prefs.GetInt("GamesToRewarded"));
        int experience = Prefs.GetInt("CurrentExp");
        // The 12 s wait covers the rewarded video, after which 75 experience is added and shown
        // against 250.
        screen = play.Run("click UITheAdsGuy.ButtonAdsGuyV2\nshow\nclick UITheAdsGuy.ButtonWatchAdFromPopUp\nwait 12\nshow");
        Assert.Contains("AdsGuyRequestText: ", screen);
        Assert.Contains("Ad: a rewarded video plays", screen);
        Assert.Equal(experience + 75, Prefs.GetInt("CurrentExp"));
        Assert.Contains("ExperienceText: " + (experience + 75) + "/250", screen);
    }

    [Fact]
    public void TheRewardedCountAddsThreeForATechnicalGameAndFetchesWhenNoVideoIsThere()
    {
        Play play = LevelTwo();
        play.Enter(Discipline.Sprint);
        Sprint(play);
        // One sprint on a fresh save leaves the counter at 1; the javelin call adds 3, reaching 4,
        // so Init returns true and resets it to 0.
        Assert.Equal(1, Prefs.GetInt("GamesToRewarded"));
        GameState.CurrentDiscipline = Discipline.Javelin;
        Assert.True(UITheAdsGuy.Instance.Init(true));
        Assert.Equal(0, Prefs.GetInt("GamesToRewarded"));
        GameState.CurrentDiscipline = Discipline.Sprint;
        Prefs.SetInt("GamesToRewarded", 3);
        // Showing the video uses it up: a sprint call then adds 1, from 3 to 4, but Init returns
        // false; a frame later a video is there and Init returns true.
        AdsController.Instance.ShowRewardedVideo();
        Assert.False(UITheAdsGuy.Instance.Init(false));
        Assert.Equal(4, Prefs.GetInt("GamesToRewarded"));
        play.Run("wait 0.1");
        Assert.True(UITheAdsGuy.Instance.Init(false));
    }

    [Fact]
    public void OnBootAPlayerWhoHasPlayedAndKeptAdsSeesOneInterstitial()
    {
        // Having played a game and kept ads gives one interstitial at start; with ads removed or
        // no games played, no Ad line is printed at all.
        Assert.Contains("Ad: an interstitial plays", Boot("\"GamesPlayed\": 1"));
        Assert.DoesNotContain("Ad:", Boot("\"GamesPlayed\": 1, \"AdsRemoved\": 1"));
        Assert.DoesNotContain("Ad:", Boot("\"GamesPlayed\": 0"));
    }

    /// <summary>A new run of the host on a save folder with these prefs.</summary>
    private static string Boot(string ints)
    {
        string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(save);
        // The given ints are spliced into the other saved ints, so each call controls only the
        // values under test.
        File.WriteAllText(Path.Combine(save, "prefs.json"), "{\"ints\": {\"FLS\": 1, \"FLSU1\": 1, \"Level\": 1, \"Unlocked_Sprint\": 1, " + ints + "}, \"floats\": {}}");
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Host.dll --seed 1 --data " + save)
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        using (Process host = Process.Start(start))
        {
            // Runs 8 s of game time and quits; closing input ends the command stream.
            host.StandardInput.Write("wait 8\nquit\n");
            host.StandardInput.Close();
            // Standard error is drained in the background, so a full error pipe cannot stall the
            // host while standard output is read to its end.
            host.StandardError.ReadToEndAsync();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void LeaderboardsShowTheBestInEachEventsScaleAndTheResultsOfferLeaderboardAndShare()
    {
        Play play = new Play();
        play.Enter(Discipline.Sprint);
        Sprint(play);
        // The sprint best is in seconds and goes to the leaderboard × 1000, rounded; 12 s becomes
        // 12000 in the sign-in test.
        long best = Mathf.RoundToInt(Prefs.GetBest(Discipline.Sprint) * 1000);
        string screen = play.Run("click UIGameOver.ButtonLeaderboard\nclick UIGameOver.ButtonShare");
        Assert.Contains("Leaderboard <leaderboard-id-sprint>: " + best, screen);
        Assert.Contains("OpenURL: https://share.example/", screen);
        Assert.Contains(Uri.EscapeDataString(Prefs.GetBest(Discipline.Sprint).ToString("N3")), screen);
        // The share address carries the escaped best and the event name, so 100 M appears as
        // 100%20M.
        Assert.Contains("100%20M", screen);

        Prefs.SetBest(Discipline.Javelin, 65.43f);
        Prefs.SetBest(Discipline.Weightlifting, 152.6f);
        SocialController.Instance.UpdateLeaderbaord(Discipline.Javelin);
        SocialController.Instance.UpdateLeaderbaord(Discipline.Weightlifting);
        screen = play.Run("click UIGameOver.ButtonHome\nwait 1\nclick UIMainMenu.ButtonShowOptions\nclick UIOptionsPopUp.ButtonLeaderboards\nclick UIOptionsPopUp.ButtonAchievements");
        // The javelin's 65.43 is sent as 6543 and the weightlifting's 152.6 as 153.
        Assert.Contains("Leaderboard <leaderboard-id-javelin>: 6543", screen);
        Assert.Contains("Leaderboard <leaderboard-id-weightlifting>: 153", screen);
        Assert.Contains("Achievement <achievement-id-dash-1>: 100%", screen);
    }

    [Fact]
    public void EveryFourteenthHomeOrRetryAsksForARatingUntilRated()
    {
        Play play = new Play();
        Prefs.SetInt("GamesToRate", 12);
        play.Enter(Discipline.Sprint);
        Sprint(play);
        // Starting from 12, the first return, a retry, goes straight back to the sprint.
        string screen = play.Run("click UIGameOver.ButtonRetry\nwait 0.1\nshow");
        Assert.Contains("scenes: Sprint", screen);
        Sprint(play);
        screen = play.Run("click UIGameOver.ButtonHome\nwait 0.1\nshow");
        // The second return, Home, shows the prompt and sets the counter back to 0; rating opens
        // the store address, sets Rated and returns to the main menu.
        Assert.Contains("RateText: IF YOU ARE ENJOYING", screen);
        Assert.Equal(0, Prefs.GetInt("GamesToRate"));
        screen = play.Run("click UIRate.ButtonRate\nwait 1\nshow");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", screen);
        Assert.True(Prefs.GetBool("Rated"));
        Assert.Contains("scenes: MainMenu", screen);
    }

    [Fact]
    public void SignInComesAtStartUnlessCancelledAndTheOptionsLogOutAndIn()
    {
        Play play = new Play();
        Assert.True(Social.localUser.authenticated);
        Prefs.SetBest(Discipline.Sprint, 12f);
        play.Run("click UIMainMenu.ButtonShowOptions\nclick SocialController.LogOut");
        SocialController.Instance.UpdateLeaderbaord(Discipline.Sprint);
        // A score sent while logged out is not recorded, so after logging back in the leaderboards
        // are empty until the score is sent again.
        Assert.Contains("Leaderboards: no scores recorded", play.Run("click SocialController.LogIn\nclick UIOptionsPopUp.ButtonLeaderboards"));
        SocialController.Instance.UpdateLeaderbaord(Discipline.Sprint);
        Assert.Contains("Leaderboard <leaderboard-id-sprint>: 12000", play.Run("click UIOptionsPopUp.ButtonLeaderboards"));
        Prefs.SetBool("CancelledLogin", true);
        // With CancelledLogin saved, a new start skips sign-in.
        play.Start();
        Assert.False(Social.localUser.authenticated);
    }
}
