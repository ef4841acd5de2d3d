/*
 * Holds the weightlifting screen's UI references and the per-match data that the phase states and
 * competition controller read and write: the chosen weight, whose turn it is, three-slot score
 * arrays per player and which side a failed lift falls to. It drives a small state machine:
 * assigning CurrentUIState runs the old state's OnExit and the new one's OnEnter, Update calls the
 * current state's OnUpdate each frame, and OnButtonClicked forwards taps to it. Last attempted
 * weights are kept in PlayerPrefs under separate keys for single-player, player one and player
 * two. ResetUI returns the screen to weight selection.
 */
using MovementEffects;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIControllerWeightlifting : MonoBehaviour
{
    [Header("GameUI")]
    public Slider RightPowerSliderController;
    public Slider LeftPowerSliderController;
    public Slider VerticalPowerSliderController;
    public Slider VerticalLiftSliderController;
    public Slider VerticalBalanceSliderController;
    public Button LiftButton;
    public Button ResetButton;
    public Button IncreaseWeightButton;
    public Button DecreaseWeightButton;
    public Button StartWeightliftingButton;
    public Button LastAttemptButton;
    public GameObject FlagUI;
    public Text CountdownText;
    public Text ResultText;
    public GameObject PlayPanel;
    public GameObject SetWeightPanel;
    public GameObject OnePlayerPanel;
    public GameObject TwoPlayerPanel;
    public GameObject TapForNextAttempt;

    [Header("Interactive elements")]
    public GameObject Plates;
    public TextMeshPro ScoreBoardAttempt;
    public TextMeshPro ScoreBoardWeight;
    public TextMeshPro CurrentPlayerText;
    public TextMeshPro CountText;
    public TextMeshPro GetReadyText;
    public GameObject Lights;
    public GameObject FlagPlayer;

    [Header("Popups")]
    public GameObject SetWeightPopup;

    [Header("Sprites")]
    public Sprite LightBase;
    public Sprite LightOk;
    public Sprite LightFail;

    [Header("Controllers")]
    public CompetitionControllerWeightlifting competitionController;
    public WeightController weightController;
    public InputButtonEnable inputButtonEnable;
    public InputDetectorWeightlift inputDetectorWeightLift;
    [SerializeField]
    private UIResultsController uiResultsController;

    [Header("Camera")]
    public Camera cameraUI;

    [Header("Animators")]
    public Animator animatorUI;

    #region Private Fields
    /// <summary>
    /// Null until first assigned; Update dereferences it every frame, so a state must be set before
    /// the first Update runs.
    /// </summary>
    private IState currentUIState;

    public GameObject setWeightPopup;
    private float maxWeight;
    private float minWeight;
    private float currentWeight;
    public int attemptNumber1Player;
    public int attemptNumber2Player;

    private float[] score1Player;
    private float[] score2Player;
    private float[] attemptScore1Player;
    private float[] attemptScore2Player;
    private float bestScore1Player;
    private float bestScore2Player;
    private bool is2Player;
    private bool isCurrentPlayer2;
    private bool leftFailAnimation;

    #endregion

    #region Public Properties
    public IState CurrentUIState
    {
        get
        {
            return currentUIState;
        }
        set
        {
            // Assigning the state that is already active is ignored, so its OnEnter is not run a
            // second time.
            if (currentUIState == value) return;

            if (currentUIState != null)
                currentUIState.OnExit();

            currentUIState = value;
            // Assigning null throws here, after the previous state has already run OnExit.
            currentUIState.OnEnter();
        }
    }


    #endregion

    #region Unity Messages

    void Awake()
    {
        // Three slots each, indexed 0 to 2 by attempt; the getters and setters below throw for any
        // other index.
        attemptScore1Player = new float[3];
        attemptScore2Player = new float[3];
        score1Player = new float[3];
        score2Player = new float[3];
        SetIsCurrentPlayer2(false);
    }

    void Start()
    {
        // In two-player games the results panel is filled half a second after start rather than
        // immediately.
        if (GameState.Is2PlayerGame)
            Timing.CallDelayed(0.5f, () => uiResultsController.SetResults(false));
    }

    public void ShowResults()
    {
        // Skipped once the attempt counter reads 3.
        if (ResultHolder.Instance.CurrentAttempt != 3)
            uiResultsController.SetResults(false);
    }

    public void ResetResults()
    {
        uiResultsController.ResetResults();
    }

    void Update()
    {
        currentUIState.OnUpdate();
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// The button must carry an EventTrigger component; each call appends another PointerDown
    /// entry, so calling twice makes one press run the action twice.
    /// </summary>
    public void CreateEventOnPointerDownForElement(GameObject button, UnityEngine.Events.UnityAction<BaseEventData> action)
    {
        EventTrigger eventTrigger = button.GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
        entry.callback = new EventTrigger.TriggerEvent();
        UnityEngine.Events.UnityAction<BaseEventData> callback = new UnityEngine.Events.UnityAction<BaseEventData>(action.Invoke);
        entry.callback.AddListener(callback);
        eventTrigger.triggers.Add(entry);
    }

    /// <summary>
    /// Mirrors the PointerDown helper for PointerUp, with the same need for an EventTrigger and the
    /// same stacking of repeated calls.
    /// </summary>
    public void CreateEventOnPointerUpForElement(GameObject button,
                                                 UnityEngine.Events.UnityAction<BaseEventData> action)
    {
        EventTrigger eventTrigger = button.GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerUp;
        entry.callback = new EventTrigger.TriggerEvent();
        UnityEngine.Events.UnityAction<BaseEventData> callback = new UnityEngine.Events.UnityAction<BaseEventData>(action.Invoke);
        entry.callback.AddListener(callback);
        eventTrigger.triggers.Add(entry);
    }

    public void ResetUI()
    {
        // In two-player mode each reset passes the turn to the other player, so calling it twice
        // for one attempt leaves the same player up.
        if (is2Player)
            isCurrentPlayer2 = !isCurrentPlayer2;

        uiResultsController.ResetResults();
        RightPowerSliderController.value = 0;
        LeftPowerSliderController.value = 0;
        LiftButton.gameObject.SetActive(false);
        CompetitionControllerWeightlifting.Instance.HideNextAttemptTap();

        // Every child of Lights goes back to the neutral sprite, clearing the signals and red
        // lights of the last attempt.
        for (int i = 0; i < Lights.transform.childCount; i++)
        {
            Lights.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = LightBase;
        }

        // Uses the Animator on this object's first child, so that child's place in the hierarchy
        // matters.
        gameObject.transform.GetChild(0).GetComponent<Animator>().Play("SetWeight");
        SetWeightPanel.SetActive(true);
    }

    public void SetWeightPopupActive()
    {
        setWeightPopup.SetActive(true);
    }

    public float GetMaxWeight()
    {
        return maxWeight;
    }

    /// <summary>
    /// Returns 50 when nothing has been saved yet; the single-player, player-one and player-two
    /// values use three distinct PlayerPrefs keys and never share a value.
    /// </summary>
    public float GetSinlePlayerLastAttempt()
    {
        float weight;

        if (PlayerPrefs.HasKey("SinglePlayerLastAttempt"))
        {
            weight = PlayerPrefs.GetFloat("SinglePlayerLastAttempt");
        }
        else
        {
            weight = 50;
        }

        Debug.Log("Last attempt loaded: " + weight);

        return weight;
    }

    public void SetSinglePlayerLastAttempt(float lastAttempt)
    {
        // Saving straight away writes the value to disk so it survives the app being closed.
        PlayerPrefs.SetFloat("SinglePlayerLastAttempt", lastAttempt);
        PlayerPrefs.Save();
        Debug.Log("Last attempt saved: " + lastAttempt);
    }

    public float Get1PlayerLastAttempt()
    {
        float weight;

        if (PlayerPrefs.HasKey("1PlayerLastAttempt"))
        {
            weight = PlayerPrefs.GetFloat("1PlayerLastAttempt");
        }
        else
        {
            weight = 50;
        }

        Debug.Log("Last attempt loaded: " + weight);

        return weight;
    }

    public void Set1PlayerLastAttempt(float lastAttempt)
    {
        PlayerPrefs.SetFloat("1PlayerLastAttempt", lastAttempt);
        PlayerPrefs.Save();
        Debug.Log("Last attempt saved: " + lastAttempt);
    }

    /// <summary>
    /// Same default of 50 as the other getters, without the log line.
    /// </summary>
    public float Get2PlayerLastAttempt()
    {
        float weight;

        if (PlayerPrefs.HasKey("2PlayerLastAttempt"))
        {
            weight = PlayerPrefs.GetFloat("2PlayerLastAttempt");
        }
        else
        {
            weight = 50;
        }

        return weight;
    }

    public void Set2PlayerLastAttempt(float lastAttempt)
    {
        PlayerPrefs.SetFloat("2PlayerLastAttempt", lastAttempt);
        PlayerPrefs.Save();
    }

    public float GetCurrentWeight()
    {
        return currentWeight;
    }

    /// <summary>
    /// Plain store with no range check; the lift state reads it to size its timing bar, e.g. 120
    /// sets the bar's maximum to 0.75.
    /// </summary>
    public void SetCurrentWeight(float currentWeight)
    {
        this.currentWeight = currentWeight;
    }

    public void SetIs2Player(bool is2Player)
    {
        this.is2Player = is2Player;
    }

    public bool GetIs2Player()
    {
        return is2Player;
    }

    /// <summary>
    /// Awake sets this to false, so player one starts; ResetUI toggles it in two-player games.
    /// </summary>
    public void SetIsCurrentPlayer2(bool isCurrentPlayer2)
    {
        this.isCurrentPlayer2 = isCurrentPlayer2;
    }

    public bool GetIsCurrentPlayer2()
    {
        return isCurrentPlayer2;
    }

    public float GetScore1Player(int attempt)
    {
        return score1Player[attempt];
    }

    public void SetScore1Player(float weight, int attempt)
    {
        score1Player[attempt] = weight;
    }

    public float GetAttemptScore1Player(int attempt)
    {
        return attemptScore1Player[attempt];
    }

    public void SetAttempScore1Player(float weight, int attempt)
    {
        attemptScore1Player[attempt] = weight;
    }

    public float GetScore2Player(int attempt)
    {
        return score2Player[attempt];
    }

    public void SetScore2Player(float weight, int attempt)
    {
        score2Player[attempt] = weight;
    }

    public float GetAttemptScore2Player(int attempt)
    {
        return attemptScore2Player[attempt];
    }

    public void SetAttempScore2Player(float weight, int attempt)
    {
        attemptScore2Player[attempt] = weight;
    }

    /// <summary>
    /// The hold state sets this just before switching to its lose phase; true means the left bar
    /// failed, which includes ties, and false means the right bar did.
    /// </summary>
    public void SetLeftFailAnimation(bool leftFailAnimation)
    {
        this.leftFailAnimation = leftFailAnimation;
    }

    public bool GetLeftFailAnimation()
    {
        return leftFailAnimation;
    }

    public void ShowScoreBoard()
    {
        ScoreBoardAttempt.gameObject.SetActive(true);
        ScoreBoardWeight.gameObject.SetActive(true);
    }

    /// <summary>
    /// Forwards to whichever state is current; the lift state ignores taps here and the hold state
    /// adds power to the tapped side.
    /// </summary>
    public void OnButtonClicked(bool isLeftButton)
    {
        CurrentUIState.OnButtonClick(isLeftButton);
    }
    #endregion

}
