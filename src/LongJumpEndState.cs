/*
 * Ends a long-jump attempt. On entry it gets the long-jump competition controller and UI from the
 * shared track instance and handles the attempt's end type. It then zeroes the competition's
 * recorded speed, refreshes the speedometer and reports the attempt complete. Every foul type sets
 * the result to -1, calls a foul and points the camera at the judge. Most foul paths also start a
 * slowdown: a periodic callback that lerps the player's speed to zero over 0.75 seconds while
 * still moving the player forward each tick.
 */
using MovementEffects;
using UnityEngine;

public class LongJumpEndState : BaseEndState
{
	private float startTime;
	private float timeSinceStarted;
	private float duration;
	private float percentageProgress;

	private PlayerControllerLongJump playerController;
	private UILongJump uiController;
    private CompetitionControllerLongJump longJumpCompetitionController;

	public LongJumpEndState (PlayerControllerLongJump playerController) : base(playerController)
	{
		this.playerController = playerController;
	}

	public override void EnterState ()
	{
	    // The cast assumes the shared track instance is the long-jump controller, and EndAttempt
	    // depends on both fields below being set before it runs.
	    longJumpCompetitionController = (CompetitionControllerLongJump)CompetitionControllerTrack.Instance;
		uiController = (UILongJump)longJumpCompetitionController.ui;
		EndAttempt (playerController.EndAttemptType);
		// SlowDown has already captured player.playerSpeed as its start value, so zeroing the
		// competition's speed here does not stop the player's slide.
		longJumpCompetitionController.PlayerSpeed = 0;
		uiController.SetSpeedometer (player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);
		// The attempt is reported at once, while any slowdown started above keeps running in the
		// background.
		CompleteAttempt ();
	}

	private void EndAttempt (LongJumpEndType endType)
	{
		switch (endType) {
		// A normal ending needs no extra handling here.
		case LongJumpEndType.Normal:
			break;
		case LongJumpEndType.JumpFail:
            // -1 marks a fouled attempt; the same value is written in every foul case.
            playerController.result = -1;
		    longJumpCompetitionController.CallFoul();
		    // Each foul at take-off counts: the normal fall plays until the count is one short of
		    // the occurrence rate, then the easter egg replaces it (and counts the last one itself).
		    if (Prefs.GetInt("LongJumpFailOccurenceNumber") < EasterEggsController.Instance.LongJumpFailEasterEgg.OccurenceRate - 1)
		    {
		        Prefs.AddInt("LongJumpFailOccurenceNumber", 1);
		        player.animator.SetTrigger("Fail");
		        SlowDown(player.playerSpeed, 0, 0.75f);
		    }
		    else
		    {
                EasterEggsController.Instance.LongJumpFailEasterEgg.FillData(player);
		        EasterEggsController.Instance.LongJumpFailEasterEgg.ManageEasterEgg();
            }
		    
			longJumpCompetitionController.cameraMan.cameraTarget = longJumpCompetitionController.JudgeAnimatorController.transform;
			uiController.SetGraphVisibility (false, false);
			break;
		case LongJumpEndType.RunFail:
            playerController.result = -1;
			player.animator.SetTrigger ("Fail");
		    longJumpCompetitionController.CallFoul();
            SlowDown(player.playerSpeed, 0, 0.75f);
			longJumpCompetitionController.cameraMan.cameraTarget = longJumpCompetitionController.JudgeAnimatorController.transform;
			break;
		case LongJumpEndType.CrossedLine:
            playerController.result = -1;
            player.animator.SetTrigger ("Fail");
            longJumpCompetitionController.CallFoul();
			// Crossing the line also resets the shown distance to zero.
			uiController.SetDistance (0);

			SlowDown (player.playerSpeed, 0, 0.75f);
			longJumpCompetitionController.cameraMan.cameraTarget = longJumpCompetitionController.JudgeAnimatorController.transform;
			break;
		default:
			Debug.LogError ("Someting went wrong");
			break;
		}
	}

	private void SlowDown (float baseSpeed, float targetSpeed, float slowDuration)
	{
		// startTime and duration are fields read by SmoothSlowDown on each tick, so they must be
		// set before the periodic call starts.
		startTime = Time.time;
		duration = slowDuration;
		// Time.deltaTime is read once here, so the tick interval is the frame time at the moment
		// of the call.
		Timing.CallPeriodically (slowDuration, Time.deltaTime, () => {
			SmoothSlowDown (baseSpeed, targetSpeed);
		});
	}

	private void SmoothSlowDown (float baseSpeed, float targetSpeed)
	{
		timeSinceStarted = Time.time - startTime;
		percentageProgress = timeSinceStarted / duration;
		// Mathf.Lerp clamps progress to 0–1, so the speed stays at the target once the duration
		// has passed. Example: from speed 4 over 0.75 s, at 0.3 s progress is 0.4 and the speed is
		// 2.4.
		player.playerSpeed = Mathf.Lerp (baseSpeed, targetSpeed, percentageProgress);
		player.transform.position += Vector3.right * player.playerSpeed * Time.deltaTime;
	}

	private void CompleteAttempt ()
	{
		longJumpCompetitionController.PlayerCompletedAttempt (player.isPlayer2);
	}

	public override void OnButtonClicked (bool isLeftButton)
	{
	}

	public override void OnButtonDown (bool isLeftButton)
	{
	}

	public override void OnButtonUp ()
	{
	}
}
