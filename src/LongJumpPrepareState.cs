/*
 * Handles the last steps before take-off while the angle is being set. Each frame the player keeps
 * moving and the angle rises by angleSpeed degrees per second, shown on a graph. The jump starts
 * when the button is released or the angle passes 80 degrees. Passing the take-off mark first ends
 * the attempt as a take-off foul.
 */
using UnityEngine;

public class LongJumpPrepareState : BaseRunState
{
	private PlayerControllerLongJump playerController;
	private UILongJump uiController;

	public LongJumpPrepareState (PlayerControllerLongJump playerController) : base(playerController)
	{
		this.playerController = playerController;
	}

	public override void EnterState ()
	{
		player.animator.speed = player.speedFactor;
		CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
		uiController = (UILongJump)CompetitionControllerTrack.Instance.ui;
		uiController.SetGraphVisibility (true, false);
		AudioController.Instance.PlayAngleChangeLoop ();
	}

	public override void UpdateState ()
	{
		player.transform.position += Vector3.right * player.currentSpeedFactor * Time.deltaTime;
		// The angle is not reset here, so it continues from whatever value it had on entry.
		playerController.angle += playerController.angleSpeed * Time.deltaTime;
		uiController.SetGraph (playerController.angle);

		if (playerController.angle > 80f) {
			ToJumpJumpState ();
		}
		if (player.transform.position.x > player.meta.transform.position.x) {
			CompetitionControllerTrack.Instance.HasFailed = true;
			playerController.EndAttemptType = LongJumpEndType.JumpFail;
			player.CurrentState.ToEndState ();
		}
	}

	public override void ExitState ()
	{
		// After a foul the graph is left visible; the end state hides it for a take-off foul.
		if (!CompetitionControllerTrack.Instance.HasFailed) {
			uiController.SetGraphVisibility (false, false);
		}
	}

	public override void OnButtonClicked (bool isLeftButton)
	{
	}

	public void JumpButtonReleased ()
	{
		ToJumpJumpState ();
        AudioController.Instance.PlayLongJump(player.gender);
    }

    public override void OnButtonDown (bool isLeftButton)
	{
	}

	public override void OnButtonUp ()
	{
	}

	public void ToJumpJumpState ()
	{
		player.CurrentState = playerController.jumpState;
	}
}
