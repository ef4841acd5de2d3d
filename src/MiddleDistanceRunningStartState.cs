/*
 * Start-line state for the race. A press during the last countdown stage either begins the run, if
 * running is already allowed, or counts as a false start. A false start launches the competition's
 * false-start coroutine and then plays a lurch each frame: speed rises from 0 to 1 over the first
 * third of two seconds and falls to just below zero over the next two thirds. The false-start
 * animation then triggers. Exiting hands the player's reaction value to the competition.
 */
using MovementEffects;
using UnityEngine;

public class MiddleDistanceRunningStartState : BaseStartState
{
	private bool hasFailed;

	private float failTime;
	private float timeSinceStartedAniamtion;
	private float animationDuration = 2f;
	private float currentSpeed;
	private float maxSpeedValue = 1;
	private float percentageProgress;
	private bool hasStopped;

	private Vector3 startPosition;

	public MiddleDistanceRunningStartState (PlayerControllerMiddleDistanceRunning playerController) : base(playerController)
	{
	}

	public override void EnterState ()
	{
		startPosition = player.transform.position;
	}

	public override void UpdateState ()
	{
		if (hasFailed) {
			FailedStartAnimation ();
		}
	}

	public override void ExitState ()
	{
		base.ExitState ();
		CompetitionControllerTrack.Instance.reaction = player.reaction;
	}

	public override void OnButtonClicked (bool isLeftButton)
	{
		// Presses before the last countdown stage, or after a failure has been recorded, are
		// ignored.
		if (CompetitionControllerTrack.Instance.IsInLastCountdownStage && !CompetitionControllerTrack.Instance.HasFailed) {
			if (CompetitionControllerTrack.Instance.CanRun) {
				ToRunState ();
			} else {
				hasFailed = true;
				player.animator.SetTrigger ("Go");
				failTime = Time.time;
				Timing.RunCoroutine(CompetitionControllerTrack.Instance.CallFallstart(player.isPlayer2));
			}
		}
	}

	public  void FailedStartAnimation ()
	{
		timeSinceStartedAniamtion = Time.time - failTime;
		if (currentSpeed < maxSpeedValue && !hasStopped) {
			// Rising phase example: at 0.33 s progress is 0.33/0.66 = 0.5, so the speed is 0.5.
			percentageProgress = timeSinceStartedAniamtion / (animationDuration * 0.33f);
			currentSpeed = Mathf.Lerp (0, maxSpeedValue, percentageProgress);
		} else {
			// hasStopped latches the falling phase even though speed drops back below the maximum.
			// Example: at 1.32 s progress is (1.32−0.66)/1.32 = 0.5 and the speed is about 0.495.
			percentageProgress = (timeSinceStartedAniamtion - animationDuration * 0.33f) / (animationDuration * 0.66f);
			currentSpeed = Mathf.Lerp (maxSpeedValue, -0.01f, percentageProgress);
			hasStopped = true;
		}

		if (currentSpeed >= 0) {
			player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
			// The animation runs at twice the movement speed, clamped between 0.5 and 5.
			player.animator.speed = Mathf.Clamp (currentSpeed * 2f, 0.5f, 5);
		} else {
			player.animator.speed = 1;
			player.animator.SetTrigger ("FalseStart");
		}
	}

	public override void OnButtonDown (bool isLeftButton)
	{
	}

	public override void OnButtonUp ()
	{
	}
}
