/*
 * Seeds persisted prefs the first time the game runs and applies a later one-time update. Awake
 * checks two stored flags. The first block turns sound on, stores starting bests, sets level 1
 * with the sprint unlocked and picks both players' countries from the device language. The second
 * block adds bests for three more disciplines and reports progress to Unity Analytics. Each flag
 * is set only after its steps run, so a fresh install runs both blocks in the same Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
public class FirstLaunchSettings : MonoBehaviour
{
    private void Awake() 
    {
        // The flag is written last, so if any step before it throws, the whole block runs again on
        // the next launch.
        if (!Prefs.GetBool("FLS"))
        {
            EnableAudio();
            SetBests();
            UnlockFirstDiscipline();
            SetPlayerToLanguage();
            Prefs.SetBool("FLS", true);
        }
        // Kept apart from the first flag so that installs which already passed the first block
        // still get the added bests and the report, once.
        if (!Prefs.GetBool("FLSU1"))
        {
            SetBestsUpdate();
            SendAnalyticsStuff();
            Prefs.SetBool("FLSU1", true);
        }
    }
    /// <summary>
    /// Sends one event with the level, the total games and the per-discipline counts for six
    /// disciplines; the three disciplines added in SetBestsUpdate are not in it.
    /// </summary>
    private void SendAnalyticsStuff()
    {
        // Values are boxed into an object dictionary, the parameter form that Unity Analytics
        // custom events take.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("level", Prefs.GetInt("Level"));
        parameters.Add("games_played", Prefs.GetInt("GamesPlayed"));
        parameters.Add("games_played_100m", Prefs.GetGamesPlayed(Discipline.Sprint));
        parameters.Add("games_played_wl", Prefs.GetGamesPlayed(Discipline.Weightlifting));
        parameters.Add("games_played_jav", Prefs.GetGamesPlayed(Discipline.Javelin));
        parameters.Add("games_played_sw", Prefs.GetGamesPlayed(Discipline.Swimming));
        parameters.Add("games_played_hur", Prefs.GetGamesPlayed(Discipline.Hurdles));
        parameters.Add("games_played_lj", Prefs.GetGamesPlayed(Discipline.LongJump));
        Analytics.CustomEvent("first_launch_update", parameters);
    }
    private void EnableAudio()
    {
        //Set audio on
        Prefs.SetBool("AudioSound", true);
    }
    /// <summary>
    /// These starting bests are the marks to beat. GameOver's high-score check compares each new
    /// result against the stored value, wanting a higher result for technical disciplines and a
    /// lower one for the rest.
    /// </summary>
    private void SetBests()
    {
        Prefs.SetBest(Discipline.Sprint,30f);
        Prefs.SetBest(Discipline.Hurdles,40f);
        Prefs.SetBest(Discipline.LongJump,3f);
        Prefs.SetBest(Discipline.Swimming,60f);
        Prefs.SetBest(Discipline.Weightlifting,10f);
        Prefs.SetBest(Discipline.Javelin,10f);
    }
    /// <summary>
    /// Stored bests for three disciplines that the first block does not cover.
    /// </summary>
    private void SetBestsUpdate()
    {
        Prefs.SetBest(Discipline.MiddleDistanceRunning, 500f);
        Prefs.SetBest(Discipline.Rowing, 240f);
        Prefs.SetBest(Discipline.PoleVault, 4f);
    }
    /// <summary>
    /// Level 1 matches what ExperienceController falls back to when the stored level is 0.
    /// </summary>
    private void UnlockFirstDiscipline()
    {
        Prefs.SetInt("Level", 1);
        // Sprint is the only discipline unlocked here; further ones come from
        // ExperienceController.LevelUp as levels are gained.
        Prefs.UnlockDiscipline(Discipline.Sprint);
    }
    private void SetPlayerToLanguage()
    {
        // Both player country keys get the same value, stored as the Country enum's int so that
        // GameOver can cast it back to Country.
        SystemLanguage systemLanguage = Application.systemLanguage;
        switch (systemLanguage)
        {
            case SystemLanguage.Bulgarian:
                Prefs.SetInt("Country", (int)Country.Bulgaria);
                Prefs.SetInt("Country_2", (int)Country.Bulgaria);
                break;
            // Catalan maps to Spain, the same as Spanish.
            case SystemLanguage.Catalan:
                Prefs.SetInt("Country", (int)Country.Spain);
                Prefs.SetInt("Country_2", (int)Country.Spain);
                break;
            // All three Chinese language values map to the same country.
            case SystemLanguage.Chinese:
                Prefs.SetInt("Country", (int)Country.China);
                Prefs.SetInt("Country_2", (int)Country.China);
                break;
            case SystemLanguage.ChineseSimplified:
                Prefs.SetInt("Country", (int)Country.China);
                Prefs.SetInt("Country_2", (int)Country.China);
                break;
            case SystemLanguage.ChineseTraditional:
                Prefs.SetInt("Country", (int)Country.China);
                Prefs.SetInt("Country_2", (int)Country.China);
                break;
            case SystemLanguage.Czech:
                Prefs.SetInt("Country", (int)Country.CzechRepublic);
                Prefs.SetInt("Country_2", (int)Country.CzechRepublic);
                break;
            case SystemLanguage.Danish:
                Prefs.SetInt("Country", (int)Country.Denmark);
                Prefs.SetInt("Country_2", (int)Country.Denmark);
                break;
            case SystemLanguage.Dutch:
                Prefs.SetInt("Country", (int)Country.Netherlands);
                Prefs.SetInt("Country_2", (int)Country.Netherlands);
                break;
            // English maps to Great Britain, which is also used for Unknown and for any language
            // not listed.
            case SystemLanguage.English:
                Prefs.SetInt("Country", (int)Country.GreatBritain);
                Prefs.SetInt("Country_2", (int)Country.GreatBritain);
                break;
            case SystemLanguage.Finnish:
                Prefs.SetInt("Country", (int)Country.Finland);
                Prefs.SetInt("Country_2", (int)Country.Finland);
                break;
            case SystemLanguage.French:
                Prefs.SetInt("Country", (int)Country.France);
                Prefs.SetInt("Country_2", (int)Country.France);
                break;
            case SystemLanguage.German:
                Prefs.SetInt("Country", (int)Country.Germany);
                Prefs.SetInt("Country_2", (int)Country.Germany);
                break;
            case SystemLanguage.Greek:
                Prefs.SetInt("Country", (int)Country.Greece);
                Prefs.SetInt("Country_2", (int)Country.Greece);
                break;
            case SystemLanguage.Hebrew:
                Prefs.SetInt("Country", (int)Country.Israel);
                Prefs.SetInt("Country_2", (int)Country.Israel);
                break;
            case SystemLanguage.Hungarian:
                Prefs.SetInt("Country", (int)Country.Hungary);
                Prefs.SetInt("Country_2", (int)Country.Hungary);
                break;
            case SystemLanguage.Italian:
                Prefs.SetInt("Country", (int)Country.Italy);
                Prefs.SetInt("Country_2", (int)Country.Italy);
                break;
            case SystemLanguage.Japanese:
                Prefs.SetInt("Country", (int)Country.Japan);
                Prefs.SetInt("Country_2", (int)Country.Japan);
                break;
            case SystemLanguage.Korean:
                Prefs.SetInt("Country", (int)Country.SouthKorea);
                Prefs.SetInt("Country_2", (int)Country.SouthKorea);
                break;
            case SystemLanguage.Norwegian:
                Prefs.SetInt("Country", (int)Country.Norway);
                Prefs.SetInt("Country_2", (int)Country.Norway);
                break;
            case SystemLanguage.Polish:
                Prefs.SetInt("Country", (int)Country.Poland);
                Prefs.SetInt("Country_2", (int)Country.Poland);
                break;
            // Only the device language is read, not its region, so for example Portuguese always
            // yields Portugal.
            case SystemLanguage.Portuguese:
                Prefs.SetInt("Country", (int)Country.Portugal);
                Prefs.SetInt("Country_2", (int)Country.Portugal);
                break;
            case SystemLanguage.Romanian:
                Prefs.SetInt("Country", (int)Country.Romania);
                Prefs.SetInt("Country_2", (int)Country.Romania);
                break;
            case SystemLanguage.Russian:
                Prefs.SetInt("Country", (int)Country.Russia);
                Prefs.SetInt("Country_2", (int)Country.Russia);
                break;
            case SystemLanguage.Slovak:
                Prefs.SetInt("Country", (int)Country.Slovakia);
                Prefs.SetInt("Country_2", (int)Country.Slovakia);
                break;
            case SystemLanguage.Spanish:
                Prefs.SetInt("Country", (int)Country.Spain);
                Prefs.SetInt("Country_2", (int)Country.Spain);
                break;
            case SystemLanguage.Swedish:
                Prefs.SetInt("Country", (int)Country.Sweden);
                Prefs.SetInt("Country_2", (int)Country.Sweden);
                break;
            case SystemLanguage.Turkish:
                Prefs.SetInt("Country", (int)Country.Turkey);
                Prefs.SetInt("Country_2", (int)Country.Turkey);
                break;
            case SystemLanguage.Ukrainian:
                Prefs.SetInt("Country", (int)Country.Ukraine);
                Prefs.SetInt("Country_2", (int)Country.Ukraine);
                break;
            // Unknown is handled explicitly, but the result is the same as in the default branch.
            case SystemLanguage.Unknown:
                Prefs.SetInt("Country", (int)Country.GreatBritain);
                Prefs.SetInt("Country_2", (int)Country.GreatBritain);
                break;
            case SystemLanguage.Vietnamese:
                Prefs.SetInt("Country", (int)Country.Vietnam);
                Prefs.SetInt("Country_2", (int)Country.Vietnam);
                break;
            // Any language without its own case, for example Arabic, falls through to here.
            default:
                Prefs.SetInt("Country", (int)Country.GreatBritain);
                Prefs.SetInt("Country_2", (int)Country.GreatBritain);
                break;
        }
    }
}
