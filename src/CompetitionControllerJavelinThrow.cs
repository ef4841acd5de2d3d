/*
 * Runs a javelin competition. On Start, a coroutine waits one second, blows the whistle and sets
 * CanRun. Each completed throw is recorded in resultHolder and shown. After the break read from
 * player one's controller, the next attempt is offered; once CurrentAttempt passes maxAttempts,
 * the game-over data is filled from resultHolder and shown.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class CompetitionControllerJavelinThrow : CompetitionControllerTrack
{
    public Transform groundLevel;
    private UIJavelinThrow uiController;

    public override void Start()
    {
        base.Start();
        Timing.RunCoroutine(StartWithWhistle());
    }

    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.Javelin);
        // The explicit cast requires the assigned ui to be a UIJavelinThrow; a non-null ui of
        // another type throws here.
        uiController = (UIJavelinThrow) ui;
    }

    private IEnumerator<float> StartWithWhistle()
    {
        yield return Timing.WaitForSeconds(1f);
        AudioController.Instance.PlayWhistleStart();
        CanRun = true;
    }

    public override void PlayerCompletedAttempt(bool isPlayer2)
    {
        Timing.RunCoroutine(DisplayResultsAndReloadScene(isPlayer2));
    }

    private IEnumerator<float> DisplayResultsAndReloadScene(bool isPlayer2)
    {
        if (GameState.Is2PlayerGame)
        {
            // Turns alternate on every throw. The attempt counter only advances after player two's
            // throw, so one attempt covers both players.
            resultHolder.P1Turn = !resultHolder.P1Turn;
            if (isPlayer2)
            {
                resultHolder.AddPlayerResult(p2.transform.parent.GetComponent<BasePlayerController>().result,
                    isPlayer2);
                uiController.ShowResults();
                yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
                resultHolder.IncrementAttempt();

                // The check follows the increment, so game over starts once the count first
                // exceeds maxAttempts, e.g. on reaching 4 when maxAttempts is 3.
                if (resultHolder.CurrentAttempt > maxAttempts)
                {
                    StartCoroutine(GoToGameOver(1.5f));
                }
                else
                {
                    uiController.ShowTapForNextAttempt();
                }
            }
            else
            {
                resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result,
                    isPlayer2);
                uiController.ShowResults();
                yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
                uiController.ShowTapForNextAttempt();
            }
        }
        else
        {
            resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
            uiController.ShowResults();
            yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
            resultHolder.IncrementAttempt();

            if (resultHolder.CurrentAttempt > maxAttempts)
            {
                StartCoroutine(GoToGameOver(1.5f));
            }
            else
            {
                uiController.ShowTapForNextAttempt();
            }
        }
    }

    public override IEnumerator GoToGameOver(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameOverDataStorage.Player1Position = resultHolder.Player1Position;
        GameOverDataStorage.Player2Position = resultHolder.Player2Position;
        GameOverDataStorage.CharactersResultDataSet = resultHolder.CompetitionProcessData;
        // Without a GameOver instance, the scene is reloaded instead of showing results.
        if (GameOver.Instance != null)
        {
            GameOver.Instance.ShowGameOver(GameOverDataStorage);
        }
        else
        {
            Timing.RunCoroutine(ReloadScene());
        }
    }

    /// <summary>
    /// Marks a foul: sets the judge text, hides the graph through SetGraphVisibility, plays the
    /// foul animation and false-start sound, and slides the UI out. It records no result.
    /// </summary>
    public void CallFoul()
    {
        JudgeText.text = "STEPPED OVER!";
        uiController.SetGraphVisibility(false, true);
        JudgeAnimatorController.SetTrigger("Foul");
        AudioController.Instance.PlayFalseStartSound();
        uiController.SlideOut();
    }
}
