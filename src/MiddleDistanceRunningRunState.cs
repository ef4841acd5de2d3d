/*
 * Running leg of the race. Every press of either button adds acceleration, with no alternation
 * rule. The runner finishes once past the meta position shifted by the controller's start offset.
 */
using UnityEngine;

public class MiddleDistanceRunningRunState : BaseRunState
{
	private float startXPosition;
	PlayerControllerMiddleDistanceRunning playerController;

	public MiddleDistanceRunningRunState (PlayerControllerMiddleDistanceRunning playerController) : base(playerController)
	{
		this.playerController = playerController;
	}

	public override void EnterState ()
	{
		base.EnterState ();
		// The offset is copied on entry, so later changes to the controller's field don't affect
		// this run.
		startXPosition = playerController.startXPosition;
	}

	public override void UpdateState ()
	{
		base.UpdateState ();
		// Example: meta at x 100 and startXPosition 20 means the finish comes once x passes 120.
		if (player.transform.position.x > player.meta.transform.position.x + startXPosition) {
			ToFinishState ();
		}
	}

	public override void OnButtonClicked (bool isLeftButton)
	{
		player.speedFactor += accelerationFactor;
	}

	public override void OnButtonDown (bool isLeftButton)
	{
	}

	public override void OnButtonUp ()
	{
	}
}
