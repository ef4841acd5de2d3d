/*
 * Drives the main menu through the Play harness with clicks on Panel.Button names, key presses and
 * drags, then checks the printed screen, GameState and Prefs. The tests cover choosing one or two
 * athletes, athlete customisation and the randomizer, the event carousel with locked and unlocked
 * events, the first-time tutorial, the options popup, the back key's order, the store in its
 * unpaid and paid answers, and the idle locker and little-men animations. The constants are click
 * prefixes for four panels, so a button name can be appended directly.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Each prefix ends with a dot, so Athlete + "ButtonBack" becomes "click
    /// UIPanelSelectPlayer.ButtonBack".
    /// </summary>
    private const string Athlete = "click UIPanelSelectPlayer.", Events = "click UIPanelSelectDiscipline.", Options = "click UIOptionsPopUp.", Menu = "click UIMainMenu.";

    private static Play AtEvents()
    {
        Play play = new Play();
        // Menu(false) leaves the menu on the events panel, which later asserts confirm by finding
        // "DisciplineName: 100 M".
        play.Menu(false);
        return play;
    }

    [Fact]
    public void TheModePanelSlidesToOneOrTwoAthletes()
    {
        Play play = new Play();
        // Tapping to start brings up the mode panel, whose animator must be in its Show state.
        string screen = play.Run("wait 1\nclick UIPanelSelectMode.ButtonTapToStart\nwait 1\nshow");
        Assert.Contains("OnePlayer: [1 player]", screen);
        Assert.True(UIMainMenu.Instance.panelSelectMode.anim.GetCurrentAnimatorStateInfo(0).IsName("Show"));
        // One player hides the mode panel and shows a single flag with no P2 column.
        screen = play.Run("click UIPanelSelectMode.Button1Player\nwait 1\nshow");
        Assert.False(GameState.Is2PlayerGame);
        Assert.DoesNotContain("OnePlayer", screen);
        Assert.Contains("Flag: [flag Great Britain]", screen);
        Assert.DoesNotContain("FlagP2", screen);
        // Going back and choosing two players shows separate P1 and P2 columns.
        screen = play.Run(Athlete + "ButtonBack\nwait 1\nclick UIPanelSelectMode.Button2Player\nwait 1\nshow");
        Assert.True(GameState.Is2PlayerGame);
        Assert.Contains("FlagP1: [flag Great Britain]\nGenderP1: Male\nFlagP2: [flag Great Britain]", screen);
    }

    [Fact]
    public void AthleteChoicesWrapShowAreSavedAndDressTheFigures()
    {
        Play play = new Play();
        // Starting from Argentina, Prev goes to Zimbabwe, and Next later brings it back.
        Prefs.SetInt("Country", (int)Country.Argentina);
        play.Run("wait 1\nclick UIPanelSelectMode.Button1Player\nwait 1");
        // The trailing false picks player 1's controls; true, used further down, picks player 2's.
        string screen = play.Run(Athlete + "ButtonCountryPrev false\n" + Athlete + "ButtonSkinPrev false\n" + Athlete + "ButtonGenderNext false\nshow");
        Assert.Contains("Flag: [flag Zimbabwe]\nGender: Female", screen);
        Assert.Contains("BodyP1: [body] {skin Latino}\nShirtP1: [shirt] {shirt Zimbabwe}", screen);
        // Choosing female swaps the figure's animator controller.
        Assert.Equal("menu female", UIMainMenu.Instance.playersMenu[0].GetComponent<Animator>().runtimeAnimatorController.name);
        // All three choices are saved to Prefs straight away.
        Assert.Equal(((int)Country.Zimbabwe, (int)SkinColor.Latino, (int)Gender.Female), (Prefs.GetInt("Country"), Prefs.GetInt("SkinColor"), Prefs.GetInt("Gender")));
        screen = play.Run(Athlete + "ButtonCountryNext false\n" + Athlete + "ButtonSkinNext false\n" + Athlete + "ButtonGenderPrev false\nshow");
        Assert.Contains("Flag: [flag Argentina]\nGender: Male", screen);
        // Skin Prev then Next returns to White.
        Assert.Contains("BodyP1: [body] {skin White}", screen);

        screen = play.Run(Athlete + "ButtonBack\nwait 1\nclick UIPanelSelectMode.Button2Player\nwait 1\n" + Athlete + "ButtonCountryNext true\n" + Athlete + "ButtonSkinNext true\nshow");
        Assert.Contains("FlagP1: [flag Argentina]", screen);
        Assert.Contains("FlagP2: [flag Greece]", screen);
        Assert.Contains("BodyP2: [body] {skin Asian}\nShirtP2: [shirt] {shirt Greece}", screen);
        // Player 2's choices are stored under their own "_2" keys.
        Assert.Equal((int)Country.Greece, Prefs.GetInt("Country_2"));
        // Confirm leads on to the events carousel at 100 M.
        Assert.Contains("DisciplineName: 100 M", play.Run(Athlete + "ButtonConfirm\nwait 1\nshow"));
    }

    [Fact]
    public void RandomizeShufflesThenSavesAndNowAndThenGivesTheHiddenCharacter()
    {
        Play play = new Play(18);
        play.Run("wait 1\nclick UIPanelSelectMode.Button1Player\nwait 1\n" + Athlete + "ButtonRandomize false\nwait 0.3");
        // The country is read while the shuffle is still running.
        int during = Prefs.GetInt("Country");
        string screen = play.Run("wait 1.2\nshow");
        // The saved country after the shuffle must differ from the value seen during it.
        Assert.NotEqual(during, Prefs.GetInt("Country"));
        // Randomize is repeated up to 100 times until the hidden "???" character comes up.
        for (int i = 0; i < 100 && !screen.Contains("flag ???"); i++)
        {
            screen = play.Run(Athlete + "ButtonRandomize false\nwait 1.5\nshow");
        }
        Assert.Contains("Flag: [flag ???]", screen);
        Assert.Contains("BodyP1: [body] {skin EasterEgg}", screen);
        // Stepping the skin away from the hidden character clears both its country and its skin
        // from the saved choices.
        screen = play.Run(Athlete + "ButtonSkinNext false\nwait 1.5\nshow");
        Country country = (Country)Prefs.GetInt("Country");
        Assert.NotEqual(Country.ZzzEasterEgg, country);
        Assert.NotEqual((int)SkinColor.EasterEgg, Prefs.GetInt("SkinColor"));
        Assert.Contains("Flag: [flag " + ResourcesHolder.Instance.GetCountryScriptable(country).Name + "]", screen);
    }

    [Fact]
    public void EventsWrapSwipeAndShowLockedOnesWithTheirLevel()
    {
        Play play = AtEvents();
        string screen = play.Show();
        // The first event is open: a best of 30.000s, a Play button and no padlock.
        Assert.Contains("DisciplineName: 100 M\nBestInfo: BEST: 30.000s", screen);
        Assert.Contains("Play: [play]", screen);
        Assert.DoesNotContain("Padlock", screen);
        screen = play.Run(Events + "ButtonNextDiscipline\nshow");
        // The next event is locked until level 2, with a padlock and no Play button or medals.
        Assert.Contains("DisciplineName: 110 M HURDLES\nLockedInfoText: REACH LEVEL 2 TO UNLOCK.", screen);
        Assert.Contains("Padlock: [padlock]", screen);
        Assert.DoesNotContain("Play:", screen);
        Assert.DoesNotContain("Medal1", screen);
        // Two steps back from hurdles pass 100 M and reach POLE VAULT, so the carousel wraps.
        Assert.Contains("DisciplineName: POLE VAULT", play.Run("repeat 2 " + Events + "ButtonPrevDiscipline\nshow"));
        Assert.Contains("DisciplineName: 100 M", play.Run(Events + "ButtonNextDiscipline\nshow"));
        // A drag from 700 to 600 moves one event forward; 600 to 700 moves back; a drag of only 20
        // stays on 100 M.
        Assert.Contains("DisciplineName: 110 M HURDLES", play.Run("down Discipline 700\nup Discipline 600\nshow"));
        Assert.Contains("DisciplineName: 100 M", play.Run("down Discipline 600\nup Discipline 700\nshow"));
        Assert.Contains("DisciplineName: 100 M", play.Run("down Discipline 600\nup Discipline 620\nshow"));
    }

    [Fact]
    public void AnUnlockedEventShowsItsBestInItsFormatItsMedalsAndTheMenuReopensOnIt()
    {
        Play play = new Play();
        Prefs.UnlockDiscipline(Discipline.Javelin);
        Prefs.SetBest(Discipline.Javelin, 61.237f);
        Prefs.SetMasteryLevel(Discipline.Javelin, 2);
        play.Menu(false);
        string screen = play.Run("repeat 3 " + Events + "ButtonNextDiscipline\nshow");
        // A best of 61.237 is shown in metres to two decimals for a distance event.
        Assert.Contains("BestInfo: BEST: 61.24m", screen);
        // Mastery 2 shows medal 2 as earned and medal 3 as locked.
        Assert.Contains("Medal2: [medal 2]\nMedal3: [medal 3] {locked}", screen);
        play.Start();
        // After a restart the menu reopens on the last event chosen.
        play.Menu(false);
        Assert.Contains("DisciplineName: JAVELIN", play.Show());
    }

    [Fact]
    public void InfoShowsTheTutorialAndPlayGoesThroughItOnlyTheFirstTime()
    {
        Play play = AtEvents();
        string screen = play.Run(Events + "ButtonInfo\nshow");
        Assert.Contains("TutorialTitle: 100 M", screen);
        Assert.Contains("TutorialSprint: [tutorial sprint]", screen);
        // Opened from Info, the tutorial has no Play button.
        Assert.DoesNotContain("TutorialPlay", screen);
        // The first Play for an event shows the tutorial with its own Play button.
        Assert.Contains("TutorialPlay: [play]", play.Run("click UITutorial.ButtonClose\n" + Events + "ButtonPlaySelectedDiscipline\nshow"));
        // The tutorial's Play loads the Sprint scene together with Overlay.
        Assert.Contains("scenes: Sprint, Overlay", play.Run("click UITutorial.ButtonPlay\nwait 0.1\nshow"));

        play = new Play();
        Prefs.UnlockDiscipline(Discipline.Javelin);
        // With a game already played, Play skips the tutorial.
        Prefs.AddGamesPlayed(Discipline.Javelin);
        Prefs.SetInt("LastDiscipline", (int)Discipline.Javelin);
        play.Menu(false);
        // The attempt and turn are moved on so the test can see that Play resets them to attempt 1
        // and P1's turn.
        ResultHolder.Instance.IncrementAttempt();
        ResultHolder.Instance.P1Turn = false;
        screen = play.Run(Events + "ButtonPlaySelectedDiscipline\nwait 0.1\nshow");
        Assert.Contains("scenes: Javelin, Overlay", screen);
        Assert.DoesNotContain("Tutorial", screen);
        Assert.Equal(1, ResultHolder.Instance.CurrentAttempt);
        Assert.True(ResultHolder.Instance.P1Turn);
    }

    [Fact]
    public void OptionsToggleTheSoundOpenLinksAndHideTheFigures()
    {
        Play play = new Play();
        string screen = play.Run("wait 1\nclick UIMainMenu.ButtonShowOptions\nshow");
        Assert.Contains("Sound: [sound on]", screen);
        Assert.Contains("RemoveAds: [remove ads]", screen);
        // Rate is hidden while remove-ads is still on offer, and the figures are hidden behind the
        // options.
        Assert.DoesNotContain("Rate", screen);
        Assert.DoesNotContain("BodyP1", screen);
        Assert.Contains("Sound: [sound off]", play.Run(Options + "ButtonSoundToggle\nshow"));
        // The sound toggle writes the AudioSound pref each time.
        Assert.False(Prefs.GetBool("AudioSound"));
        play.Run(Options + "ButtonSoundToggle");
        Assert.True(Prefs.GetBool("AudioSound"));
        Assert.Contains("RemoveAdsPrice: GET $1.99", play.Run(Options + "ButtonShowRemoveAds\nshow"));
        string printed = play.Run(Options + "ButtonMoreGames\n" + Options + "ButtonLike\n" + Options + "ButtonPrivacy\n" + Options + "ButtonAchievements\n" + Options + "ButtonLeaderboards");
        // Achievements and leaderboards print a message when nothing has been recorded.
        Assert.Equal("OpenURL: https://store.example/apps/developer?id=studio+games\nOpenURL: https://social.example/studiogames\nOpenURL: http://www.studiogames.example/privacypolicy\nAchievements: no progress recorded\nLeaderboards: no scores recorded\n", printed);
        // The first close only closes the remove-ads popup opened above, so the options still
        // show.
        Assert.Contains("Sound: [sound on]", play.Run(Menu + "ButtonCloseOptions\nshow"));
        screen = play.Run(Menu + "ButtonCloseOptions\nshow");
        // The second close hides the options and brings the figures back.
        Assert.DoesNotContain("Sound", screen);
        Assert.Contains("BodyP1", screen);
    }

    [Fact]
    public void TheBackButtonClosesTopmostFirstThenStepsBackThenAsksToQuit()
    {
        Play play = AtEvents();
        // Escape closes the unlock-all popup first and leaves the options open.
        string screen = play.Run(Menu + "ButtonShowOptions\n" + Events + "ButtonUnlockAll\nkey Escape\nshow");
        Assert.DoesNotContain("UnlockAllPrice", screen);
        Assert.Contains("Sound: [sound on]", screen);
        screen = play.Run("key Escape\nshow");
        Assert.DoesNotContain("Sound", screen);
        Assert.Contains("BodyP1", screen);
        // With no popup left, Escape steps back from events to the athlete panel, then to the mode
        // panel.
        Assert.Contains("Flag: [flag Great Britain]", play.Run("key Escape\nwait 1\nshow"));
        Assert.Contains("OnePlayer: [1 player]", play.Run("key Escape\nwait 1\nshow"));
        // On the mode panel Escape asks to quit; options can still be opened over that prompt.
        Assert.Contains("QuitText: DO YOU WANT TO QUIT?", play.Run("key Escape\nclick UIMainMenu.ButtonShowOptions\nshow"));
        // Escape closes the quit prompt before the options popup.
        screen = play.Run("key Escape\nshow");
        Assert.DoesNotContain("QuitText", screen);
        Assert.Contains("Sound: [sound on]", screen);
        // Two more Escapes close the options, then ask to quit again.
        Assert.Contains("QuitText", play.Run("key Escape\nkey Escape\nshow"));
        Assert.False(Application.IsQuitRequested);
        play.Run("click UIQuitPopUp.ButtonQuit");
        // Quitting is only requested from the quit popup's button.
        Assert.True(Application.IsQuitRequested);
    }

    [Fact]
    public void TheUnpaidStoreLeavesEverythingLockedAndThePaidOneUnlocksRemovesAdsAndRestores()
    {
        // Opens options and remove-ads, buys, restores, waits, then closes twice to leave the
        // popup and the options.
        const string removeAds = Menu + "ButtonShowOptions\n" + Options + "ButtonShowRemoveAds\n" + Options + "ButtonBuyRemoveAds\n" + Options + "ButtonRestorePurchases\nwait 1\nrepeat 2 click UIMainMenu.ButtonCloseOptions";
        // Opens and buys the selected event, shows, then opens and buys unlock-all and shows
        // again.
        const string unlock = Events + "ButtonUnlockDiscipline\n" + Events + "ButtonBuySelectedDiscipline\nshow\nwait 1\n" + Events + "ButtonUnlockAll\n" + Events + "ButtonBuyUnlockAll\nwait 1\nshow";
        Play play = AtEvents();
        string screen = play.Run(removeAds + "\n" + Events + "ButtonNextDiscipline\n" + unlock);
        Assert.Contains("UnlockDisciplinePrice: GET $0.99", screen);
        Assert.Contains("LoaderText: PLEASE WAIT...", screen);
        Assert.Contains("UnlockAllPrice: GET $2.99", screen);
        // The loader text appears exactly once in the combined output.
        Assert.Equal(1, screen.Split("LoaderText").Length - 1);
        Assert.Contains("LockedInfoText: REACH LEVEL 2", screen);
        // An unpaid store answer leaves the event, unlock-all and ads all as they were.
        Assert.False(Prefs.IsDisciplineUnlocked(Discipline.Hurdles) || Prefs.GetBool("AllUnlocked") || Prefs.GetBool("AdsRemoved"));
        try
        {
            // The paid answer is switched on only inside try, and finally switches it off again
            // even if an assert fails.
            Billing.AppStore.AnswerPaid = true;
            screen = play.Run(Events + "ButtonUnlockDiscipline\n" + Events + "ButtonBuySelectedDiscipline\nwait 1\nshow");
            // Buying the locked event opens it with its 40.000s best and removes the unlock offer.
            Assert.Contains("BestInfo: BEST: 40.000s", screen);
            Assert.DoesNotContain("UnlockDisciplineText", screen);
            screen = play.Run(Events + "ButtonUnlockAll\n" + Events + "ButtonBuyUnlockAll\nwait 1\n" + Events + "ButtonNextDiscipline\n" + removeAds + "\n" + Menu + "ButtonShowOptions\nshow");
            Assert.Contains("BestInfo: BEST: 60.000s", screen);
            Assert.DoesNotContain("UnlockAll", screen);
            // With ads removed, Rate takes the place of RemoveAds in the options.
            Assert.Contains("Rate: [rate]", screen);
            Assert.DoesNotContain("RemoveAds", screen);
            Assert.True(Prefs.IsDisciplineUnlocked(Discipline.MiddleDistanceRunning) && Prefs.GetBool("AdsRemoved"));
        }
        finally
        {
            Billing.AppStore.AnswerPaid = false;
        }
        // A save wiped in the same run gets the purchases back from the store.
        Prefs.SetBool("AdsRemoved", false);
        Prefs.SetBool("AllUnlocked", false);
        Prefs.SetBool("Unlocked_PoleVault", false);
        play.Run(removeAds);
        // Restore brings back both the pole vault unlock and ad removal.
        Assert.True(Prefs.IsDisciplineUnlocked(Discipline.PoleVault) && Prefs.GetBool("AdsRemoved"));
        Assert.DoesNotContain("UnlockAll", play.Show());
    }

    [Fact]
    public void TheLockerOpensOnTheThirdReleaseAndTheLittleMenRunEveryFortyEightSeconds()
    {
        Play play = new Play();
        // Two press-and-release cycles, then a third press: the doors show knocked but no jaguar
        // yet.
        string screen = play.Run("repeat 2 down Locker; up Locker\nshow\ndown Locker\nshow");
        Assert.Contains("LockerDoors: [locker doors]\n", screen);
        Assert.Contains("LockerDoors: [locker doors knocked]", screen);
        Assert.DoesNotContain("LockerJaguar", screen);
        // The jaguar appears on the third release.
        Assert.Contains("LockerJaguar: [jaguar]", play.Run("up Locker\nshow"));

        play = new Play();
        Assert.DoesNotContain("LittleMan", play.Run("wait 4.9\nshow"));
        // The little men first appear between 4.9 and 5.9 seconds.
        Assert.Contains("LittleMan6: [little man]", play.Run("wait 1\nshow"));
        Assert.Contains("LittleMan", play.Run("wait 17\nshow"));
        // They are gone by 23.9 and still absent at 52.9.
        Assert.DoesNotContain("LittleMan", play.Run("wait 1\nshow\nwait 29\nshow"));
        // They are back by 53.9, 48 seconds after 5.9.
        Assert.Contains("LittleMan", play.Run("wait 1\nshow"));
    }
}
