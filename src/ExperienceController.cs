/*
 * Keeps the player's level and experience in persisted prefs and raises a static event with the
 * level, the current experience and the next threshold. One instance survives scene loads. Start
 * reports the stored values. AddExperience adds points and levels up at most once per call through
 * LevelUp, which unlocks the discipline tied to the new level and shows a pop-up when a game over
 * screen exists.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
public class ExperienceController : MonoBehaviour
{
    public static ExperienceController Instance;
    public delegate void ExpAmountChanged(int level, int currentExp, int maxExp);
    public static event ExpAmountChanged OnExpAmountChanged;
    [HideInInspector]
    public int NumberOfPlayer1Fails;
    [HideInInspector]
    public int NumberOfPlayer2Fails;
    /// <summary>
    /// Indexed by current level: each value is the experience needed to leave that level, so level
    /// 1 needs 25. ObscuredInt keeps these values obscured in memory.
    /// </summary>
    private ObscuredInt[] expForLevel = new ObscuredInt[] { 0, 25, 250, 500, 750, 1200, 1900, 2300, 2500 };
    /// <summary>
    /// The first instance becomes the singleton and persists, and any later copy destroys itself.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
    void Start()
    {
        Init();
    }
    private void Init()
    {
        if (Prefs.GetInt("Level") == 0)
        {
            Prefs.SetInt("Level", 1); // If level is 0, we need to make sure we init to level 1 so the code doesent break
        }
        int level = Prefs.GetInt("Level");
        int exp = Prefs.GetInt("CurrentExp");
        if (OnExpAmountChanged != null)
        {
            OnExpAmountChanged(level, exp, expForLevel[Mathf.Clamp(level, 0, expForLevel.Length)]);
        }
    }
    public void AddExperience(int amount)
    {
        if (amount > 0)
        {
            AudioController.Instance.PlayExpAdded();
        }
        Prefs.AddInt("CurrentExp", amount);
        int level = Prefs.GetInt("Level");
        int exp = Prefs.GetInt("CurrentExp");
        // Level UP
        if (level < 8 && exp >= expForLevel[Mathf.Clamp(level, 0, expForLevel.Length)])
        {
            // Example: level 2 with 240 experience plus 20 gives 260, which reaches 250. LevelUp
            // leaves 10 at level 3, and listeners get (3, 10, 500).
            LevelUp();
            // Listeners get the new level and the experience left over.
            level = Prefs.GetInt("Level");
            exp = Prefs.GetInt("CurrentExp");
        }
        else if (level == 8 && exp >= expForLevel[Mathf.Clamp(level, 0, expForLevel.Length)])
        {
            // At the top level the stored experience keeps growing; only the value sent to
            // listeners is capped at 2500.
            exp = expForLevel[8];
        }
        if (OnExpAmountChanged != null)
        {
            OnExpAmountChanged(level, exp, expForLevel[Mathf.Clamp(level, 0, expForLevel.Length)]);
        }
    }
    private void LevelUp()
    {
        // The old level's threshold is subtracted before the level is raised; in the reverse order
        // the next level's larger threshold would be taken.
        Prefs.AddInt("CurrentExp", -expForLevel[Mathf.Clamp(Prefs.GetInt("Level"), 0, expForLevel.Length)]);
        Prefs.AddInt("Level", 1);
        Debug.Log("LEVEL UP! " + Prefs.GetInt("Level"));
        Discipline discipline = ResourcesHolder.Instance.GetDisciplineForLevel(Prefs.GetInt("Level")).Discipline;
        // Read before unlocking, since afterwards the discipline would always count as unlocked.
        bool isNew = false;
        if (!Prefs.IsDisciplineUnlocked(discipline))
        {
            isNew = true;
        }
        Prefs.UnlockDiscipline(ResourcesHolder.Instance.GetDisciplineForLevel(Prefs.GetInt("Level")).Discipline);
        if (GameOver.Instance)
        {
            GameOver.Instance.uiGameOver.ShowLevelUp(isNew);
        }
        UnityEngine.Analytics.Analytics.CustomEvent("level_up_" + Prefs.GetInt("Level"));
    }
}
