using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The game's saved values. Ints and bools go through ObscuredPrefs; the best results are floats
/// in PlayerPrefs. Per-event keys are built from the Discipline name, e.g. "Best_Sprint", so the
/// names must not change. A missing key reads as 0 or false.
/// </summary>
public static class Prefs
{
    private const string BestPrefix = "Best_";
    private const string MasteryPrefix = "Mastery_";
    private const string GamesPlayedPrefix = "GamesPlayed_";
    private const string UnlockedPrefix = "Unlocked_";

    public static int GetInt(string key)
    {
        return ObscuredPrefs.GetInt(key);
    }

    public static void SetInt(string key, int value)
    {
        ObscuredPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Adds to the stored value; a negative amount takes away.
    /// </summary>
    public static void AddInt(string key, int amount)
    {
        SetInt(key, GetInt(key) + amount);
    }

    public static bool GetBool(string key)
    {
        return ObscuredPrefs.GetBool(key);
    }

    public static void SetBool(string key, bool value)
    {
        ObscuredPrefs.SetBool(key, value);
    }

    /// <summary>
    /// Best result of an event: a time for races, a distance, height or weight otherwise.
    /// </summary>
    public static float GetBest(Discipline discipline)
    {
        return PlayerPrefs.GetFloat(BestPrefix + discipline);
    }

    public static void SetBest(Discipline discipline, float value)
    {
        PlayerPrefs.SetFloat(BestPrefix + discipline, value);
    }

    /// <summary>
    /// Mastery medals earned in an event, from 0; it also picks the rivals' tier.
    /// </summary>
    public static int GetMasteryLevel(Discipline discipline)
    {
        return GetInt(MasteryPrefix + discipline);
    }

    public static void SetMasteryLevel(Discipline discipline, int level)
    {
        SetInt(MasteryPrefix + discipline, level);
    }

    public static int GetGamesPlayed(Discipline discipline)
    {
        return GetInt(GamesPlayedPrefix + discipline);
    }

    /// <summary>
    /// Counts a game of the event and one more in "GamesPlayed", all events together.
    /// </summary>
    public static void AddGamesPlayed(Discipline discipline)
    {
        AddInt(GamesPlayedPrefix + discipline, 1);
        AddInt("GamesPlayed", 1);
    }

    public static bool IsDisciplineUnlocked(Discipline discipline)
    {
        return GetBool(UnlockedPrefix + discipline);
    }

    public static void UnlockDiscipline(Discipline discipline)
    {
        SetBool(UnlockedPrefix + discipline, true);
    }
}
