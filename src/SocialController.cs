/*
 * Connects the game to Google Play Games through Unity's Social API. It signs the player in,
 * reports each discipline's best value to a leaderboard, unlocks mastery achievements and opens
 * the leaderboard and achievement screens. One instance survives scene loads, and its Awake must
 * run first, because PlayGamesPlatform.Activate is what lets the later casts of Social.Active to
 * PlayGamesPlatform work. A CancelledLogin preference, set when an automatic sign-in fails and
 * cleared on any successful one, decides whether the next launch tries to sign in by itself. The
 * update methods skip reporting when no one is signed in, while the screen methods try a sign-in
 * first.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
public class SocialController : MonoBehaviour
{
    /// <summary>
    /// Platform IDs for the eight disciplines' leaderboards, five mastery-tier achievements per
    /// discipline and two all-round achievements; the methods below map Discipline values onto
    /// them.
    /// </summary>
    private const string LEADERBOARD_ID_SPRINT = "<leaderboard-id-sprint>";
    private const string LEADERBOARD_ID_WEIGHTLIFTING = "<leaderboard-id-weightlifting>";
    private const string LEADERBOARD_ID_JAVELIN = "<leaderboard-id-javelin>";
    private const string LEADERBOARD_ID_SWIMMING = "<leaderboard-id-swimming>";
    private const string LEADERBOARD_ID_HURDLES = "<leaderboard-id-hurdles>";
    private const string LEADERBOARD_ID_LONGJUMP = "<leaderboard-id-longjump>";
    private const string ACHIEVEMENT_ID_DASH_1 = "<achievement-id-dash-1>";
    private const string ACHIEVEMENT_ID_DASH_2 = "<achievement-id-dash-2>";
    private const string ACHIEVEMENT_ID_DASH_3 = "<achievement-id-dash-3>";
    private const string ACHIEVEMENT_ID_DASH_4 = "<achievement-id-dash-4>";
    private const string ACHIEVEMENT_ID_DASH_5 = "<achievement-id-dash-5>";
    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_1 = "<achievement-id-weightlifting-1>";
    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_2 = "<achievement-id-weightlifting-2>";
    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_3 = "<achievement-id-weightlifting-3>";
    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_4 = "<achievement-id-weightlifting-4>";
    private const string ACHIEVEMENT_ID_WEIGHTLIFTING_5 = "<achievement-id-weightlifting-5>";
    private const string ACHIEVEMENT_ID_SWIMMING_1 = "<achievement-id-swimming-1>";
    private const string ACHIEVEMENT_ID_SWIMMING_2 = "<achievement-id-swimming-2>";
    private const string ACHIEVEMENT_ID_SWIMMING_3 = "<achievement-id-swimming-3>";
    private const string ACHIEVEMENT_ID_SWIMMING_4 = "<achievement-id-swimming-4>";
    private const string ACHIEVEMENT_ID_SWIMMING_5 = "<achievement-id-swimming-5>";
    private const string ACHIEVEMENT_ID_JAVELIN_1 = "<achievement-id-javelin-1>";
    private const string ACHIEVEMENT_ID_JAVELIN_2 = "<achievement-id-javelin-2>";
    private const string ACHIEVEMENT_ID_JAVELIN_3 = "<achievement-id-javelin-3>";
    private const string ACHIEVEMENT_ID_JAVELIN_4 = "<achievement-id-javelin-4>";
    private const string ACHIEVEMENT_ID_JAVELIN_5 = "<achievement-id-javelin-5>";
    private const string ACHIEVEMENT_ID_HURDLES_1 = "<achievement-id-hurdles-1>";
    private const string ACHIEVEMENT_ID_HURDLES_2 = "<achievement-id-hurdles-2>";
    private const string ACHIEVEMENT_ID_HURDLES_3 = "<achievement-id-hurdles-3>";
    private const string ACHIEVEMENT_ID_HURDLES_4 = "<achievement-id-hurdles-4>";
    private const string ACHIEVEMENT_ID_HURDLES_5 = "<achievement-id-hurdles-5>";
    private const string ACHIEVEMENT_ID_LONGJUMP_1 = "<achievement-id-longjump-1>";
    private const string ACHIEVEMENT_ID_LONGJUMP_2 = "<achievement-id-longjump-2>";
    private const string ACHIEVEMENT_ID_LONGJUMP_3 = "<achievement-id-longjump-3>";
    private const string ACHIEVEMENT_ID_LONGJUMP_4 = "<achievement-id-longjump-4>";
    private const string ACHIEVEMENT_ID_LONGJUMP_5 = "<achievement-id-longjump-5>";
    private const string ACHIEVEMENT_ID_SPORTSHERO = "<achievement-id-sportshero>"; 
    
    private const string LEADERBOARD_ID_ROWING = "<leaderboard-id-rowing>";
    private const string LEADERBOARD_ID_800M = "<leaderboard-id-800m>";

    private const string ACHIEVEMENT_ID_ROWING_1 = "<achievement-id-rowing-1>";
    private const string ACHIEVEMENT_ID_ROWING_2 = "<achievement-id-rowing-2>";
    private const string ACHIEVEMENT_ID_ROWING_3 = "<achievement-id-rowing-3>";
    private const string ACHIEVEMENT_ID_ROWING_4 = "<achievement-id-rowing-4>";
    private const string ACHIEVEMENT_ID_ROWING_5 = "<achievement-id-rowing-5>";
    private const string ACHIEVEMENT_ID_800M_1 = "<achievement-id-800m-1>";
    private const string ACHIEVEMENT_ID_800M_2 = "<achievement-id-800m-2>";
    private const string ACHIEVEMENT_ID_800M_3 = "<achievement-id-800m-3>";
    private const string ACHIEVEMENT_ID_800M_4 = "<achievement-id-800m-4>";
    private const string ACHIEVEMENT_ID_800M_5 = "<achievement-id-800m-5>";
    private const string ACHIEVEMENT_ID_SPORTSHERO2 = "<achievement-id-sportshero2>";

    /// <summary>
    /// Set by the first Awake; the object it points to is kept across scene loads.
    /// </summary>
    public static SocialController Instance;

    /// <summary>
    /// A duplicate instance destroys its own object and stops there, so Activate and the sign-in
    /// attempt run once.
    /// </summary>
    void Awake()
    {
        if (Instance != null) {
            GameObject.Destroy(gameObject);
            return;
        }
        else {
            Instance = this;
            // Keeps this object alive when scenes change, so later scenes reach the same
            // controller through Instance.
            DontDestroyOnLoad(gameObject);
        }
        // Makes Play Games the active Social platform; the PlayGamesPlatform casts in the Show
        // methods depend on it.
        PlayGamesPlatform.Activate();
        // Signs in automatically only when not already signed in and the last automatic attempt
        // did not fail.
        if (!Social.localUser.authenticated && !Prefs.GetBool("CancelledLogin")) {
            Auth();
        }
    }
   void InitGameCircle ()
   {
   }
    private void Auth()
    {
        // Success clears CancelledLogin; failure shows a toast and sets it, so later launches skip
        // the automatic sign-in until a manual one succeeds.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Prefs.SetBool("CancelledLogin", false);
            }
            else
            {
                Debug.Log("You've failed to log in");
                ShowNativeAuthError();
                Prefs.SetBool("CancelledLogin", true);
            }
        });
    }

    private void ShowNativeAuthError()
    {
        // Shows a short native message; each failed sign-in path in this class calls it.
        UnityAndroidExtras.instance.makeToast("Failed to sign in. Please check your network connection and try again", 1);
    }

    /// <summary>
    /// Reads the saved best for the discipline and scales it to a whole number, because leaderboard
    /// scores are longs, then reports it. Calls made while signed out only log.
    /// </summary>
    public void UpdateLeaderbaord(Discipline disc)
    {
        if (Social.localUser.authenticated)
        {
            // toReport is set by every case before use, since the default case returns.
            long toReport = 0;
            string leaderboardID = "";
            switch (disc)
            {
                case Discipline.Sprint:
                    leaderboardID = LEADERBOARD_ID_SPRINT;
                    // Scaled by 1000 before rounding, as are Swimming, Hurdles, Rowing and
                    // MiddleDistanceRunning: a best of 10.5234 reports 10523.
                    toReport = Mathf.RoundToInt(Prefs.GetBest(disc)*1000);
                    break;
                case Discipline.Weightlifting:
                    leaderboardID = LEADERBOARD_ID_WEIGHTLIFTING;
                    // Weightlifting is only rounded, so 152.6 reports 153.
                    toReport = Mathf.RoundToInt(Prefs.GetBest(disc));
                    break;
                case Discipline.Javelin:
                    leaderboardID = LEADERBOARD_ID_JAVELIN;
                    // Javelin and LongJump keep two decimals: 7.856 × 100 = 785.6, reported as
                    // 786.
                    toReport = Mathf.RoundToInt(Prefs.GetBest(disc)*100);
                    break;
                case Discipline.Swimming:
                    leaderboardID = LEADERBOARD_ID_SWIMMING;
                    toReport = Mathf.RoundToInt(Prefs.GetBest(disc)*1000);
                    break;
                case Discipline.Hurdles:
                    leaderboardID = LEADERBOARD_ID_HURDLES;
                    toReport = Mathf.RoundToInt(Prefs.GetBest(disc)*1000);
                    break;
                case Discipline.LongJump:
                    leaderboardID = LEADERBOARD_ID_LONGJUMP;
                    toReport = Mathf.RoundToInt(Prefs.GetBest(disc)*100);
                    break;
                case Discipline.Rowing:
                    leaderboardID = LEADERBOARD_ID_ROWING;
                    toReport = Mathf.RoundToInt(Prefs.GetBest(disc)*1000);
                    break;
                case Discipline.MiddleDistanceRunning:
                    leaderboardID = LEADERBOARD_ID_800M;
                    toReport = Mathf.RoundToInt(Prefs.GetBest(disc)*1000);
                    break;
                // Any other discipline returns without reporting anything.
                default:
                    return;
            }
            Debug.Log("Reporting scores to leaderboard");
            ReportScore(toReport, leaderboardID);
        }
        else
        {
            Debug.Log("Cannot report score to leaderboard. User not authenticated");
        }
        
    }

    public void UpdateAchievements(Discipline disc)
    {
        if (Social.localUser.authenticated)
        {
            Debug.Log("user authenticated, checking achievements!");
            // Read once and used by both the all-round check and the tier ladder below.
            int mastery = Prefs.GetMasteryLevel(disc);
            // The first all-round achievement needs level 5 in the given discipline and in Sprint,
            // Weightlifting, Javelin, Hurdles, LongJump and Swimming; Rowing and
            // MiddleDistanceRunning are not part of this check.
            if (mastery >= 5 && Prefs.GetMasteryLevel(Discipline.Sprint) >= 5 && Prefs.GetMasteryLevel(Discipline.Weightlifting) >= 5 && Prefs.GetMasteryLevel(Discipline.Javelin) >= 5 && Prefs.GetMasteryLevel(Discipline.Hurdles) >= 5 && Prefs.GetMasteryLevel(Discipline.LongJump) >= 5 && Prefs.GetMasteryLevel(Discipline.Swimming) >= 5)
            {
                UnlockAchievement(ACHIEVEMENT_ID_SPORTSHERO);
                // Checked only after the first passes, and needs level 6 in all eight disciplines,
                // so with every level at 6 both achievements unlock in one call.
                if (Prefs.GetMasteryLevel(Discipline.Sprint) >= 6 && Prefs.GetMasteryLevel(Discipline.Weightlifting) >= 6 && Prefs.GetMasteryLevel(Discipline.Javelin) >= 6 && Prefs.GetMasteryLevel(Discipline.Hurdles) >= 6 && Prefs.GetMasteryLevel(Discipline.LongJump) >= 6 && Prefs.GetMasteryLevel(Discipline.Swimming) >= 6 && Prefs.GetMasteryLevel(Discipline.Rowing) >= 6 && Prefs.GetMasteryLevel(Discipline.MiddleDistanceRunning) >= 6)
                {
                    UnlockAchievement(ACHIEVEMENT_ID_SPORTSHERO2);
                }
            }

            // Each case unlocks every tier up to the mastery level, highest first: mastery 3
            // reports tiers 3, 2 and 1, and any level of 5 or more reports all five. Tiers already
            // unlocked are reported again on each call; other disciplines unlock no tier.
            switch (disc)
            {
                case Discipline.Sprint:
                    if (mastery >= 5)
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_5);
                    if (mastery >= 4)
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_4);
                    if (mastery >= 3)
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_3);
                    if (mastery >= 2)
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_2);
                    if (mastery >= 1)
                        UnlockAchievement(ACHIEVEMENT_ID_DASH_1);
                    break;
                case Discipline.Weightlifting:
                    if (mastery >= 5)
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_5);
                    if (mastery >= 4)
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_4);
                    if (mastery >= 3)
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_3);
                    if (mastery >= 2)
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_2);
                    if (mastery >= 1)
                        UnlockAchievement(ACHIEVEMENT_ID_WEIGHTLIFTING_1);
                    break;
                case Discipline.Swimming:
                    if (mastery >= 5)
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_5);
                    if (mastery >= 4)
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_4);
                    if (mastery >= 3)
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_3);
                    if (mastery >= 2)
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_2);
                    if (mastery >= 1)
                        UnlockAchievement(ACHIEVEMENT_ID_SWIMMING_1);
                    break;
                case Discipline.Javelin:
                    if (mastery >= 5)
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_5);
                    if (mastery >= 4)
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_4);
                    if (mastery >= 3)
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_3);
                    if (mastery >= 2)
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_2);
                    if (mastery >= 1)
                        UnlockAchievement(ACHIEVEMENT_ID_JAVELIN_1);
                    break;
                case Discipline.Hurdles:
                    if (mastery >= 5)
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_5);
                    if (mastery >= 4)
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_4);
                    if (mastery >= 3)
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_3);
                    if (mastery >= 2)
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_2);
                    if (mastery >= 1)
                        UnlockAchievement(ACHIEVEMENT_ID_HURDLES_1);
                    break;
                case Discipline.LongJump:
                    if (mastery >= 5)
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_5);
                    if (mastery >= 4)
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_4);
                    if (mastery >= 3)
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_3);
                    if (mastery >= 2)
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_2);
                    if (mastery >= 1)
                        UnlockAchievement(ACHIEVEMENT_ID_LONGJUMP_1);
                    break;
                
                case Discipline.Rowing:
                    if (mastery >= 5)
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_5);
                    if (mastery >= 4)
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_4);
                    if (mastery >= 3)
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_3);
                    if (mastery >= 2)
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_2);
                    if (mastery >= 1)
                        UnlockAchievement(ACHIEVEMENT_ID_ROWING_1);
                    break;
                case Discipline.MiddleDistanceRunning:
                    if (mastery >= 5)
                        UnlockAchievement(ACHIEVEMENT_ID_800M_5);
                    if (mastery >= 4)
                        UnlockAchievement(ACHIEVEMENT_ID_800M_4);
                    if (mastery >= 3)
                        UnlockAchievement(ACHIEVEMENT_ID_800M_3);
                    if (mastery >= 2)
                        UnlockAchievement(ACHIEVEMENT_ID_800M_2);
                    if (mastery >= 1)
                        UnlockAchievement(ACHIEVEMENT_ID_800M_1);
                    break;
            }
        }
    }

    /// <summary>
    /// Public and unchecked; UpdateAchievements calls it only after confirming sign-in.
    /// </summary>
    public void UnlockAchievement(string achievementID)
    {
        // The catch covers exceptions thrown by the call itself, not a failure reported later
        // through the callback.
        try
        {
            // Progress of 100 marks the achievement fully unlocked; the callback only logs the
            // outcome.
            Social.ReportProgress(achievementID, 100, (bool result) =>
            {
                if (result)
                    Debug.Log("Successfully reported achievement progress " + achievementID);
                else
                    Debug.Log("Failed to report achievement " + achievementID);
            });
        }
        catch (Exception e)
        {
            Debug.LogWarning("ACHIEVEMENT REPORT ERROR: " + e.Message);
        }
    }

    /// <summary>
    /// Public, so a raw score can be sent to any leaderboard ID without the sign-in check
    /// UpdateLeaderbaord makes.
    /// </summary>
    public void ReportScore(long score, string leaderboardID)
    {
        try
        {
            Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
            // The callback captures score so the log shows the value that was sent.
            Social.ReportScore(score, leaderboardID, (bool success) => {
                Debug.Log(success ? "Reported score successfully" : "Failed to report score");
                Debug.Log("Reported Score: " + score);
            });
        }
        catch (Exception e)
        {
            Debug.LogWarning("LEADERBOARD REPORT ERROR: " + e.Message);
        }
    }

    public void ShowLeaderboard()
    {
        // Signed-in players see the all-leaderboards screen at once; otherwise a sign-in is
        // attempted regardless of CancelledLogin.
        if (Social.localUser.authenticated)
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
        else
        {
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Prefs.SetBool("CancelledLogin", false);
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
                }
                else
                {
                    // Unlike Auth, a failed sign-in here leaves CancelledLogin unchanged.
                    ShowNativeAuthError();
                }
            });
        }

    }

    public void ShowLeaderboard(Discipline disc)
    {
        // The Sprint default is overwritten by every case; unknown disciplines return before any
        // sign-in.
        string leaderboardID = LEADERBOARD_ID_SPRINT;
        switch (disc)
        {
            case Discipline.Sprint:
                leaderboardID = LEADERBOARD_ID_SPRINT;
                break;
            case Discipline.Weightlifting:
                leaderboardID = LEADERBOARD_ID_WEIGHTLIFTING;
                break;
            case Discipline.Javelin:
                leaderboardID = LEADERBOARD_ID_JAVELIN;
                break;
            case Discipline.Swimming:
                leaderboardID = LEADERBOARD_ID_SWIMMING;
                break;
            case Discipline.Hurdles:
                leaderboardID = LEADERBOARD_ID_HURDLES;
                break;
            case Discipline.LongJump:
                leaderboardID = LEADERBOARD_ID_LONGJUMP;
                break;
            case Discipline.Rowing:
                leaderboardID = LEADERBOARD_ID_ROWING;
                break;
            case Discipline.MiddleDistanceRunning:
                leaderboardID = LEADERBOARD_ID_800M;
                break;
            default:
                return;
        }
        if (Social.localUser.authenticated)
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
        else
        {
            // leaderboardID is captured by the callback, so the chosen board opens after a
            // successful sign-in.
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Prefs.SetBool("CancelledLogin", false);
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
                }
                else
                {
                    ShowNativeAuthError();
                }
            });
        }
    }

    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
            ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        else
        {
            // Same sign-in fallback as ShowLeaderboard, opening the achievements screen instead.
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    Prefs.SetBool("CancelledLogin", false);
                    ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
                }
                else
                {
                    ShowNativeAuthError();
                }
            });
        }

    }

    public void LogIn()
    {
        // Manual sign-in clears CancelledLogin on success, so automatic sign-in resumes on later
        // launches; failure only logs and shows the toast.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                Debug.Log("You've logged in");
                Prefs.SetBool("CancelledLogin", false);
            }
            else
            {
                Debug.Log("You've failed to log in");
                ShowNativeAuthError();
            }
        });
    }

    public void LogOut()
    {
        // Signs out without touching CancelledLogin, so the next launch may sign in automatically
        // again.
        PlayGamesPlatform.Instance.SignOut();
    }
}
