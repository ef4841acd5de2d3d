/*
 * Runs a pole vault round on the shared track controller with the same attempt cycle as long jump.
 * A whistle one second after Start enables the run. Each completed attempt is stored and shown,
 * then followed either by a tap prompt or by game over once the attempt counter passes
 * maxAttempts. In two-player games turns alternate and the counter advances only after player two.
 * Fouls and the falling pole are shown through the UIPoleVault controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;

public class CompetitionControllerPoleVault : CompetitionControllerTrack {

	public BackgroundController bgController;
	public GameObject jumpHeightMarker;
	public Transform groundLevel;

	UIPoleVault uiController;
	// Use this for initialization
	public override void Start () {
		base.Start ();
		Timing.RunCoroutine(StartWithWhistle());
	}

	override public void Awake() {
		base.Awake ();
		GameOverDataStorage = new GameOverData(Discipline.PoleVault);

		uiController = (UIPoleVault)ui;
	}

	IEnumerator<float> StartWithWhistle() {
		yield return Timing.WaitForSeconds(1f);
		AudioController.Instance.PlayWhistleStart();
		CanRun = true;
		// The best marks here come from both players' current result fields, not from the stored
		// attempt history.
		bgController.SetBestMarks(p1.transform.parent.GetComponent<BasePlayerController>().result, p2.transform.parent.GetComponent<BasePlayerController>().result);
	}

	override public void PlayerCompletedAttempt(bool isPlayer2) {
		if (!isPlayer2) {
			p1Finished = true;
		} else {
			p2Finished = true;
		}
		Timing.RunCoroutine(DisplayResultsAndReloadScene(isPlayer2));
	}

	IEnumerator<float> DisplayResultsAndReloadScene(bool isPlayer2) {
		
		if (GameState.Is2PlayerGame) {
			// P1Turn flips on every finished attempt, including the last one before game over.
			resultHolder.P1Turn = !resultHolder.P1Turn;
			if (isPlayer2) {
				resultHolder.AddPlayerResult(p2.transform.parent.GetComponent<BasePlayerController>().result, isPlayer2);
				uiController.ShowResults();
				yield return Timing.WaitForSeconds(p1.transform.parent.GetComponent<BasePlayerController>().breakingtime);
				// In two-player games only player two's attempt closes a round, so both players
				// get the same number of jumps.
				resultHolder.IncrementAttempt();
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

	/// <summary>
	/// This is a Unity coroutine, so callers start it with StartCoroutine; the result data is
	/// copied into the game-over storage only after the delay.
	/// </summary>
	public override IEnumerator GoToGameOver(float delay) {
		yield return new WaitForSeconds(delay);
		GameOverDataStorage.Player1Position = resultHolder.Player1Position;
		GameOverDataStorage.Player2Position = resultHolder.Player2Position;
		GameOverDataStorage.CharactersResultDataSet = resultHolder.CompetitionProcessData;
        
		if (GameOver.Instance != null) {
			GameOver.Instance.ShowGameOver(GameOverDataStorage);
			Debug.Log("Game over show game over");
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

	public void PoleFallOnGround() {
		uiController.poleAnimator.Play("PoleFall");
	}
}
