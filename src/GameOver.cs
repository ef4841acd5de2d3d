/*
 * Runs the end-of-event sequence. ShowGameOver takes the results and works out mastery, new bests
 * and first play. It hands these to the bonus, leaderboard and achievement controllers, then
 * starts a coroutine that plays the flag transition and sound, fills the UI and lays out the
 * podium, characters and flags in timed steps. The scores and bonus flags are fields, so
 * CheckMastery and CheckForHighScore must run before CheckBonuses reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GameOver : MonoBehaviour
{
    public static GameOver Instance;
    public Animator transitionAnim;
    public GameObject backgroundCamera;
    public GameObject uiCamera;
    public UIGameOver uiGameOver;
    public Image flagImage;
    public GameObject podium;
    public PlayerGameOver[] playersSingle;
    public SpriteRenderer[] flagsSingle;
    public PlayerGameOver[] playersDouble;
    public SpriteRenderer[] flagsDouble;
    public UITheAdsGuy theAdsGuy;
    public bool IsGameOver;
    private GameOverData data;
    private bool isTechnical;
    private float scoreP1;
    private float scoreP2;
    private bool bonusNewBest;
    private bool bonusDoubleBest;
    private bool bonusFlawless;
    private bool bonusFromLastToFirst;
    private bool bonusFirstPlay;

    /// <summary>
    /// Each new instance replaces the static reference, and the scene stays hidden until
    /// ShowGameOver.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        HideEverything();
        IsGameOver = false;
    }
    private void HideEverything()
    {
        uiCamera.SetActive(false);
        backgroundCamera.SetActive(false);
        for (int i = 0; i < playersSingle.Length; i++)
        {
            playersSingle[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < playersDouble.Length; i++)
        {
            playersDouble[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < playersDouble.Length; i++)
        {
            playersDouble[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < flagsDouble.Length; i++)
        {
            flagsDouble[i].gameObject.SetActive(false);
        }
    }
    public void ShowGameOver(GameOverData data)
    {
        this.data = data;
        // Sorting and then reversing puts each list in descending order, so Results[0] is the
        // largest; for example [7.2, 8.1, 6.5] becomes [8.1, 7.2, 6.5]. The lists are sorted in
        // place inside data.
        for (int i = 0; i < data.CharactersResultDataSet.Count; i++)
        {
            data.CharactersResultDataSet[i].Results.Sort();
            data.CharactersResultDataSet[i].Results.Reverse();
        }
        scoreP1 = data.CharactersResultDataSet[data.Player1Position].Results[0];
        if (GameState.Is2PlayerGame)
        {
            scoreP2 = data.CharactersResultDataSet[data.Player2Position].Results[0];
        }
        else
        {
            // A negative marker: CheckForHighScore only counts player 2 when that score is above
            // 0.
            scoreP2 = -999f;
        }
        isTechnical = ResourcesHolder.Instance.GetDisciplineData(data.Disc).isTechnical;
        // Incremented before the check, so a count of 1 means this was the first game in the
        // discipline.
        Prefs.AddGamesPlayed(data.Disc);
        if (Prefs.GetGamesPlayed(data.Disc) == 1)
        {
            bonusFirstPlay = true;
        }
        else
        {
            bonusFirstPlay = false;
        }
        CheckMastery();
        CheckForHighScore();
        BonusController.Instance.CheckBonuses(data, bonusNewBest, bonusDoubleBest, bonusFlawless, bonusFromLastToFirst, bonusFirstPlay);
        SocialController.Instance.UpdateLeaderbaord(data.Disc);
        SocialController.Instance.UpdateAchievements(data.Disc);
        StartCoroutine(ShowGameOverCoroutine());
        IsGameOver = true;
    }
    private IEnumerator ShowGameOverCoroutine()
    {
        FlagTransition(isTechnical);
        AudioController.Instance.DecreaseCrowdVolume();
        if (GameState.Is2PlayerGame)
        {
            AudioController.Instance.PlayGameOverWin();
        }
        else
        {
            if (data.Player1Position == 0)
            {
                AudioController.Instance.PlayGameOverWin();
            }
            else
            {
                AudioController.Instance.PlayGameOverNeutral();
            }
        }
        // Each wait lets the previous visual step play before the next one starts. The last wait
        // grows by half a second per active bonus, so three bonuses give 2 seconds before the
        // final panel.
        yield return new WaitForSeconds(0.5f);
        uiGameOver.panelGameOverAnim.SetTrigger("ShowTop");
        uiGameOver.SetData(data);
        uiGameOver.SetDisciplineGroup();
        uiGameOver.SetCorrectResults();
        uiGameOver.SetMasteryMedals(data.masteryReached);
        backgroundCamera.SetActive(true);
        SetPodium();
        SetPlayers();
        SetFlags();
        yield return new WaitForSeconds(0.5f);
        var bonusesCount = BonusController.Instance.GetActiveBonuses().Count;
        uiGameOver.ShowBonuses();
        yield return new WaitForSeconds(0.5f + 0.5f*bonusesCount);
        uiGameOver.ShowGameOver();
    }
    public bool InitTheAdsGuy()
    {
        return theAdsGuy.Init(isTechnical);
    }
    /// <summary>
    /// Single-player only: finishing first (position 0) raises the discipline's mastery by one, up
    /// to 6, and sets masteryReached for SetMasteryMedals.
    /// </summary>
    private void CheckMastery()
    {
        if (GameState.Is2PlayerGame)
        {
            return;
        }
        var currentMastery = Prefs.GetMasteryLevel(data.Disc);
        if (currentMastery == 6)
        {
            return;
        }
        if (data.Player1Position == 0)
        {
            Prefs.SetMasteryLevel(data.Disc, currentMastery+1);
            data.masteryReached = true;
        }
    }
    private void CheckForHighScore()
    {
        Debug.Log("CheckForHighScore P1 = " + scoreP1 + " P2 = " + scoreP2);
        bonusNewBest = false;
        bonusDoubleBest = false;
        // Both start at P1 so that single-player compares P1 alone.
        float higherScore = scoreP1;
        float lowerScore = scoreP1;
        // Player 2 only replaces a bound when its score is above 0, which drops the -999
        // single-player marker. Example for a technical discipline: P1 8, P2 6 and a best of 7
        // give higher 8 and lower 6. 8 beats 7, so there is a new best; 6 does not, so there is no
        // double best; the stored best becomes 8.
        if (scoreP2 > 0 && scoreP2 > scoreP1)
        {
            higherScore = scoreP2;
        }
        if (scoreP2 > 0 && scoreP2 < scoreP1)
        {
            lowerScore = scoreP2;
        }
        if (isTechnical)
        {
            if (higherScore > Prefs.GetBest(data.Disc))
            {
                bonusNewBest = true;
                if (GameState.Is2PlayerGame && lowerScore > Prefs.GetBest(data.Disc))
                {
                    bonusDoubleBest = true;
                }
                Prefs.SetBest(data.Disc, higherScore);
            }
        }
        else
        {
            // Here a lower score is better. The lower of the two scores must undercut the stored
            // best, and a double best needs the higher score to undercut it too.
            if (lowerScore < Prefs.GetBest(data.Disc))
            {
                bonusNewBest = true;
                if (GameState.Is2PlayerGame && higherScore < Prefs.GetBest(data.Disc))
                {
                    bonusDoubleBest = true;
                }
                Prefs.SetBest(data.Disc, lowerScore);
            }
        }

    }
    /// <summary>
    /// In two-player games the flag belongs to the player with the lower position index, who is the
    /// one ahead; on equal positions player 2's country is used.
    /// </summary>
    private void FlagTransition(bool isTechnical)
    {
        Debug.LogWarning("FlagTransition");
        uiCamera.SetActive(true);
        if (GameState.Is2PlayerGame)
        {
            if (data.Player1Position < data.Player2Position)
            {
                flagImage.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
            }
            else
            {
                flagImage.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country_2"));
            }
        }
        else
        {
            flagImage.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
        }
        transitionAnim.SetTrigger("Show");
    }
    private void SetPodium()
    {
        if (GameState.Is2PlayerGame)
        {
            podium.SetActive(false);
        }
        else
        {
            podium.SetActive(true);
        }
    }
    private void SetPlayers()
    {
        Debug.LogWarning("SetPlayers");
        if (GameState.Is2PlayerGame) // Set players for 2 player game
        {
            // Two-player places: the leader is shown as 1 and the other player as 4, and a tie,
            // judged on equal scores, shows both as 2.
            int position = 1;
            bool isTie = false;
            bool isP1Ahead = false;
            if (scoreP1 == scoreP2)
            {
                isTie = true;
            }
            else if (data.Player1Position < data.Player2Position)
            {
                isP1Ahead = true;
            }
            if (isTie)
            {
                position = 2;
            }
            else if (isP1Ahead)
            {
                position = 1;
            }
            else
            {
                position = 4;
            }
            playersDouble[0].gameObject.SetActive(true);
            playersDouble[0].SetGameOverCharacter((Country)Prefs.GetInt("Country"), (SkinColor)Prefs.GetInt("SkinColor"), (Gender)Prefs.GetInt("Gender"), position, true, false);

            if (isTie)
            {
                position = 2;
            }
            else if (isP1Ahead)
            {
                position = 4;
            }
            else
            {
                position = 1;
            }
            playersDouble[1].gameObject.SetActive(true);
            playersDouble[1].SetGameOverCharacter((Country)Prefs.GetInt("Country_2"), (SkinColor)Prefs.GetInt("SkinColor_2"), (Gender)Prefs.GetInt("Gender_2"), position, false, true);
        }
        else // Set players for single player game
        {
            // Each slot i shows result-set entry i with place i + 1, and true is passed only for
            // the slot at Player1Position.
            for (int i = 0; i < playersSingle.Length; i++)
            {
                playersSingle[i].gameObject.SetActive(true);
                if (i == data.Player1Position)
                {
                    playersSingle[i].SetGameOverCharacter((Country)data.CharactersResultDataSet[i].Country, (SkinColor)data.CharactersResultDataSet[i].SkinColor, (Gender)data.CharactersResultDataSet[i].Gender, i + 1, true, false);
                }
                else
                {
                    playersSingle[i].SetGameOverCharacter((Country)data.CharactersResultDataSet[i].Country, (SkinColor)data.CharactersResultDataSet[i].SkinColor, (Gender)data.CharactersResultDataSet[i].Gender, i + 1, false, false);
                }
            }
        }
    }
    /// <summary>
    /// Reads the country each character was given in SetPlayers, so it must run after SetPlayers.
    /// </summary>
    private void SetFlags()
    {
        if (GameState.Is2PlayerGame)
        {
            flagsDouble[0].gameObject.SetActive(true);
            flagsDouble[1].gameObject.SetActive(true);
            flagsDouble[0].sprite = playersDouble[0].countryScriptable.Flag;
            flagsDouble[1].sprite = playersDouble[1].countryScriptable.Flag;
        }
        else
        {
            // The loop is fixed at four slots, so flagsSingle and playersSingle each need at least
            // four entries.
            for (int i = 0; i < 4; i++)
            {
                flagsSingle[i].gameObject.SetActive(true);
                flagsSingle[i].sprite = playersSingle[i].countryScriptable.Flag;
            }
        }
    }
}
