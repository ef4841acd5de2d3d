/*
 * Runs the weight-selection screen shown before each lift. It labels the current player and works
 * out the lowest weight they may choose from their earlier scores. The player then steps the
 * weight between that floor and 999 with plus and minus buttons, or reuses the weight of their
 * last attempt. OnEnter wires pointer handlers onto the buttons' EventTriggers and OnExit clears
 * them, so each entry starts with one set of handlers. OnUpdate redraws the weight and repeats a
 * held button once it has been down for a second. Starting the lift saves the chosen weight as the
 * player's last attempt, derives the power per tap from it and moves the competition to the ToLift
 * phase.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// SetWeight/WinMessage UI state for Wightlifting.
/// </summary>
public class WeightliftingSetWeightUIState : IState
{
    public UIControllerWeightlifting uiController;
    public PlayerControllerWeightlifting playerController;

    /// <summary>
    /// Static, so the chosen weight survives between instances and entries and can be read from
    /// other classes. SetLastAttempt in OnEnter still sees the previous value, before it is reset
    /// to the floor.
    /// </summary>
    public static float currentWeight;
    private float maxWeight;
    /// <summary>
    /// Floor for the weight, set by the two AttemptAndScore methods: either 50 or one above the
    /// player's best successful score.
    /// </summary>
    private float minWeight;
    /// <summary>
    /// Hold state for each button: set on pointer down, cleared on pointer up and read each frame
    /// by OnUpdate.
    /// </summary>
    private bool isDecreaseButtonDown;
    private bool isIncreaseButtonDown;
    private float pointerTimerDec;
    private float pointerTimerInc;
    /// <summary>
    /// Set once a hold has repeated, so releasing the button plays one more sound.
    /// </summary>
    private bool playSoundOnPointerUpDec;
    private bool playSoundOnPointerUpInc;
    private bool blinkText;
    private Color scoreWeightColor;
    private int blinkTimes;
    private int alphaHelper = -1;
    private float blinkTimer = 1;
    private float bestScore;

    public WeightliftingSetWeightUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnEnter()
    {
        Debug.Log(uiController.attemptNumber1Player + " | " + uiController.attemptNumber2Player);

        // This runs before the floor and ceiling are set for this entry, so the button states it
        // sets are refreshed again at the end of OnEnter.
        SetLastAttempt();

        uiController.CreateEventOnPointerDownForElement(uiController.IncreaseWeightButton.gameObject, IncreaseWeightDown);
        uiController.CreateEventOnPointerUpForElement(uiController.IncreaseWeightButton.gameObject, IncreaseWeightUp);
        uiController.CreateEventOnPointerDownForElement(uiController.DecreaseWeightButton.gameObject, DecreaseWeightDown);
        uiController.CreateEventOnPointerUpForElement(uiController.DecreaseWeightButton.gameObject, DecreaseWeightUp);
        uiController.CreateEventOnPointerDownForElement(uiController.StartWeightliftingButton.gameObject, StartWeightlifting);
        uiController.CreateEventOnPointerDownForElement(uiController.LastAttemptButton.gameObject, LastAttempt);

        // Board, player object and floor all follow whichever player is current.
        HandlePlayersAndBoards(uiController.GetIsCurrentPlayer2());

        if (uiController.GetIs2Player())
        {
            if (uiController.GetIsCurrentPlayer2())
            {
                Handle2PlayerAttemptAndScore();
            }
            else
            {
                Handle1PlayerAttemptAndScore();
            }
        }
        else
        {
            Handle1PlayerAttemptAndScore();
        }

        if (uiController.attemptNumber1Player > 1)
        {
            Debug.Log("Is Player 2 Current: "+ uiController.GetIsCurrentPlayer2());

            Debug.Log("Player 1 Attemption: "+ uiController.attemptNumber1Player);
            Debug.Log("Player 1 Attempt 1 Score: " + uiController.GetAttemptScore1Player(0) + "|  Score: "+ uiController.GetScore1Player(0));
            Debug.Log("Player 1 Attempt 2 Score: " + uiController.GetAttemptScore1Player(1) + "|  Score: " + uiController.GetScore1Player(1));
            Debug.Log("Player 1 Attempt 3 Score: " + uiController.GetAttemptScore1Player(2) + "|  Score: " + uiController.GetScore1Player(2));

            Debug.Log("Player 2 Attempt 1 Score: " + uiController.GetAttemptScore2Player(0) + "|  Score: " + uiController.GetScore2Player(0));
            Debug.Log("Player 2 Attempt 2 Score: " + uiController.GetAttemptScore2Player(1) + "|  Score: " + uiController.GetScore2Player(1));
            Debug.Log("Player 2 Attempt 3 Score: " + uiController.GetAttemptScore2Player(2) + "|  Score: " + uiController.GetScore2Player(2));

        }

        // The upper limit is 999; the +1 checks in OnUpdate and IncreaseWeightDown read it here.
        maxWeight = 999f;
        // The floor has to be computed first because the weight starts at it, so the minus button
        // begins disabled. For example, after a first lift of 80, the second attempt opens at 81.
        currentWeight = minWeight;
        // The weight is shown with a fixed .00 suffix; OnUpdate rewrites this text every frame.
        uiController.ScoreBoardWeight.text = currentWeight + ".00";
        uiController.weightController.checkWeight(currentWeight);
        uiController.SetCurrentWeight(currentWeight);

        changeSpriteDescreaseButton();
        changeSpriteInscreaseButton();

        CompetitionControllerWeightlifting.Instance.weightliftPlayerUniversal.fart.gameObject.SetActive(false); //Stop playing fart in case the player lost while performing a weightlifting move
    }

    /// <summary>
    /// Switches the board to one player: label, colour, attempt text and a flag for the country
    /// stored in prefs under Country or Country_2. It then tells the competition controller which
    /// player controller to use and shows only that player's object.
    /// </summary>
    public void HandlePlayersAndBoards(bool isPlayer2)
    {
        if (isPlayer2)
        {
            Debug.Log("Sec player is now");

            uiController.CurrentPlayerText.text = "P2";
            uiController.CurrentPlayerText.color = new Color32(250, 82, 23, 255);
            uiController.ScoreBoardAttempt.color = new Color32(250, 82, 23, 255);
            uiController.ScoreBoardAttempt.text = "PLAYER 2   ATTEMPT " + uiController.attemptNumber2Player;
            uiController.FlagPlayer.GetComponent<SpriteRenderer>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country_2"));

            CompetitionControllerWeightlifting.Instance.weightliftingPlayerController.isPlayer2 = true;
            CompetitionControllerWeightlifting.Instance.ChangeToPlayerController(2);
            CompetitionControllerWeightlifting.Instance.Player1.SetActive(false);
            CompetitionControllerWeightlifting.Instance.Player2.SetActive(true);
        }
        else
        {
            uiController.CurrentPlayerText.text = "P1";
            uiController.CurrentPlayerText.color = new Color32(96, 175, 225, 255);
            uiController.ScoreBoardAttempt.color = new Color32(96, 175, 225, 255);
            uiController.ScoreBoardAttempt.text = "PLAYER 1   ATTEMPT " + uiController.attemptNumber1Player;
            uiController.FlagPlayer.GetComponent<SpriteRenderer>().sprite = ResourcesHolder.Instance.GetFlagForCountry((Country)Prefs.GetInt("Country"));

            CompetitionControllerWeightlifting.Instance.weightliftingPlayerController.isPlayer2 = false;
            CompetitionControllerWeightlifting.Instance.ChangeToPlayerController(1);
            CompetitionControllerWeightlifting.Instance.Player1.SetActive(true);
            CompetitionControllerWeightlifting.Instance.Player2.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the floor for player 1 from scores stored by the win and lose states, where a failed
    /// lift scores 0. Attempt 1 starts at 50, and later attempts start one above the best score so
    /// far. If every earlier attempt failed, the floor stays 50 and the last-attempt button is
    /// shown so the same weight can be tried again. For example, scores 90 and 0 on attempt 3 give
    /// 91. Equal scores take the second, which is the same value. An attempt number outside 1 to 3
    /// leaves the floor unchanged.
    /// </summary>
    public void Handle1PlayerAttemptAndScore()
    {
        if (uiController.attemptNumber1Player == 1)
        {
            minWeight = 50;
            uiController.LastAttemptButton.gameObject.SetActive(false);
        }
        else if (uiController.attemptNumber1Player == 2)
        {
            if (uiController.GetScore1Player(0) > 0)
            {
                minWeight = uiController.GetScore1Player(0)+1;
                uiController.LastAttemptButton.gameObject.SetActive(false);
            }
            else
            {
                minWeight = 50;
                uiController.LastAttemptButton.gameObject.SetActive(true);
            }
        }
        else if (uiController.attemptNumber1Player == 3)
        {
            if (uiController.GetScore1Player(0)> 0 || uiController.GetScore1Player(1) > 0)
            {
                if (uiController.GetScore1Player(0) > uiController.GetScore1Player(1))
                {
                    minWeight = uiController.GetScore1Player(0) + 1;
                }
                else
                {
                    minWeight = uiController.GetScore1Player(1) + 1;
                }
                uiController.LastAttemptButton.gameObject.SetActive(false);
            }
            else
            {
                minWeight = 50;
                uiController.LastAttemptButton.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same rules as the player 1 version, using player 2's counter and scores.
    /// </summary>
    public void Handle2PlayerAttemptAndScore()
    {
        if (uiController.attemptNumber2Player == 1)
        {
            minWeight = 50;
            uiController.LastAttemptButton.gameObject.SetActive(false);
        }
        else if (uiController.attemptNumber2Player == 2)
        {
            if (uiController.GetScore2Player(0) > 0)
            {
                minWeight = uiController.GetScore2Player(0) + 1;
                uiController.LastAttemptButton.gameObject.SetActive(false);
            }
            else
            {
                minWeight = 50;
                uiController.LastAttemptButton.gameObject.SetActive(true);
            }
        }
        else if (uiController.attemptNumber2Player == 3)
        {
            if (uiController.GetScore2Player(0) > 0 || uiController.GetScore2Player(1) > 0)
            {
                if (uiController.GetScore2Player(0) > uiController.GetScore2Player(1))
                {
                    minWeight = uiController.GetScore2Player(0) + 1;
                }
                else
                {
                    minWeight = uiController.GetScore2Player(1) + 1;
                }
                uiController.LastAttemptButton.gameObject.SetActive(false);
            }
            else
            {
                minWeight = 50;
                uiController.LastAttemptButton.gameObject.SetActive(true);
            }
        }
    }

    public void OnExit()
    {
        // Emptying the trigger lists removes the handlers OnEnter added, so the next entry does
        // not stack a second set.
        uiController.LastAttemptButton.GetComponent<EventTrigger>().triggers.Clear();
        uiController.IncreaseWeightButton.GetComponent<EventTrigger>().triggers.Clear();
        uiController.DecreaseWeightButton.GetComponent<EventTrigger>().triggers.Clear();
        uiController.StartWeightliftingButton.GetComponent<EventTrigger>().triggers.Clear();
        uiController.ResetResults();
    }

    public void OnUpdate()
    {
        // Redrawn every frame because the pointer handlers and LastAttempt change the weight
        // without touching the text.
        uiController.ScoreBoardWeight.text = currentWeight + ".00";

        if (isIncreaseButtonDown)
        {
            pointerTimerInc += Time.deltaTime;
            uiController.weightController.checkWeight(currentWeight);

            // Once a hold passes one second, the timer is not reset. From then on the weight moves
            // by 1 on every frame until release or the limit: at 60 frames per second that is 60
            // steps a second. checkWeight above receives the weight before this frame's step.
            if (pointerTimerInc >= 1 && currentWeight < maxWeight)
            {
                if (!playSoundOnPointerUpInc) playSoundOnPointerUpInc = true;
                currentWeight += 1;
                uiController.SetCurrentWeight(currentWeight);

                changeSpriteDescreaseButton();
                changeSpriteInscreaseButton();

                // A sound plays only when the weight lands on a multiple of 5, so a fast hold does
                // not play one per step.
                if (currentWeight % 5 == 0)
                {
                  AudioController.Instance.PlayAddWeight();
                }
            }
        }
        if (isDecreaseButtonDown)
        {
            pointerTimerDec += Time.deltaTime;
            uiController.weightController.checkWeight(currentWeight);

            if (currentWeight > minWeight && pointerTimerDec >= 1)
            {
                if (!playSoundOnPointerUpDec) playSoundOnPointerUpDec = true;
                currentWeight -= 1;
                uiController.SetCurrentWeight(currentWeight);

                changeSpriteDescreaseButton();
                changeSpriteInscreaseButton();

                if (currentWeight % 5 == 0)
                {
                    AudioController.Instance.PlayMinWeight();
                }
            }          
        }
    }

    /// <summary>
    /// A press steps the weight once straight away. At the ceiling it neither steps nor starts the
    /// hold. Button states are refreshed on release, not here.
    /// </summary>
    public void IncreaseWeightDown(BaseEventData baseEventData)
    {
        if(currentWeight < maxWeight)
        {
            currentWeight += 1;
            uiController.SetCurrentWeight(currentWeight);
            AudioController.Instance.PlayAddWeight();
            isIncreaseButtonDown = true;
        }
    }

    /// <summary>
    /// Release ends the hold and resets its timer, so the next press waits another second. It also
    /// refreshes both buttons for the new weight.
    /// </summary>
    public void IncreaseWeightUp(BaseEventData baseEventData)
    {
        if (playSoundOnPointerUpInc)
        {
            AudioController.Instance.PlayAddWeight();
            playSoundOnPointerUpInc = false;
        }
        isIncreaseButtonDown = false;
        pointerTimerInc = 0;
        changeSpriteDescreaseButton();
        changeSpriteInscreaseButton();
    }

    /// <summary>
    /// Here the hold flag is set even at the floor; OnUpdate's own floor check keeps the weight
    /// from going lower.
    /// </summary>
    public void DecreaseWeightDown(BaseEventData baseEventData)
    {
        if (currentWeight > minWeight)
        {
            currentWeight -= 1;
            uiController.SetCurrentWeight(currentWeight);
            AudioController.Instance.PlayMinWeight();
        }
        isDecreaseButtonDown = true;
    }

    public void DecreaseWeightUp(BaseEventData baseEventData)
    {
        if (playSoundOnPointerUpDec)
        {
            AudioController.Instance.PlayMinWeight();
            playSoundOnPointerUpDec = false;
        }
        isDecreaseButtonDown = false;
        pointerTimerDec = 0;
        changeSpriteDescreaseButton();
        changeSpriteInscreaseButton();
    }

    /// <summary>
    /// Saves the chosen weight as the current player's last attempt, which the last-attempt button
    /// offers if this lift fails, then swaps to the play panel.
    /// </summary>
    public void StartWeightlifting(BaseEventData baseEventData)
    {
        AudioController.Instance.PlayButtonClick();

        if (uiController.GetIs2Player())
        {
            if (uiController.GetIsCurrentPlayer2())
            {
                uiController.Set2PlayerLastAttempt(currentWeight);
            }
            else
            {
                uiController.Set1PlayerLastAttempt(currentWeight);
            }
        }
        else
        {
            uiController.SetSinglePlayerLastAttempt(currentWeight);
        }

        uiController.PlayPanel.SetActive(true);
        uiController.SetWeightPanel.SetActive(false);
        // Power per tap shrinks with the base-2 log of the weight above 49. A weight of 50 gives
        // log2(1) = 0, so the full constant; 113 gives log2(64) = 6, so the constant minus 10.8.
        // For weights from 50 up, the log is 0 or more.
        uiController.competitionController.PowerPerTap = uiController.competitionController.PowerPerTapConst - Mathf.Log(currentWeight - 49, 2) * 1.8f;
        Debug.Log(uiController.competitionController.BasicGravityPower);
        Debug.Log(Mathf.Pow(Mathf.Log(currentWeight, 4), 2) / 5f + " | " + Mathf.Log(currentWeight, 5) / 2f + " | " + uiController.competitionController.PowerPerTap);
        uiController.competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.ToLift);
    }

    /// <summary>
    /// Restores the weight the current player tried last; OnUpdate redraws the text.
    /// </summary>
    public void LastAttempt(BaseEventData baseEventData)
    {
        if (uiController.GetIs2Player())
        {
            if (uiController.GetIsCurrentPlayer2())
            {
                currentWeight = uiController.Get2PlayerLastAttempt();
            }
            else
            {
                currentWeight = uiController.Get1PlayerLastAttempt();
            }
        }
        else
        {
            currentWeight = uiController.GetSinlePlayerLastAttempt();
        }
       
        uiController.SetCurrentWeight(currentWeight);
        uiController.weightController.checkWeight(currentWeight);
        changeSpriteDescreaseButton();
    }

    /// <summary>
    /// Writes the current player's last attempted weight, with the .00 suffix, onto the
    /// last-attempt button's first child text. The AttemptAndScore methods decide whether that
    /// button is visible.
    /// </summary>
    public void SetLastAttempt()
    {
        if (uiController.GetIs2Player())
        {
            if (uiController.GetIsCurrentPlayer2())
            {
                uiController.LastAttemptButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = uiController.Get2PlayerLastAttempt() + ".00";
            }
            else
            {
                uiController.LastAttemptButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = uiController.Get1PlayerLastAttempt() + ".00";
            }
        }
        else
        {
            uiController.LastAttemptButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = uiController.GetSinlePlayerLastAttempt() + ".00";
        }
        uiController.SetCurrentWeight(currentWeight);
        uiController.weightController.checkWeight(currentWeight);
        changeSpriteDescreaseButton();
        changeSpriteInscreaseButton();
    }

    /// <summary>
    /// Enables the minus button only while the weight is above the floor, and greys its label
    /// otherwise. The plus method below does the same against the 999 ceiling.
    /// </summary>
    public void changeSpriteDescreaseButton()
    {
        if (currentWeight > minWeight)
        {
            uiController.DecreaseWeightButton.GetComponent<Button>().interactable = true;
            uiController.DecreaseWeightButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = new Color32(84, 45, 1, 255);
        }
        else
        {
            uiController.DecreaseWeightButton.GetComponent<Button>().interactable = false;
            uiController.DecreaseWeightButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = new Color32(45, 45, 45, 255);
        }
    }

    public void changeSpriteInscreaseButton()
    {
        if (currentWeight < maxWeight)
        {
            uiController.IncreaseWeightButton.GetComponent<Button>().interactable = true;
            uiController.IncreaseWeightButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = new Color32(84, 45, 1, 255);

            Debug.Log("Disabe Plus Button");
        }
        else
        {
            uiController.IncreaseWeightButton.GetComponent<Button>().interactable = false;
            uiController.IncreaseWeightButton.transform.GetChild(0).GetComponent<TextMeshProUGUI>().color = new Color32(45, 45, 45, 255);
        }
    }

    public void OnButtonClick(bool isLeftButton)
    {
        //NO NEED TO DO ON CLICK HERE
    }
}
