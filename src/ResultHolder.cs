/*
 * Persistent singleton that holds the standings of an attempt-based competition as
 * CharacterResultData rows in rank order. ResetTechnicalCompetition reads the bot tiers for the
 * player's mastery level. It then builds either three simulated bots plus player 1, or two human
 * rows. AddPlayerResult writes a score into the current attempt slot and re-ranks the rows,
 * updating each human's index. Writes and best-of scans use currentAttempt, so IncrementAttempt
 * must run between attempts.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultHolder : MonoBehaviour
{
    public static ResultHolder Instance;
    
    /// <summary>
    /// Scratch slots for a human row while it is pulled out of the list and reinserted at its new
    /// rank.
    /// </summary>
    private CharacterResultData player1Data;
    private CharacterResultData player2Data;
    
    [HideInInspector]
    public bool P1Turn = true;
    
    /// <summary>
    /// One-based. Writes use index currentAttempt - 1, so the value must stay within each row's
    /// Results count, which is 3 for human rows.
    /// </summary>
    private int currentAttempt = 1;
    
    /// <summary>
    /// Indices into CompetitionProcessData. They are meaningful only after one of the Generate
    /// methods has run.
    /// </summary>
    private int player1Position;
    private int player2Position;
    
    /// <summary>
    /// Rows in current rank order, with index 0 as the leader.
    /// </summary>
    public List<CharacterResultData> CompetitionProcessData;
    
    public int CurrentAttempt { get { return currentAttempt; } }
    public int Player1Position { get { return player1Position; } }
    public int Player2Position { get { return player2Position; } }

    public BehavioursHolderData BehavioursHolder;

    private void Awake()
    {
        // The first instance survives scene loads. Later copies remove their whole GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void IncrementAttempt()
    {
        currentAttempt++;
    }

    public void ResetTechnicalCompetition(Discipline discipline)
    {
        // A new competition starts at attempt 1 with player 1 to move.
        currentAttempt = 1;
        P1Turn = true;
        
        List<List<float>> botsResultsList = new List<List<float>>();

        switch (discipline)
        {
            case Discipline.Weightlifting:
                // The tier index is the mastery level for the discipline. Each bot entry
                // contributes its BotResults list, and only its first value is used later as that
                // bot's best.
                for (int i = 0; i < BehavioursHolder.WeightliftingTiers[Prefs.GetMasteryLevel(Discipline.Weightlifting)].BotsResults.Count; i++)
                {
                    botsResultsList.Add(BehavioursHolder.WeightliftingTiers[Prefs.GetMasteryLevel(Discipline.Weightlifting)].BotsResults[i].BotResults);
                }
                break;
            case Discipline.Javelin:   
                for (int i = 0; i < BehavioursHolder.JavelinThrowTiers[Prefs.GetMasteryLevel(Discipline.Javelin)].BotsResults.Count; i++)
                {
                    botsResultsList.Add(BehavioursHolder.JavelinThrowTiers[Prefs.GetMasteryLevel(Discipline.Javelin)].BotsResults[i].BotResults);
                }
                break;
            case Discipline.LongJump:   
                for (int i = 0; i < BehavioursHolder.LongJumpTiers[Prefs.GetMasteryLevel(Discipline.LongJump)].BotsResults.Count; i++)
                {
                    botsResultsList.Add(BehavioursHolder.LongJumpTiers[Prefs.GetMasteryLevel(Discipline.LongJump)].BotsResults[i].BotResults);
                }
                break;
            case Discipline.PoleVault:   
                for (int i = 0; i < BehavioursHolder.PoleVaultTiers[Prefs.GetMasteryLevel(Discipline.PoleVault)].BotsResults.Count; i++)
                {
                    botsResultsList.Add(BehavioursHolder.PoleVaultTiers[Prefs.GetMasteryLevel(Discipline.PoleVault)].BotsResults[i].BotResults);
                }
                break;
            default:
                // Other disciplines leave botsResultsList empty.
                Debug.LogError("ITS NOT TECHNICAL DISCIPLINE");
                break;
        }

        if (!GameState.Is2PlayerGame)
        {
            GenerateNewTechnicalCompetitionSinglePlayerData(botsResultsList, discipline);
        }
        else
        {
            GenerateNewTechnicalCompetitionDoublePlayerData();
        }
    }
    
    public void GenerateNewTechnicalCompetitionSinglePlayerData(List<List<float>> botsResults, Discipline discipline)
    {
        Debug.Log("generate new save");
        
        // Player 1 starts last of four rows, at index 3.
        player1Position = 3;

        // Needs at least three tier entries, since it reads botsResults[0..2][0]. Bots get a
        // country index 0 to 52 and skin 0 to 3 (integer Random.Range excludes the max) and share
        // the player's gender. The player row starts with three zero results.
        CompetitionProcessData = new List<CharacterResultData>()
        {
            new CharacterResultData(new List<float>(SimulateBotsResults(botsResults[0][0], discipline)), Random.Range(0, 53), Prefs.GetInt("Gender"), Random.Range(0,4)),
            new CharacterResultData(new List<float>(SimulateBotsResults(botsResults[1][0], discipline)), Random.Range(0, 53), Prefs.GetInt("Gender"), Random.Range(0,4)),
            new CharacterResultData(new List<float>(SimulateBotsResults(botsResults[2][0], discipline)), Random.Range(0, 53), Prefs.GetInt("Gender"), Random.Range(0,4)),
            new CharacterResultData(new List<float>() {0f,0f,0f}, Prefs.GetInt("Country"), Prefs.GetInt("Gender"), Prefs.GetInt("SkinColor"))
        };
    }

    List<float> SimulateBotsResults(float maxResult, Discipline discipline)
    {
        // Weightlifting bots follow a rising sequence. Other disciplines use independent attempts.
        if (discipline == Discipline.Weightlifting)
        {
            return SimulateWeightliftingBotsResults(maxResult);
        }
        else
        {
            return SimulateOtherTechnicalCompetitionsBotResults(maxResult);
        }
    }

    List<float> SimulateOtherTechnicalCompetitionsBotResults(float maxResult)
    {
        // -1 marks a missed attempt. Each of the two slots has a 25% chance to stay missed.
        List<float> procesResult = new List<float>(){-1f, -1f};
        
        for (int i = 0; i < 2; i++)
        {
            var random = Random.value;

            if (random >= 0.25f)
            {
                // Between 90% and 100% of maxResult, rounded to two decimals. For example, max 8
                // with Random.value 0.5 gives 8 - 8 * 0.05 = 7.60.
                var result = Mathf.Round((maxResult - maxResult * ((1 - Random.value) / 10)) * 100);
                procesResult[i] = result / 100f;
            }
        }
        
        // Index 0 to 2, so the best can fall on any of the three attempts. The list ends with
        // three entries.
        procesResult.Insert(Random.Range(0, 3), maxResult);

        return procesResult;
    }

    List<float> SimulateWeightliftingBotsResults(float maxResult)
    {
        // Inserting maxResult makes four entries. Only attempts before the insert index get
        // filled, so every slot after the max stays -1.
        List<float> procesResult = new List<float>(){-1f, -1f, -1f};
        
        var insertIndex = Random.Range(0, 3);
        procesResult.Insert(insertIndex, maxResult);

        // 0 means nothing has been lifted yet, so the first success can be any value in range.
        var lastResult = 0f;
        for (int i = 0; i < 3; i++)
        {
            if (i < insertIndex)
            {
                var random = Random.value;

                if (random >= 0.25f)
                {
                    var result = -1f;

                    // A 25% miss leaves -1 and keeps lastResult, so a later success must beat the
                    // last lift that was made. If the last lift already equals the rounded max,
                    // neither branch runs and the attempt stays -1.
                    if (lastResult == 0)
                    {
                        // Whole units between 90% and 100% of max. For example, max 100 with
                        // Random.value 0.3 gives round(100 - 7) = 93.
                        result = Mathf.Round(maxResult - maxResult * ((1 - Random.value) / 10));
                        procesResult[i] = result; 
                        lastResult = result;
                    }
                    else if (lastResult < Mathf.Round(maxResult))
                    {
                        // This re-rolls until it beats the previous lift.
                        do
                        {
                            result = Mathf.Round(maxResult - maxResult * ((1 - Random.value) / 10));
                            procesResult[i] = result;
                        } while (lastResult >= result);
                        lastResult = result;
                    }
                }
            }
        }
        
        return procesResult;
    }
    
    public void GenerateNewTechnicalCompetitionDoublePlayerData()
    {
        // Player 1 starts at index 0 and player 2 at index 1. Each row has three zero attempts and
        // that player's saved country, gender and skin, with keys suffixed _2 for player 2.
        player1Position = 0;
        player2Position = 1;

        CompetitionProcessData = new List<CharacterResultData>()
        {
            new CharacterResultData(new List<float>() {0f,0f,0f}, Prefs.GetInt("Country"), Prefs.GetInt("Gender"), Prefs.GetInt("SkinColor")),
            new CharacterResultData(new List<float>(){0f,0f,0f}, Prefs.GetInt("Country_2"), Prefs.GetInt("Gender_2"), Prefs.GetInt("SkinColor_2"))
        };
    }

    public void AddPlayerResult(float result, bool isPlayer2)
    {
        if (!GameState.Is2PlayerGame)
        {
            // In single-player, isPlayer2 is only logged.
            AddSinglePlayerResult(result, isPlayer2);
        }
        else
        {
            AddDoublePlayerResult(result, isPlayer2);
        }
    }

    void AddSinglePlayerResult(float result, bool isPlayer2)
    {
        Debug.Log("Result" + result);
        Debug.Log("currentAttempt" + currentAttempt);
        Debug.Log("isPlayer2" + isPlayer2);
        
        Debug.Log("CompetitionProcessData" + CompetitionProcessData[player1Position]);
        Debug.Log("CompetitionProcessData" + CompetitionProcessData[player1Position].Results[currentAttempt - 1]);
        
        // Stores the score, then pulls the player's row out so the remaining bot rows can be
        // ranked alone.
        CompetitionProcessData[player1Position].Results[currentAttempt - 1] = result;

        player1Data = CompetitionProcessData[Player1Position];
        CompetitionProcessData.RemoveAt(Player1Position);



        // Each bot's best over attempts 1 to currentAttempt. Scans start from 0, so a -1 miss
        // never counts and a bot with only misses scores 0.
        List<float> currentHighestResults = new List<float>();
        for (int i = 0; i < CompetitionProcessData.Count; i++)
        {
            var currentHighestResult = 0f;
            for (int j = 0; j < currentAttempt; j++)
            {
                if (currentHighestResult <= CompetitionProcessData[i].Results[j])
                {
                    currentHighestResult = CompetitionProcessData[i].Results[j];
                }
            }
            currentHighestResults.Add(currentHighestResult);
        }

        // Sorts the bests in descending order and mirrors every swap in CompetitionProcessData,
        // keeping each bot row aligned with its score.
        SortResults(ref currentHighestResults, 0, currentHighestResults.Count - 1);

        float playerResult = 0f;
        
        for (int j = 0; j < currentAttempt; j++)
        {
            if (playerResult <= player1Data.Results[j])
            {
                playerResult = player1Data.Results[j];
            }
        }

        // The default is index 3, which is last with three bots. The player takes the first index
        // whose bot best is strictly lower, so a tie ranks the player below the bot. For example,
        // bests [9.1, 8.4, 7.0] and player 8.4 give index 2.
        int newPosition = 3;

        for (int i = 0; i < currentHighestResults.Count; i++)
        {
            if (playerResult > currentHighestResults[i])
            {
                newPosition = i;
                break;
            }
        }

        player1Position = newPosition;
        CompetitionProcessData.Insert(player1Position, player1Data);
    }

    void AddDoublePlayerResult(float result, bool isPlayer2)
    {
        if (!isPlayer2)
        {
            // Writes into the acting player's row at the current attempt slot.
            CompetitionProcessData[player1Position].Results[currentAttempt - 1] = result;
        }
        else
        {
            CompetitionProcessData[player2Position].Results[currentAttempt - 1] = result;
        }

        float player1Result = 0f;
        float player2Result = 0f;

        // Player 1's best over the attempts so far, starting from 0.
        for (int j = 0; j < currentAttempt; j++)
        {
            if (player1Result <= CompetitionProcessData[player1Position].Results[j])
            {
                player1Result = CompetitionProcessData[player1Position].Results[j];
            }
        }
        for (int j = 0; j < CompetitionProcessData[Player2Position].Results.Count; j++)
        {
            if (player1Result <= CompetitionProcessData[player2Position].Results[j])
            {
                player2Result = CompetitionProcessData[player2Position].Results[j];
            }
        }

        // A tie puts player 2 first. Either branch rewrites both indices to 0 and 1.
        if (player1Result <= player2Result)
        {
            player2Data = CompetitionProcessData[player2Position];
            // Removing the leading row and inserting it at 0 moves it to the top; with two rows,
            // the other row slides to index 1.
            CompetitionProcessData.RemoveAt(player2Position);
            CompetitionProcessData.Insert(0, player2Data);
            player1Position = 1;
            player2Position = 0;
        }
        else
        {
            player1Data = CompetitionProcessData[player1Position];
            CompetitionProcessData.RemoveAt(player1Position);
            CompetitionProcessData.Insert(0, player1Data);
            player1Position = 0;
            player2Position = 1;
        }
    }

    /// <summary>
    /// Recursive partition sort over startIndex to endIndex, ordering descending around the middle
    /// element. The left scan skips values above the pivot and the right scan skips values below
    /// it. Every swap is also applied to CompetitionProcessData at the same indices, which relies
    /// on both lists sharing order when the sort starts.
    /// </summary>
    void SortResults(ref List<float> currentHighestResults, int startIndex, int endIndex)
    {
        int i = startIndex;
        int j = endIndex;
        // The middle index; for example, range 0..2 uses index 1.
        float pivot = currentHighestResults[(i + j) / 2];

        while (i < j)
        {
            while (currentHighestResults[i] > pivot)
            {
                i++;
            }

            while (currentHighestResults[j] < pivot)
            {
                j--;
            }

            while (i <= j)
            {
                float tempForFloats = currentHighestResults[i];
                CharacterResultData tempForResults = CompetitionProcessData[i];
                currentHighestResults[i] = currentHighestResults[j];
                CompetitionProcessData[i] = CompetitionProcessData[j];
                i++;
                currentHighestResults[j] = tempForFloats;
                CompetitionProcessData[j] = tempForResults;
                j--;
            }
        }

        // Recurses into the left part only when it holds more than one element.
        if (startIndex < j)
        {
            SortResults(ref currentHighestResults, startIndex, j);
        }


        // Recurses into the right part under the same condition.
        if (i < endIndex)
        {
            SortResults(ref currentHighestResults, i, endIndex);
        }
    }
}
