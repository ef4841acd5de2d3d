/*
 * Handles a successful lift. It hides the play panel and records the lifted weight as both the
 * score and the attempt score of the active player's attempt. It then advances to the next attempt
 * or, after the last one, copies the results into the game-over storage and resets the
 * competition. In a two-player match, only player 2's third attempt ends it, as in the lose state.
 * OnUpdate then bobs the main camera up and down.
 */
using UnityEngine;

/// <summary>
/// Winner UI state for Wightlifting.
/// </summary>
public class WeightliftingWinUIState : IState
{
    public UIControllerWeightlifting uiController;

    private float flipTimer;
    private Vector3 cameraPosition;
    private int shakeCount;
    private float cameraShakeTime = 1;
    /// <summary>
    /// Sign of the vertical camera step; OnUpdate flips it.
    /// </summary>
    private float cameraShakeDirection = 1;

    public WeightliftingWinUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnEnter()
    {
        uiController.PlayPanel.gameObject.SetActive(false);

        if (uiController.GetIs2Player())
        {
            Debug.Log("Is Current Sec Players: " + uiController.GetIsCurrentPlayer2());
            if (uiController.GetIsCurrentPlayer2())
            {
                // The slot is attempt number minus one, written before the counter advances.
                // Storing the weight as the score lets the set-weight state open the next attempt
                // one above it.
                ResultHolder.Instance.AddPlayerResult(uiController.GetCurrentWeight(), true);
                uiController.ShowResults(); 
                uiController.SetScore2Player(uiController.GetCurrentWeight(), uiController.attemptNumber2Player - 1);
                uiController.SetAttempScore2Player(uiController.GetCurrentWeight(), uiController.attemptNumber2Player - 1);
                if (uiController.attemptNumber2Player == 3)
                {
                    uiController.competitionController.GameOverDataStorage.CharactersResultDataSet = ResultHolder.Instance.CompetitionProcessData;
                    uiController.competitionController.GameOverDataStorage.Player1Position = ResultHolder.Instance.Player1Position;
                    uiController.competitionController.GameOverDataStorage.Player2Position = ResultHolder.Instance.Player2Position;
                    uiController.competitionController.ResetCompetition();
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
                ResultHolder.Instance.AddPlayerResult(uiController.GetCurrentWeight(), false);
                uiController.ShowResults();               
                uiController.SetScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
                uiController.SetAttempScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
                uiController.attemptNumber1Player++;
                uiController.competitionController.ShowNextAttempTap();
            }
        }
        else
        {
            ResultHolder.Instance.AddPlayerResult(uiController.GetCurrentWeight(), false);
            uiController.ShowResults();
            uiController.SetAttempScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
            uiController.SetScore1Player(uiController.GetCurrentWeight(), uiController.attemptNumber1Player - 1);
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

        // OnUpdate restores this saved position after the bounce.
        cameraPosition = Camera.main.transform.position;
        cameraShakeDirection = 1;
    }

    public void OnExit()
    {
    }

    public void OnUpdate()
    {
        // There is no delay and the movement is vertical only. The step is added every frame, so
        // its size per stretch depends on frame rate.
        if (shakeCount < 3)
        {
            Camera.main.transform.position += new Vector3(0, 0.01f * cameraShakeDirection, 0);
        }
        else
        {
            Camera.main.transform.position = cameraPosition;
        }

        // Each stretch lasts just over 0.1 s, so three flips end the bounce about 0.3 s after
        // entry. From then on, the saved position is written back every frame.
        flipTimer += Time.deltaTime;
        if (flipTimer > 0.1f)
        {
            cameraShakeDirection *= -1;
            flipTimer = 0;
            shakeCount += 1;
        }
    }

    public void OnButtonClick(bool isLeftButton)
    {
        //NO NEED TO DO ON CLICK HERE
    }
}
