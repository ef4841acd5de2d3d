/*
 * Handles a failed lift. It hides the play panel and records a zero score for the active player's
 * attempt. It then either moves on to the next attempt or, after the last one, hands the results
 * to the game-over storage and resets the competition. OnEnter also saves the main camera position
 * and picks a delay by lose type. OnUpdate uses both to shake the camera briefly and then put it
 * back.
 */
using UnityEngine;

/// <summary>
/// Loser UI state for Wightlifting.
/// </summary>
public class WeightliftingLoseUIState : IState
{
    // Public variables
    //-----------------------------------------------------
    public UIControllerWeightlifting uiController;

    // Private variables
    //-----------------------------------------------------
    private int loseType;
    private float cameraShakeTime;
    private int cameraShakeDirection;
    /// <summary>
    /// Seconds OnUpdate waits before shaking. OnEnter sets it from the lose type.
    /// </summary>
    private float cameraShakeDelayTime;
    private float flipTimer;
    private float delayTimer;
    private Vector3 cameraPosition;
    /// <summary>
    /// Number of direction flips so far; the shake stops at three. Like the two timers, it starts
    /// at its default when the object is built, and OnEnter does not reset it.
    /// </summary>
    private int shakeCount;
    //*****************************************************

    //Contructors
    //-----------------------------------------------------
    public WeightliftingLoseUIState(UIControllerWeightlifting uiController, int loseType)
    {
        this.uiController = uiController;
        this.loseType = loseType;
    }
    //*******************************************************

    //Public methods
    //-----------------------------------------------------
    public void OnEnter()
    {
        uiController.PlayPanel.gameObject.SetActive(false);
        // Lose types 1 and 3 play the slider animation; type 2 plays none here.
        if (loseType == 1)
        {
            uiController.animatorUI.Play("LoseSlider");
        }
        else if (loseType == 3)
        {
            uiController.animatorUI.Play("LoseSlider");
        }

        // Results go to the slot for attempt number minus one before the counter advances, so
        // attempts 1 to 3 fill slots 0 to 2. A failed attempt keeps the tried weight as its
        // attempt score but 0 as its score. The set-weight state reads that 0 as no successful
        // lift.
        if (uiController.GetIs2Player())
        {
            if (uiController.GetIsCurrentPlayer2())
            {
                ResultHolder.Instance.AddPlayerResult(-1, true);
                uiController.ShowResults();
                uiController.SetAttempScore2Player(uiController.GetCurrentWeight(), uiController.attemptNumber2Player -1);
                uiController.SetScore2Player(0, uiController.attemptNumber2Player -1);
                // Player 2's third attempt ends a two-player match. Both players' positions are
                // copied into the game-over storage before ResetCompetition.
                if (uiController.attemptNumber2Player == 3)
                {
                    uiController.competitionController.GameOverDataStorage.CharactersResultDataSet = ResultHolder.Instance.CompetitionProcessData;
                    uiController.competitionController.GameOverDataStorage.Player1Position = ResultHolder.Instance.Player1Position;
                    uiController.competitionController.GameOverDataStorage.Player2Position = ResultHolder.Instance.Player2Position;
                    uiController.competitionController.ResetCompetition();

                    for (int i = 0; i < 3; i++)
                    {
                        Debug.Log("Attempt 1 Player: "+ uiController.GetAttemptScore1Player(i) +" Score 1 Player: " + uiController.GetScore1Player(i));
                        Debug.Log("Attempt 2 Player: " + uiController.GetAttemptScore2Player(i) + " Score 2 Player: " + uiController.GetScore2Player(i));
                    }
                }
                else
                { 
                    // Only this branch and the solo branch advance the shared attempt in
                    // ResultHolder.
                    uiController.attemptNumber2Player++;
                    uiController.competitionController.ShowNextAttempTap();
                    ResultHolder.Instance.IncrementAttempt();
                }
                
            }
            else
            {
                ResultHolder.Instance.AddPlayerResult(-1, false);
                uiController.ShowResults();
                uiController.SetAttempScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
                uiController.SetScore1Player(0, uiController.attemptNumber1Player  -1);
                // In a two-player match, player 1's turn never ends the match and never advances
                // the ResultHolder attempt; it only moves player 1's own counter on.
                uiController.attemptNumber1Player++;
                uiController.competitionController.ShowNextAttempTap();
            }
        }
        else
        {
            ResultHolder.Instance.AddPlayerResult(-1, false);
            uiController.ShowResults();
            uiController.SetAttempScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
            uiController.SetScore1Player(0, uiController.attemptNumber1Player - 1);
            // A solo match ends after the third attempt and stores only player 1's position.
            if (uiController.attemptNumber1Player == 3)
            {
                uiController.competitionController.GameOverDataStorage.CharactersResultDataSet = ResultHolder.Instance.CompetitionProcessData;
                uiController.competitionController.GameOverDataStorage.Player1Position = ResultHolder.Instance.Player1Position;
                uiController.competitionController.ResetCompetition();
            }
            else
            {
                uiController.attemptNumber1Player++;
                uiController.competitionController.ShowNextAttempTap();
                ResultHolder.Instance.IncrementAttempt();
            }
        }

        cameraPosition = Camera.main.transform.position;
        cameraShakeDirection = 1;
        cameraShakeTime = 1;
        // Delay before the shake: 0.4 s for types 1 and 3, 0.46 s for type 2. Any other type
        // leaves it at 0, so the shake starts at once.
        if (loseType == 1)
        {
            cameraShakeDelayTime = 0.4f;
        }
        else if (loseType == 2)
        {
            cameraShakeDelayTime = 0.46f;
        }
         else if (loseType == 3)
        {
            cameraShakeDelayTime = 0.4f;
        }
    }

    public void OnExit()
    {
    }

    public void OnUpdate()
    {
        // The delay timer keeps growing, so once it passes the delay, the shake branch runs on
        // every later frame too.
        delayTimer += Time.deltaTime;

        if (delayTimer > cameraShakeDelayTime)
        {
            flipTimer += Time.deltaTime;
            // The direction flips after each stretch of just over 0.08 s. Three flips end the
            // shake about 0.24 s after the delay, roughly 0.7 s after entry for type 2.
            if (flipTimer > 0.08f)
            {
                cameraShakeDirection *= -1;
                flipTimer = 0;
                shakeCount += 1;
            }
            if (shakeCount < 3)
            {
                // The offset is added every frame, so the camera drifts one way and then back as
                // the sign flips. How far it drifts in each stretch depends on frame rate.
                Camera.main.transform.position += new Vector3(0.001f * -cameraShakeDirection, 0.01f * cameraShakeDirection, 0.005f * -cameraShakeDirection);
            }
            else
            {
                // After three flips, the saved position is written back every frame, which holds
                // the camera where it was on entry.
                Camera.main.transform.position = cameraPosition;
            }
        } 
    }

    public void OnButtonClick(bool isLeftButton)
    {
        //NO NEED TO DO ON CLICK HERE
    }
    //*******************************************************
}
