/*
 * Runs the game-over screen. SetData must be called first, because every other method reads the
 * stored result data and the discipline data looked up from it. SetCorrectResults fills in the
 * best score and then either the technical results panel or the score, place and flag panels.
 * ShowBonuses builds a hidden card for each active bonus, and ShowNextBonus offers the mastery
 * card if one was earned, then the cards one at a time. Each collect launches flying icons and
 * calls ShowNextBonus again until no cards remain, and then the buttons appear and interstitials
 * are handled after 1.6 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using MovementEffects;

public class UIGameOver : MonoBehaviour
{
    public Animator panelGameOverAnim;
    public GameObject panelBonuses;
    public GameObject bonusPrefab;
    public GameObject expFlyingPrefab;
    public Transform expFlyingStart;
    public Transform expFlyingTarget;
    public Transform expAdRewardFlyingStart;
    public GameObject medalFlyingPrefab;
    public Transform medalFlyingStart;
    public Transform[] medalFlyingTargets;
    public UIRate uiRate;
    public UILevelUp uiLevelUp;
    public UIMastery masteryGainedInfo;

    [Header("Discipline Info")]
    public TextMeshProUGUI discNameText;
    public Image discLogo;

    public Image[] medals;
    public Material medalOverlayGray;

    public Image backgroundTop;
    public Image backgroundMid;
    public Color backgroundColorP1;
    public Color backgroundColorP1Alpha;
    public Color backgroundColorP2;
    public Color backgroundColorP2Alpha;

    [Header("Results - tech")]
    public GameObject resultsTech;
    public UIResultsController uiResults;

    [Header("Results - non tech")]
    public GameObject resultsNoTech;
    public TextMeshProUGUI resultsP1ScoreText;
    public TextMeshProUGUI resultsP2ScoreText;
    public TextMeshProUGUI resultsP1PositionText;
    public TextMeshProUGUI resultsP2PositionText;
    public Image resultsP1Flag;
    public Image resultsP2Flag;
    public GameObject resultsP1Panel;
    public GameObject resultsP2Panel;

    [Header("Results - best")]
    public TextMeshProUGUI bestText;
    public GameObject bestPanel;

    private GameOverData data;
    private DisciplineScriptable discData;

    private float scoreP1;
    private float scoreP2;
    /// <summary>
    /// Cards waiting to be collected, in active-bonus order. Only the head card is ever shown and
    /// clickable, so it is the one a click collects.
    /// </summary>
    private List<UIBonus> bonusesToPickup;

    public void SetData(GameOverData data)
    {
        this.data = data;
        discData = ResourcesHolder.Instance.GetDisciplineData(data.Disc);
    }
    
    public void ShowGameOver()
    {
        panelGameOverAnim.gameObject.SetActive(true);
    }

    public void SetCorrectResults()
    {
        // Each player's score is the first result stored in the entry at that player's finishing
        // position.
        scoreP1 = data.CharactersResultDataSet[data.Player1Position].Results[0];
        scoreP2 = data.CharactersResultDataSet[data.Player2Position].Results[0];

        SetBest();

        if (discData.isTechnical)
            SetResultsTech();
        else
            SetResultsNoTech();
    }

    private void SetBest()
    {
        // The stored best is shown in the discipline's score format followed by its suffix.
        bestText.text = Prefs.GetBest(discData.Discipline).ToString(discData.scoreFormat) + discData.scoreSufix;
        bestPanel.SetActive(true);
    }

    private void SetResultsTech()
    {
        resultsNoTech.SetActive(false);
        resultsTech.SetActive(true);

        uiResults.SetResults(true);
    }

    private void SetResultsNoTech()
    {
        resultsNoTech.SetActive(true);
        resultsTech.SetActive(false);

        // A score of exactly 999 is shown as FALSE instead of a number.
        if (scoreP1 == 999) resultsP1ScoreText.text = "FALSE";
        else resultsP1ScoreText.text = scoreP1.ToString(discData.scoreFormat) + discData.scoreSufix;

        if (!GameState.Is2PlayerGame)
        {
            resultsP2Panel.SetActive(false);
            resultsP1Panel.SetActive(true);

            resultsP1Flag.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));

            // Positions 0 to 3 get an ordinal; any other value leaves the previous text in place.
            switch (data.Player1Position)
            {
                case 0: resultsP1PositionText.text = "1st"; break;
                case 1: resultsP1PositionText.text = "2nd"; break;
                case 2: resultsP1PositionText.text = "3rd"; break;
                case 3: resultsP1PositionText.text = "4th"; break;
            }
        }
        else
        {
            resultsP1Panel.SetActive(true);
            resultsP2Panel.SetActive(true);

            if (scoreP2 == 999) resultsP2ScoreText.text = "FALSE";
            else resultsP2ScoreText.text = scoreP2.ToString(discData.scoreFormat) + discData.scoreSufix;
            
            // The lower position index wins and its panel goes first among its siblings. Equal
            // positions fall to the else branch, which ranks player 1 second.
            if (data.Player1Position < data.Player2Position)
            {
                resultsP1Panel.transform.SetAsFirstSibling();
                resultsP1PositionText.text = "1st";
                resultsP2PositionText.text = "2nd";
            }
            else
            {
                resultsP1Panel.transform.SetAsLastSibling();
                resultsP1PositionText.text = "2nd";
                resultsP2PositionText.text = "1st";
            }

            // Each player's flag comes from the country stored under that player's own preference
            // key.
            resultsP1Flag.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
            resultsP2Flag.sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country_2"));
        }
    }

    public void SetDisciplineGroup()
    {
        discNameText.gameObject.SetActive(true);
        discNameText.text = discData.DisciplineName;

        discLogo.gameObject.SetActive(true);
        discLogo.sprite = discData.DisciplineLogo;
    }

    #region Bonuses

    public void ShowBonuses()
    {
        Debug.Log("ShowBonuses()");
        panelBonuses.SetActive(true);

        BonusController bonusController = BonusController.Instance;
        List<Bonus> bonuses = bonusController.GetActiveBonuses();
        bonusesToPickup = new List<UIBonus>();

        for (int i = 0; i < bonuses.Count; i++)
        {
            GameObject bonusCard = Instantiate(bonusPrefab);
            // SetParent keeps the world transform, so local scale and position are reset after it
            // to place the card at the panel's origin.
            bonusCard.transform.SetParent(panelBonuses.transform);
            bonusCard.transform.localScale = Vector3.one;
            bonusCard.transform.localPosition = Vector3.zero;
            RectTransform bonusCardRect = bonusCard.GetComponent<RectTransform>();
            bonusCardRect.anchoredPosition = Vector3.zero;

            UIBonus uiBonus = bonusCard.GetComponent<UIBonus>();
            BonusScriptable bonusData = bonusController.GetBonusData(bonuses[i]);
            // Experience is read for the mastery level held before this game. When mastery was
            // just reached, the stored level already includes it, so a stored 3 reads
            // masteryExperience[2].
            int mastery = Prefs.GetMasteryLevel(data.Disc);
            if (data.masteryReached)
                mastery--;
            int exp = bonusController.GetBonusData(bonuses[i]).masteryExperience[mastery];
            // The bonus text fills {0} with the experience amount and {1} with the discipline
            // name.
            uiBonus.bonusText.text = string.Format(bonusData.text, exp, discData.DisciplineName);
            // exp is declared inside the loop, so each card's listener keeps its own amount.
            uiBonus.button.onClick.AddListener(() => CollectBonus(exp));
            uiBonus.Hide();
            bonusesToPickup.Add(uiBonus);
        }

        masteryGainedInfo.button.onClick.AddListener(() => CollectMastery());

        ShowNextBonus();
    }

    /// <summary>
    /// The mastery card comes first, and clearing masteryReached sends the next call on to the
    /// cards. Once both are done, any pending button display is replaced by one new 1.6 s delay.
    /// </summary>
    private void ShowNextBonus()
    {
        if (data.masteryReached)
        {
            masteryGainedInfo.gameObject.SetActive(true);
            masteryGainedInfo.Show();
            data.masteryReached = false;
        }
        else if (bonusesToPickup.Count > 0)
        {
            bonusesToPickup[0].Show();
        }
        else
        {
            CancelInvoke("DelayedShowButtons");
            Invoke("DelayedShowButtons", 1.6f);

            Invoke("DelayedInterstitial", 1.6f);
        }
    }

    private void DelayedShowButtons()
    {
        panelGameOverAnim.SetTrigger("ShowButtons");
    }

    private void DelayedInterstitial()
    {
        bool isTheAdsGuyActive = GameOver.Instance.InitTheAdsGuy();
        AdsController.Instance.HandleInterstitials(isTheAdsGuyActive);
    }

    /// <summary>
    /// Launches the medal flight before advancing, so the next card can appear while the medal is
    /// still in the air.
    /// </summary>
    private void CollectMastery()
    {
        Timing.RunCoroutine(SpawnMedalFlying());

        masteryGainedInfo.Collect();
        AudioController.Instance.PlayBonusMedal();

        ShowNextBonus();
    }

    private void CollectBonus(int expAmount)
    {
        // Guards against a click that arrives after the queue is empty.
        if (bonusesToPickup.Count == 0)
            return;

        // One flying icon is spawned per experience point, and each adds one experience when it
        // lands.
        Timing.RunCoroutine(SpawnExpFlying(expAmount));

        bonusesToPickup[0].Collect();
        bonusesToPickup.Remove(bonusesToPickup[0]);
        // The cards stand in the order of the active bonuses, so the first one is collected.
        BonusController.Instance.GetActiveBonuses().RemoveAt(0);

        AudioController.Instance.PlayBonusExp();

        ShowNextBonus();
    }

    private IEnumerator<float> SpawnMedalFlying()
    {
        UIFlyingItem medal = Instantiate(medalFlyingPrefab).GetComponent<UIFlyingItem>();
        medal.transform.SetParent(panelBonuses.transform);
        medal.transform.localPosition = Vector3.zero;
        medal.transform.localScale = Vector3.one;

        // The stored mastery level already counts the new medal, so its slot is one lower;
        // medalFlyingTargets needs an entry for every reachable level.
        medal.Fly(medalFlyingStart.position, medalFlyingTargets[Prefs.GetMasteryLevel(data.Disc) - 1].position, true, Prefs.GetMasteryLevel(data.Disc));

        // Waits out the one-second flight. masteryReached was cleared when the card was shown, so
        // this lights every medal up to the stored level and reveals the new one.
        yield return Timing.WaitForSeconds(1f);

        SetMasteryMedals(data.masteryReached);
    }

    private void Update()
    {
        // While the Pause key is held, one experience icon is spawned every frame, and each adds
        // one experience when it lands.
        if(Input.GetKey(KeyCode.Pause))
        {
            Timing.RunCoroutine(SpawnExpFlying(1));
        }
    }

    /// <summary>
    /// Spawns amount icons, each with a randomly jittered start and target, staggered by 0.05 to
    /// 0.15 s (0.03 to 0.075 s for an ad reward). Ten normal icons take 0.5 to 1.5 s to launch, and
    /// an amount of zero spawns nothing.
    /// </summary>
    private IEnumerator<float> SpawnExpFlying(int amount, bool isAdReward=false)
    {
        for (int i = 0; i < amount; i++)
        {
            UIFlyingItem expIcon = Instantiate(expFlyingPrefab).GetComponent<UIFlyingItem>();
            expIcon.transform.SetParent(panelBonuses.transform);
            expIcon.transform.localPosition = Vector3.zero;
            expIcon.transform.localScale = Vector3.one;

            Vector3 start;

            if (isAdReward)
            {
                start = expAdRewardFlyingStart.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.05f, 0.05f), 0);
            }
            else
            {
                start = expFlyingStart.position + new Vector3(Random.Range(-0.15f, 0.15f), Random.Range(-0.05f, 0.05f), 0);
            }

            expIcon.Fly(start, expFlyingTarget.position + new Vector3(Random.Range(-0.25f, 0.25f), Random.Range(-0.05f, 0.05f), 0));

            if (isAdReward)
            {
                yield return Timing.WaitForSeconds(Random.Range(0.03f, 0.075f));
            }
            else
            {
                yield return Timing.WaitForSeconds(Random.Range(0.05f, 0.15f));
            }
        }

        // The ad reward hid the buttons, so they come back 0.8 s after the last icon launches,
        // replacing any pending display.
        if (isAdReward)
        {
            CancelInvoke("DelayedShowButtons");
            Invoke("DelayedShowButtons", 0.8f);
        }
    }

    /// <summary>
    /// Grays every medal, then lights the first level medals. willBeAdding lights one fewer,
    /// clamped to 0..5, so a stored level of 4 shows 3 lit before the new medal lands. Without
    /// willBeAdding, medals needs at least as many entries as the stored level.
    /// </summary>
    public void SetMasteryMedals(bool willBeAdding=false)
    {
        int level = Prefs.GetMasteryLevel(data.Disc);

        if (willBeAdding)
            level = Mathf.Clamp(level - 1, 0, 5);

        for (int i = 0; i < medals.Length; i++)
        {
            medals[i].material = medalOverlayGray;
        }

        for (int i = 0; i < level; i++)
        {
            medals[i].material = null;
        }
    }

    /// <summary>
    /// Hides the buttons while the reward icons fly; SpawnExpFlying shows them again afterwards.
    /// </summary>
    public void AdGuyRewardExp(int amount)
    {
        Timing.RunCoroutine(SpawnExpFlying(amount, true));

        AudioController.Instance.PlayBonusExp();

        panelGameOverAnim.SetTrigger("HideButtons");
    }
    #endregion

    #region Buttons

    public void ButtonHome()
    {
        // If the rate prompt is shown, navigation stops here; goHome is passed on to UIRate.
        if (CheckForRate(true))
            return;

        GameState.SkipTapToStart = true;
        SceneManager.LoadScene(0);
        AudioController.Instance.PlayMusicMainMenu();
    }

    public void ButtonRetry()
    {
        if (CheckForRate(false))
            return;

        // Technical disciplines clear their stored competition results before replaying.
        if (discData.isTechnical)
            ResultHolder.Instance.ResetTechnicalCompetition(discData.Discipline);

        // Loads the discipline's scene in place of the current ones, then adds scene 1 on top
        // asynchronously.
        SceneManager.LoadScene(discData.sceneNumber, LoadSceneMode.Single);
        SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        AudioController.Instance.SetMusicVolumeSmooth(0f, 1f);
    }

    public void ButtonLeaderboard()
    {
        SocialController.Instance.ShowLeaderboard(data.Disc);
    }

    public void ButtonShare()
    {
        // Shares player 1's score in the discipline's format, without the suffix.
        Share.instance.ShareScore(scoreP1.ToString(discData.scoreFormat), data.Disc);
    }

    public void ButtonRemoveAds()
    {
        IAPController.Instance.BuyRemoveAds();
    }

    /// <summary>
    /// Until the Rated flag is set, each home or retry press adds one to GamesToRate. The 14th
    /// press resets it to 0, opens the prompt and returns true.
    /// </summary>
    private bool CheckForRate(bool goHome)
    {
        if (!Prefs.GetBool("Rated"))
        {
            Prefs.AddInt("GamesToRate", 1);

            if (Prefs.GetInt("GamesToRate") >= 14)
            {
                Prefs.SetInt("GamesToRate", 0);
                ShowRate(goHome);
                return true;
            }
        }

        return false;
    }

    private void ShowRate(bool goHome)
    {
        uiRate.Show(goHome);
    }

    public void ShowLevelUp(bool wasUnlocked)
    {
        // Activated before Init so the level-up panel is live when it is set up.
        uiLevelUp.gameObject.SetActive(true);
        uiLevelUp.Init(wasUnlocked);
    }

    #endregion
}
