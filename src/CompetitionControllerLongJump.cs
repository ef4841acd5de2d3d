/*
 * Drives a long jump round on top of the shared track competition controller: one second after
 * Start it blows the whistle, lets the athlete run and marks each player's best stored result on
 * the background. When a player finishes an attempt, the result goes into resultHolder and is
 * shown. After a pause the game either offers the next attempt or, once the attempt counter passes
 * maxAttempts, moves to game over. In a two-player game turns alternate, and the counter only
 * advances after player two's jump, so one attempt covers both players.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MovementEffects;

public class CompetitionControllerLongJump : CompetitionControllerTrack {

	public BackgroundController bgController;
	public Transform groundLevel;

	UILongJump uiController;
	// Use this for initialization
	public override void Start () {
		base.Start ();
		Timing.RunCoroutine(StartWithWhistle());
	}

	override public void Awake() {
		base.Awake ();
		GameOverDataStorage = new GameOverData(Discipline.LongJump);

		// The cast assumes the scene's shared ui object is a UILongJump; any other type makes the
		// cast throw.
		uiController = (UILongJump)ui;
	}

	IEnumerator<float> StartWithWhistle() {
		yield return Timing.WaitForSeconds(1f);
		AudioController.Instance.PlayWhistleStart();
		CanRun = true;
		// Max() runs over each player's stored results and throws if a Results list is empty; in a
		// one-player game the second mark is 0.
		bgController.SetBestMarks(resultHolder.CompetitionProcessData[resultHolder.Player1Position].Results.Max(),
			GameState.Is2PlayerGame ? resultHolder.CompetitionProcessData[resultHolder.Player2Position].Results.Max() : 0f);
	}

	override public void PlayerCompletedAttempt(bool isPlayer2) {
		if (!isPlayer2)
			p1Finished = true;
		else
			p2Finished = true;
		Timing.RunCoroutine(DisplayResultsAndReloadScene(isPlayer2));
	}

	IEnumerator<float> DisplayResultsAndReloadScene(bool isPlayer2) {

		if (GameState.Is2PlayerGame) {
			resultHolder.P1Turn = !resultHolder.P1Turn;
			if (isPlayer2) {
				resultHolder.AddPlayerResult(p2.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
				uiController.ShowResults();
				// Both branches wait for player one's breakingtime, also after player two's
				// attempt.
				yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
				resultHolder.IncrementAttempt();
				// Example: with maxAttempts 3, a counter that reaches 4 after the third round ends
				// the competition.
				if (resultHolder.CurrentAttempt > maxAttempts) {
					StartCoroutine(GoToGameOver(1.5f));
				} else {
					uiController.ShowTapForNextAttempt();
				}
			} else {
				resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
				uiController.ShowResults();
				yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
				uiController.ShowTapForNextAttempt();
			}
		} else {
			resultHolder.AddPlayerResult(p1.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
			uiController.ShowResults();
			yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
			resultHolder.IncrementAttempt();
			if (resultHolder.CurrentAttempt > maxAttempts) {
				StartCoroutine(GoToGameOver(1.5f));
			} else {
				uiController.ShowTapForNextAttempt();
			}
		}
	}

	public override IEnumerator GoToGameOver(float delay) {
		yield return new WaitForSeconds(delay);
		GameOverDataStorage.Player1Position = resultHolder.Player1Position;
		GameOverDataStorage.Player2Position = resultHolder.Player2Position;
		GameOverDataStorage.CharactersResultDataSet = resultHolder.CompetitionProcessData;

		// Without a GameOver instance in the scene, the scene is reloaded instead of showing the
		// summary.
		if (GameOver.Instance != null) {
			GameOver.Instance.ShowGameOver(GameOverDataStorage);
		} else {
			Timing.RunCoroutine(ReloadScene());
		}
	}

	public void CallFoul() {
		JudgeText.text = "STEPPED OVER!";
		uiController.SetGraphVisibility(false, true);
		JudgeAnimatorController.SetTrigger("Foul");
		AudioController.Instance.PlayFalseStartSound();
		uiController.SlideOut();
	}
}
