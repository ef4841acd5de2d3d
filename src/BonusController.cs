/*
 * Persistent singleton that works out which end-of-game bonuses were earned and later pays their
 * experience. CheckBonuses clears the previous list and adds entries for the finishing position
 * (or the two-player flag) and for each passed flag. GetActiveBonuses returns the live list.
 * GiveExpForRemainingBonuses looks up each bonus's asset, awards the experience for the current
 * discipline's mastery level, and clears the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BonusController : MonoBehaviour
{
    public static BonusController Instance;

    public List<BonusScriptable> bonusesData;

    List<Bonus> activeBonuses;

    private void Awake()
    {
        // A second instance destroys itself; only the first one creates the list and survives
        // scene loads.
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            activeBonuses = new List<Bonus>();
            DontDestroyOnLoad(gameObject);
        }
    }

    public void CheckBonuses(GameOverData data, bool bonusNewBest, bool bonusDoubleBest, bool bonusFlawless, bool bonusFromLastToFirst, bool firstPlay)
    {
        activeBonuses.Clear();

        if (!GameState.Is2PlayerGame)
        {
            // Positions are zero-based: 0 is first, 1 second, 2 third and 3 gets AtLeastTried;
            // higher positions get no position bonus.
            if (data.Player1Position == 0)
            {
                AddBonus(Bonus.FirstPlace);
            }
            else if (data.Player1Position == 1)
            {
                AddBonus(Bonus.SecondPlace);
            }
            else if (data.Player1Position == 2)
            {
                AddBonus(Bonus.ThirdPlace);
            }
            else if (data.Player1Position == 3)
            {
                AddBonus(Bonus.AtLeastTried);
            }
        }
        else
        {
            AddBonus(Bonus.FriendlyGame);
        }

        if (firstPlay)
        {
            AddBonus(Bonus.FirstPlay);
        }

        if (bonusNewBest)
        {
            AddBonus(Bonus.NewBest);
        }

        if (bonusDoubleBest)
        {
            AddBonus(Bonus.DoubleBest);
        }

        if (bonusFlawless)
        {
            AddBonus(Bonus.FlawlessVictory);
        }

        if (bonusFromLastToFirst)
        {
            AddBonus(Bonus.FromLastToFirst);
        }

        // Results are looked up by each player's position. For example, 10.0 against 10.4 gives
        // |10/10.4 − 1| ≈ 0.038, under 0.05, which earns CloseCall.
        float myResult = data.CharactersResultDataSet[data.Player1Position].Results[0];
        float opponentResult = data.CharactersResultDataSet[data.Player2Position].Results[0];

        if (GameState.Is2PlayerGame && Mathf.Abs((myResult/opponentResult)-1) < 0.05f)
        {
            AddBonus(Bonus.CloseCall);
        }
    }

    void AddBonus(Bonus bonus)
    {
        activeBonuses.Add(bonus);
    }

    public BonusScriptable GetBonusData(Bonus bonus)
    {
        // SingleOrDefault returns null when no asset matches and throws when two assets share a
        // bonus.
        var dataList = from x in bonusesData where x.bonus == bonus select x;
        return dataList.SingleOrDefault();
    }

    public List<Bonus> GetActiveBonuses()
    {
        // Returns the list itself, so callers see later changes and clears.
        return activeBonuses;
    }

    public void GiveExpForRemainingBonuses()
    {
        for (int i = 0; i < activeBonuses.Count; i++)
        {
            // masteryExperience is indexed by mastery level, so every bonus asset needs an entry
            // for each level that can be reached.
            ExperienceController.Instance.AddExperience(GetBonusData(activeBonuses[i]).masteryExperience[Prefs.GetMasteryLevel(GameState.CurrentDiscipline)]);
        }

        activeBonuses.Clear();
    }
}
