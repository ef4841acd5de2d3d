using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
public class FirstLaunchSettings : MonoBehaviour
{
    private void Awake() 
    {
        // "FLS" marks the first-run defaults, and "FLSU1" marks a later set applied once to both
        // new and existing installs. Both run on a fresh install.
        if (!Prefs.GetBool("FLS"))
        {
            EnableAudio();
            SetBests();
            UnlockFirstDiscipline();
            SetPlayerToLanguage();
            Prefs.SetBool("FLS", true);
        }
        if (!Prefs.GetBool("FLSU1"))
        {
            SetBestsUpdate();
            // Sent once per install when the FLSU1 defaults are applied. Counts are read before
            // this launch's games.
            SendAnalyticsStuff();
            Prefs.SetBool("FLSU1", true);
        }
    }
    private void SendAnalyticsStuff()
    {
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
    private void SetBests()
    {
        // Timed events start with a slow best and technical events with a short one, so the first
        // real result beats it.
        Prefs.SetBest(Discipline.Sprint,30f);
        Prefs.SetBest(Discipline.Hurdles,40f);
        Prefs.SetBest(Discipline.LongJump,3f);
        Prefs.SetBest(Discipline.Swimming,60f);
        Prefs.SetBest(Discipline.Weightlifting,10f);
        Prefs.SetBest(Discipline.Javelin,10f);
    }
    private void SetBestsUpdate()
    {
        // These disciplines were added to the defaults later, so their bests are set under the
        // separate flag.
        Prefs.SetBest(Discipline.MiddleDistanceRunning, 500f);
        Prefs.SetBest(Discipline.Rowing, 240f);
        Prefs.SetBest(Discipline.PoleVault, 4f);
    }
    private void UnlockFirstDiscipline()
    {
        Prefs.SetInt("Level", 1);
        Prefs.UnlockDiscipline(Discipline.Sprint);
    }
    private void SetPlayerToLanguage()
    {
        SystemLanguage systemLanguage = Application.systemLanguage;
        // Both player slots get the same country index. Languages without a case, and Unknown,
        // fall back to 17, the same as English. Chinese variants share one index.
        switch (systemLanguage)
        {
            case SystemLanguage.Bulgarian:
                Prefs.SetInt("Country", 5);
                Prefs.SetInt("Country_2", 5);
                break;
            // Catalan uses the same index as Spanish.
            case SystemLanguage.Catalan:
                Prefs.SetInt("Country", 41);
                Prefs.SetInt("Country_2", 41);
                break;
            case SystemLanguage.Chinese:
                Prefs.SetInt("Country", 7);
                Prefs.SetInt("Country_2", 7);
                break;
            case SystemLanguage.ChineseSimplified:
                Prefs.SetInt("Country", 7);
                Prefs.SetInt("Country_2", 7);
                break;
            case SystemLanguage.ChineseTraditional:
                Prefs.SetInt("Country", 7);
                Prefs.SetInt("Country_2", 7);
                break;
            case SystemLanguage.Czech:
                Prefs.SetInt("Country", 10);
                Prefs.SetInt("Country_2", 10);
                break;
            case SystemLanguage.Danish:
                Prefs.SetInt("Country", 11);
                Prefs.SetInt("Country_2", 11);
                break;
            case SystemLanguage.Dutch:
                Prefs.SetInt("Country", 29);
                Prefs.SetInt("Country_2", 29);
                break;
            case SystemLanguage.English:
                Prefs.SetInt("Country", 17);
                Prefs.SetInt("Country_2", 17);
                break;
            case SystemLanguage.Finnish:
                Prefs.SetInt("Country", 13);
                Prefs.SetInt("Country_2", 13);
                break;
            case SystemLanguage.French:
                Prefs.SetInt("Country", 14);
                Prefs.SetInt("Country_2", 14);
                break;
            case SystemLanguage.German:
                Prefs.SetInt("Country", 15);
                Prefs.SetInt("Country_2", 15);
                break;
            case SystemLanguage.Greek:
                Prefs.SetInt("Country", 18);
                Prefs.SetInt("Country_2", 18);
                break;
            case SystemLanguage.Hebrew:
                Prefs.SetInt("Country", 23);
                Prefs.SetInt("Country_2", 23);
                break;
            case SystemLanguage.Hungarian:
                Prefs.SetInt("Country", 19);
                Prefs.SetInt("Country_2", 19);
                break;
            case SystemLanguage.Italian:
                Prefs.SetInt("Country", 24);
                Prefs.SetInt("Country_2", 24);
                break;
            case SystemLanguage.Japanese:
                Prefs.SetInt("Country", 26);
                Prefs.SetInt("Country_2", 26);
                break;
            case SystemLanguage.Korean:
                Prefs.SetInt("Country", 40);
                Prefs.SetInt("Country_2", 40);
                break;
            case SystemLanguage.Norwegian:
                Prefs.SetInt("Country", 32);
                Prefs.SetInt("Country_2", 32);
                break;
            case SystemLanguage.Polish:
                Prefs.SetInt("Country", 33);
                Prefs.SetInt("Country_2", 33);
                break;
            case SystemLanguage.Portuguese:
                Prefs.SetInt("Country", 34);
                Prefs.SetInt("Country_2", 34);
                break;
            case SystemLanguage.Romanian:
                Prefs.SetInt("Country", 36);
                Prefs.SetInt("Country_2", 36);
                break;
            case SystemLanguage.Russian:
                Prefs.SetInt("Country", 37);
                Prefs.SetInt("Country_2", 37);
                break;
            case SystemLanguage.Slovak:
                Prefs.SetInt("Country", 38);
                Prefs.SetInt("Country_2", 38);
                break;
            case SystemLanguage.Spanish:
                Prefs.SetInt("Country", 41);
                Prefs.SetInt("Country_2", 41);
                break;
            case SystemLanguage.Swedish:
                Prefs.SetInt("Country", 42);
                Prefs.SetInt("Country_2", 42);
                break;
            case SystemLanguage.Turkish:
                Prefs.SetInt("Country", 45);
                Prefs.SetInt("Country_2", 45);
                break;
            case SystemLanguage.Ukrainian:
                Prefs.SetInt("Country", 46);
                Prefs.SetInt("Country_2", 46);
                break;
            case SystemLanguage.Unknown:
                Prefs.SetInt("Country", 17);
                Prefs.SetInt("Country_2", 17);
                break;
            case SystemLanguage.Vietnamese:
                Prefs.SetInt("Country", 50);
                Prefs.SetInt("Country_2", 50);
                break;
            default:
                Prefs.SetInt("Country", 17);
                Prefs.SetInt("Country_2", 17);
                break;
        }
    }
}
