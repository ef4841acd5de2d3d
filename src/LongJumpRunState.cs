/*
 * Run-up before the jump. Speed builds only while the player alternates left and right presses.
 * Running past the take-off mark ends the attempt as a run foul, and the jump button moves to the
 * prepare state.
 */
using UnityEngine;

public class LongJumpRunState : BaseRunState
{
	private PlayerControllerLongJump playerController;

	public LongJumpRunState (PlayerControllerLongJump playerController) : base(playerController)
	{
		this.playerController = playerController;
	}

	public override void EnterState ()
	{
		base.EnterState ();
	}

	public override void UpdateState ()
	{
		base.UpdateState ();
		if (player.transform.position.x > player.meta.transform.position.x) {
			CompetitionControllerTrack.Instance.HasFailed = true;
			playerController.EndAttemptType = LongJumpEndType.RunFail;
			ToEndState ();
		}
	}

	public override void ExitState ()
	{
	}

	public override void OnButtonClicked (bool isLeftButton)
	{
		// A null turn means there has been no press yet, so either button counts; after that only
		// the opposite button does. Example: left, left, right gives two accelerations.
		if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null) {
			isLeftButtonTurn = !isLeftButton;
			player.speedFactor += accelerationFactor;
		}
	}

	public void JumpButtonPressed ()
	{
		ToJumpPrepareState ();
	}

	public override void OnButtonDown (bool isLeftButton)
	{
	}

	public override void OnButtonUp ()
	{
	}

	public void ToJumpPrepareState ()
	{
		// The cast relies on the player being a PlayerControllerLongJump.
		player.CurrentState = (player as PlayerControllerLongJump).prepareJumpState;
	}
}
