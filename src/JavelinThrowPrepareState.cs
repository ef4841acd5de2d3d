/*
 * Wind-up phase between the run-up and the throw. It plays the prepare clip and keeps moving the
 * player at the last speed the run state set, with no drag or tap acceleration. Crossing the line
 * marks a prepare-throw foul and ends the attempt. Releasing the throw button moves to the throw
 * state.
 */
using UnityEngine;
using MovementEffects;

public class JavelinThrowPrepareState : BaseRunState
{
    private PlayerControllerJavelinThrow playerController;

    public JavelinThrowPrepareState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        player.animator.SetTrigger("Prepare");
        player.animator.speed = player.speedFactor;
        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
    }

    public override void UpdateState()
    {
        // currentSpeedFactor stays where the run state left it, unless an animation event sets it.
        player.transform.position += Vector3.right * player.currentSpeedFactor * Time.deltaTime;
        if (player.transform.position.x > player.meta.transform.position.x)
        {
            CompetitionControllerTrack.Instance.HasFailed = true;
            playerController.EndAttemptType = JavelinEndType.PrepareThrowFail;
            player.CurrentState.ToEndState();
        }
    }

    public override void ExitState()
    {
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
    }

    public void ThrowButtonReleased()
    {
        ToThrowThrowState();
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }

    public void ToThrowThrowState()
    {
        player.CurrentState = playerController.throwState;
    }
}
