/*
 * Tests the pole vault through the Play helper: each test starts a fresh game, enters the event
 * from the menu and drives it with host commands, then checks the printed screen and the live
 * components. Vault is the attempt routine the tests share. It confirms the bar with OK, taps
 * until the jump meter starts to fill, steps frames until the fill stops rising, then presses Jump
 * at that peak or a set delay after it, and waits for the table or the results. BarY and PoleFell
 * read the bar's height and the pole's animator state, so tests can see what a failed vault
 * knocked down. Between attempts, tests call Play.Next to leave the table.
 */
using UnityEngine;
using Xunit;

public class PoleVaultTests
{
    /// <summary>
    /// Found again on every call rather than cached, so each read sees the pole vault UI that is
    /// live at that moment.
    /// </summary>
    private static UIPoleVault Ui() => Object.FindObjectOfType<UIPoleVault>();

    /// <summary>
    /// OK, then alternate taps until the vaulter plants the pole and the meter climbs; JUMP at its
    /// peak plus `late` seconds (null: no jump); the table (or the results) when the attempt ends.
    /// </summary>
    private static string Vault(Play play, float? late = 0f)
    {
        play.Run("wait 1.2\nclick UIPoleVault.OkButton");
        // One pair of taps per pass, about 0.1 s at 0.05 s gaps, until the meter's fill leaves
        // zero; the cap of 80 passes, roughly 8 s, ends the loop for a run that never gets there.
        for (int i = 0; i < 80 && Ui().speedJumpP1.fillAmount == 0f; i++)
        {
            play.Tap(1, 0.05f);
        }
        // Steps 0.016 s frames while the fill keeps rising, and stops on the first frame that is
        // no higher than the one before, which is just past the peak.
        for (float last = -1f; Ui().speedJumpP1.fillAmount > last;)
        {
            last = Ui().speedJumpP1.fillAmount;
            play.Run("wait 0.016");
        }
        // A null delay skips Jump, so the attempt runs out on its own; the tests use 0.2 s late to
        // make a vault fail.
        if (late != null)
        {
            play.Run("wait " + late.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\ndown Jump\nup Jump");
        }
        // Either the table's TapToContinue appears or, after a last attempt, the game is over; 10
        // s bounds the wait.
        play.WaitUntil(() => Ui().TapToContinue.activeSelf || GameOver.Instance.IsGameOver, 10);
        return play.Show();
    }

    /// <summary>
    /// Height of the bar itself, the first child of its holder, which sits lower once the bar has
    /// fallen.
    /// </summary>
    private static float BarY() => Ui().BarHolder.transform.GetChild(0).position.y;

    private static bool PoleFell() => Ui().poleAnimator.GetCurrentAnimatorStateInfo(0).IsName("PoleFall");

    [Fact]
    public void ThePoleVaultComesAfter800mWrapsToSprintAndIsUnlockedOnlyByAPaidPurchase()
    {
        Play play = new Play();
        Prefs.SetInt("LastDiscipline", (int)Discipline.MiddleDistanceRunning);
        play.Menu(false);
        string screen = play.Run("click UIPanelSelectDiscipline.ButtonNextDiscipline\nshow");
        Assert.Contains("DisciplineName: POLE VAULT", screen);
        Assert.Contains("REACH LEVEL 9 TO UNLOCK.", screen);
        Assert.Contains("DisciplineName: 100 M", play.Run("click UIPanelSelectDiscipline.ButtonNextDiscipline\nshow"));
        Assert.Contains("DisciplineName: POLE VAULT", play.Run("click UIPanelSelectDiscipline.ButtonPrevDiscipline\nshow"));
        play.Run("click UIPanelSelectDiscipline.ButtonUnlockDiscipline\nclick UIPanelSelectDiscipline.ButtonBuySelectedDiscipline\nwait 1");
        Assert.False(Prefs.IsDisciplineUnlocked(Discipline.PoleVault));
        Assert.Contains("Padlock: [padlock]", play.Show());
        // The finally puts AnswerPaid back, so later tests in the same process get unpaid answers
        // again even if an assert here fails.
        try
        {
            Billing.AppStore.AnswerPaid = true;
            screen = play.Run("click UIPanelSelectDiscipline.ButtonBuySelectedDiscipline\nwait 1\nshow");
        }
        finally
        {
            Billing.AppStore.AnswerPaid = false;
        }
        // Only the paid answer unlocks it; the panel then shows a best of 4.00m and drops the
        // unlock text.
        Assert.True(Prefs.IsDisciplineUnlocked(Discipline.PoleVault));
        Assert.Contains("BestInfo: BEST: 4.00m", screen);
        Assert.DoesNotContain("UnlockDisciplineText", screen);
        // The tutorial's Play is needed because no pole vault game has been played in this save.
        screen = play.Run("click UIPanelSelectDiscipline.ButtonPlaySelectedDiscipline\nclick UITutorial.ButtonPlay\nwait 1\nshow");
        Assert.Contains("scenes: PoleVault, Overlay", screen);
        Assert.Contains("Attempt: ATTEMPT 1", screen);
    }

    [Fact]
    public void TheBarIsSetUpDownAndHeldBeforeOk()
    {
        Play play = new Play();
        play.Enter(Discipline.PoleVault);
        string screen = play.Run("wait 1\nshow");
        Assert.Contains("BarHeight: 6.00 m", screen);
        Assert.DoesNotContain("HeightP1", screen);
        // One press raises the bar 0.10 m; holding HeightUp 1.1 s brings it to 6.80 m, and holding
        // HeightDown 2 s stops at 4.00 m.
        screen = play.Run("down HeightUp\nup HeightUp\nshow");
        Assert.Contains("BarHeight: 6.10 m", screen);
        float low = BarY();
        screen = play.Run("down HeightUp\nwait 1.1\nup HeightUp\nshow");
        Assert.Contains("BarHeight: 6.80 m", screen);
        Assert.True(BarY() > low);
        Assert.Equal(0f, Ui().BarHolder.transform.position.z);
        screen = play.Run("down HeightDown\nwait 2\nup HeightDown\nshow");
        Assert.Contains("BarHeight: 4.00 m", screen);
        screen = play.Run("click UIPoleVault.OkButton\nshow");
        Assert.Contains("HeightP1: 4.00 m", screen);
        Assert.DoesNotContain("BarHeight", screen);
        Assert.DoesNotContain("JumpSlider", screen);
        // After OK the bar readout becomes HeightP1; the speed gauge follows the taps, and more
        // tapping brings up the jump slider at 0.00.
        play.Tap(5, 0.05f);
        Play.ShowsSpeed(Ui().speedometerFillP1, Object.FindObjectOfType<PlayerControllerPoleVault>());
        play.Tap(25, 0.05f);
        Assert.Contains("JumpSlider: <0.00>", play.Show());
    }

    [Fact]
    public void AClearedVaultScoresTheBarsHeightAndAFailedOneScoresXAndDropsThePoleAndTheBar()
    {
        Play play = new Play();
        play.Enter(Discipline.PoleVault);
        string screen = Vault(play);
        Assert.Equal(6f, Object.FindObjectOfType<PlayerControllerPoleVault>().result);
        Assert.Contains("Row1Name: PLAYER 1", screen);
        Assert.Contains("Row1Attempt1: 6", screen);
        Assert.False(PoleFell());
        // For the 6.00 m bar: 0.3 + 0.2 × 2 / 5.9 ≈ 0.368, against 0.3 once the bar has fallen.
        Assert.Equal(0.3f + 0.2f * 2f / 5.9f, BarY(), 3);
        play.Next();
        screen = Vault(play, 0.2f);
        Assert.Contains("Judge: STEPPED OVER!", screen);
        Assert.Contains("Row1Attempt2: X", screen);
        // The extra second lets the pole reach its PoleFall state after the judge's call.
        play.Run("wait 1");
        Assert.True(PoleFell());
        Assert.Equal(0.3f, BarY(), 3);
        play.Next();
        // With no jump at all the result is -1 and the pole still falls.
        Vault(play, null);
        Assert.Equal(-1f, Object.FindObjectOfType<PlayerControllerPoleVault>().result);
        Assert.True(PoleFell());
    }

    [Fact]
    public void AJumpPassesWhileTheMetersHeightReachesTheBarsSweetSpotOrIsWithinAHairOfIt()
    {
        Play play = new Play();
        play.Enter(Discipline.PoleVault);
        // The lowest bar (4.00 m) passes on the tolerance with an empty meter, 4.40 m does not; a
        // jump at the meter's peak clears 6.50 m.
        const string lowest = "wait 1\ndown HeightDown\nwait 2\nup HeightDown";
        // Each tuple is bar setup, jump delay and expected result. The setups assume a 6.00 m
        // starting bar, so the third's five 0.10 m presses give 6.50 m, and -1 is the failed
        // score.
        foreach ((string bar, float? late, float result) in new[] { (lowest, 0.55f, 4f), (lowest + "\nrepeat 4 down HeightUp; up HeightUp", 0.55f, -1f), ("wait 1\nrepeat 5 down HeightUp; up HeightUp", 0f, 6.5f) })
        {
            play.Run(bar);
            Vault(play, late);
            Assert.Equal(result, Object.FindObjectOfType<PlayerControllerPoleVault>().result);
            play.Next();
        }
    }

    [Fact]
    public void ThreeVaultsEndOnTheResultsWithTheTableAndTwoPlayersTakeTurns()
    {
        Play play = new Play();
        play.Enter(Discipline.PoleVault);
        Vault(play);
        play.Next();
        Vault(play, 0.2f);
        play.Next();
        Vault(play, 0.2f);
        string screen = play.Results();
        Assert.Contains("ResultsDiscipline: POLE VAULT", screen);
        Assert.Contains("Best: 6.00m", screen);
        Assert.Contains("Row1Name: PLAYER 1", screen);
        Assert.Contains("Row1Attempt1: 6", screen);
        Assert.Contains("Row1Attempt3: X", screen);
        // Only the cleared 6.00 m counts as the saved best; Collect brings up the results buttons
        // before Home is clicked.
        Assert.Equal(6f, Prefs.GetBest(Discipline.PoleVault));
        play.Collect();
        Assert.Contains("scenes: MainMenu", play.Run("click UIGameOver.ButtonHome\nwait 1\nshow"));

        play = new Play();
        // With two players the attempts alternate: even turns are player 1 jumping at the peak,
        // odd turns player 2 jumping 0.2 s late, so player 2's first attempt is X.
        play.Enter(Discipline.PoleVault, true);
        for (int i = 0; i < 6; i++)
        {
            Assert.Contains(i % 2 == 0 ? "HeightP1" : "HeightP2", Vault(play, i % 2 == 0 ? 0f : 0.2f));
            // No Next after the sixth attempt, since the results follow it.
            if (i < 5)
            {
                play.Next();
            }
        }
        screen = play.Results();
        Assert.Contains("Row1Name: PLAYER 1", screen);
        Assert.Contains("Row2Name: PLAYER 2", screen);
        Assert.Contains("Row2Attempt1: X", screen);
    }
}
