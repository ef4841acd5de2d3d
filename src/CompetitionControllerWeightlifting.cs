/*
 * Drives a weightlifting contest as a series of phases. Each phase pairs a UI state object on the
 * UI controller with a matching state object on whichever player controller is active. Awake
 * starts both in the set-weight phase for the first player, creates the result storage and shows
 * the scoreboard after 3.1 seconds. ChangeToPlayerController picks the controller that later
 * ChangeToState calls drive. The next-attempt tap runs a short flag-and-reset sequence that
 * returns to set weight, and the game-over coroutine hands GameOverDataStorage to the GameOver
 * screen or reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MovementEffects;
using TMPro;
using UnityEngine.UI;

public class CompetitionControllerWeightlifting : MonoBehaviour 
{
    public GameOverData GameOverDataStorage;
    public UIControllerWeightlifting uiController;
    public PlayerControllerWeightlifting weightliftingPlayerController;
    public PlayerControllerWeightlifting weightliftingPlayerController2;

    public PlayerControllerWeightlifting weightliftPlayerUniversal;

    /// <summary>
    /// Assigned in Awake; Instance returns null until then and never creates an object.
    /// </summary>
    private static CompetitionControllerWeightlifting instance = null;

    //CONTROLLER PARAMETERS ---------------------------------------------------
    //TIMERS

    [HideInInspector]
    public int CurrentWeight; //Current weight of the bar

    [Header("Timers")]
    public float ToLiftTimer; //Countdown for the To-Lift phase
    public float LiftTimer; //Count up for the lift phase
    public float HoldTimer; //Countdown for the hold phase

    //CONSTANS
    [Header("Constans")]
    public float PowerPerTapConst; //Strength to lift the bar per TAP
    public float GravityPowerIncreaseFactorConst; //The stronger the player the more power is required to lift the bar. Based on the weight of the bar

    //Phase Durations
    public float ToLiftPhaseDuration; //amount of time till Lift Phase starts
    public float LiftPhaseDuration; // amount of time in the lift phase
    public float HoldPhaseDuration; // amount of time to hold the bar
    public float FirstPhaseThreshHold;

    [Header("Factors")]
    public float PowerPerTap; //Strength to lift the bar per TAP
    public float BasicGravityPower; // the minimum amount of strength required to lift the bar
    public float GravityPowerIncreaseFactor; ////The stronger the player the more power is required to lift the bar. Based on the weight of the bar
    public float Phase2GravityPowerIncreaseMultiplier;
    public float Phase2DivisorPerTap; // in phase 2 dificulty depends on Bar weight and is divided by a number




    [Header("Players")]
    public GameObject Player1;
    public GameObject Player2;

    //For Initialization
    void Awake()
    {

        instance = this;

        // Both players start on attempt 1. The initial states are created directly here, so
        // PhaseState stays 0 until the first ChangeToState call.
        uiController.attemptNumber1Player = 1;
        uiController.attemptNumber2Player = 1;
        uiController.SetIs2Player(GameState.Is2PlayerGame);

        uiController.CurrentUIState = new WeightliftingSetWeightUIState(uiController);
        // The first player's controller is the one driven at start.
        weightliftPlayerUniversal = weightliftingPlayerController;
        weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingSetWeightState(weightliftPlayerUniversal);


        uiController.enabled = true;
        weightliftingPlayerController.enabled = true;
        weightliftingPlayerController2.enabled = true;


        GameOverDataStorage = new GameOverData(Discipline.Weightlifting);

        //Start Coroutine hides scoreboard at start of game, till showing it after 3.1 secs
        uiController.ScoreBoardAttempt.gameObject.SetActive(false);
        uiController.ScoreBoardWeight.gameObject.SetActive(false);


        StartCoroutine(ShowScoreBoard(3.1f));

        Debug.Log(name + " is Awake");

    }

    public static CompetitionControllerWeightlifting Instance
    {
        get { return instance; }
    }









    //Functions To Call Different UI Phases


    public enum Phase
    {
        SetWeight, ToLift, Lift, Hold, Win, Lose01, Lose02, Lose03
    }

    /// <summary>
    /// Replaces both state objects with new ones, so each phase starts fresh. When the turn
    /// changes, call ChangeToPlayerController first, because only the current
    /// weightliftPlayerUniversal gets the new state. Win and the three losses all record PhaseState
    /// 5, and the losses differ only in the number 1 to 3 passed to both states.
    /// </summary>
    public void ChangeToState(Phase nextPhase)
    {
        switch (nextPhase)
        {
            case Phase.SetWeight:
                uiController.CurrentUIState = new WeightliftingSetWeightUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingSetWeightState(weightliftPlayerUniversal);
                PhaseState = 1;
                break;
            case Phase.ToLift:
                uiController.CurrentUIState = new WeightliftingToLiftUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingToLiftState(weightliftPlayerUniversal);
                PhaseState = 2;
                break;
            case Phase.Lift:
                uiController.CurrentUIState = new WeightliftingLiftUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingLiftState(weightliftPlayerUniversal);
                PhaseState = 3;
                break;
            case Phase.Hold:
                uiController.CurrentUIState = new WeightliftingHoldUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingHoldState(weightliftPlayerUniversal);
                PhaseState = 4;
                break;
            case Phase.Win:
                uiController.CurrentUIState = new WeightliftingWinUIState(uiController);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingWinState(weightliftPlayerUniversal);
                PhaseState = 5;
                break;
            case Phase.Lose01:
                uiController.CurrentUIState = new WeightliftingLoseUIState(uiController, 1);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingLoseState(weightliftPlayerUniversal, 1);
                PhaseState = 5;
                break;
            case Phase.Lose02:
                uiController.CurrentUIState = new WeightliftingLoseUIState(uiController, 2);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingLoseState(weightliftPlayerUniversal, 2);
                PhaseState = 5;
                break;
            case Phase.Lose03:
                uiController.CurrentUIState = new WeightliftingLoseUIState(uiController, 3);
                weightliftPlayerUniversal.CurrentPlayerState = new WeightliftingLoseState(weightliftPlayerUniversal, 3);
                PhaseState = 5;
                break;
        }

    }



    public void ResetCompetition()
    {
        StartCoroutine(GameOverWeight(2));
    }

    public void ChangeToPlayerController(int playerNumber)
    {



        // 1 selects the first controller and any other number selects the second. The controller
        // that was replaced keeps its last state.
        if (playerNumber == 1)
        {
            weightliftPlayerUniversal = weightliftingPlayerController;
        }
        else
        {
            weightliftPlayerUniversal = weightliftingPlayerController2;
        }

    }

    public void ShowNextAttempTap()
    {
        // The prompt appears after one second, but the flag is cleared at once, so NextAttemptTap
        // is accepted during that second too.
        Timing.CallDelayed(1f, () => uiController.TapForNextAttempt.SetActive(true));
        nextAttemptTapped = false;
    }

    public void HideNextAttemptTap()
    {
        uiController.TapForNextAttempt.SetActive(false);
    }

    public void NextAttemptTap()
    {
        // Taps are accepted once per prompt. The coroutine waits 0.1 s and shows the flag. After
        // 0.4 s it resets the UI and returns to SetWeight, and after 0.5 s more it shows results
        // in two-player games.
        if (!nextAttemptTapped)
        {
            StartCoroutine(NextAttemptWeight(.1f));
            HideNextAttemptTap();
            nextAttemptTapped = true;
        }
    }

    public void NextAttempt()
    {
    }

    public IEnumerator GameOverWeight(float delay)
    {

        // ResetCompetition passes a two-second delay.
        yield return new WaitForSeconds(delay);
        if (GameOver.Instance != null)
        {
            GameOver.Instance.ShowGameOver(GameOverDataStorage);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    public IEnumerator NextAttemptWeight(float delay)
    {
        yield return new WaitForSeconds(delay);
        ShowFlag();
        yield return new WaitForSeconds(.4f);
        uiController.ResetUI();
        ChangeToState(Phase.SetWeight);
        yield return new WaitForSeconds(.5f);

        if (GameState.Is2PlayerGame)
            uiController.ShowResults();
    }

    public IEnumerator ShowScoreBoard(float delay)
    {
        yield return new WaitForSeconds(delay);
        uiController.ShowScoreBoard();
    }

    public void ShowFlag()
    {
        // In two-player games the flag follows the current player, reading Country_2 for player 2
        // and Country otherwise. The stored integer is cast to Country.
        if (uiController.GetIs2Player())
        {
            if (uiController.GetIsCurrentPlayer2())
            {
                uiController.FlagUI.GetComponent<Image>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country_2"));
            }
            else
            {
                uiController.FlagUI.GetComponent<Image>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
            }
        }
        else
        {
            uiController.FlagUI.GetComponent<Image>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));
        }
        uiController.FlagUI.GetComponent<Animator>().Play("GameOverShow");
    }

    public void ButtonPause()
    {
        UIPause.Instance.PauseGame();
    }

    //For button clicks during gameplay
    public void ButtonClick(bool isLeftButton)
    {
        // Input goes to the current UI state, so a button's effect depends on the phase.
        uiController.CurrentUIState.OnButtonClick(isLeftButton);
    }

    private bool canTap = false;

    public void SetCanTap(bool canTap)
    {
        this.canTap = canTap;
    }

    public bool GetCanTap()
    {
        return canTap;
    }

    /// <summary>
    /// Numeric form of the phase set by ChangeToState: 1 to 4 for set weight through hold, 5 once a
    /// lift is decided.
    /// </summary>
    int PhaseState = 0;

    private bool nextAttemptTapped = false;




}
