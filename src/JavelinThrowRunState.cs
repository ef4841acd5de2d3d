/*
 * Javelin run-up: the base run logic handles drag, movement and the speedometer. Taps add speed
 * only when they alternate buttons, and pressing the throw button moves to the prepare state.
 * Running past the line first is a run foul that ends the attempt.
 */
using UnityEngine;
using MovementEffects;

public class JavelinThrowRunState : BaseRunState
{
    private PlayerControllerJavelinThrow playerController;

    public JavelinThrowRunState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();
    }

    public override void UpdateState()
    {
        base.UpdateState();
        if (player.transform.position.x > player.meta.transform.position.x)
        {
            CompetitionControllerTrack.Instance.HasFailed = true;
            ((PlayerControllerJavelinThrow)player).EndAttemptType = JavelinEndType.RunFail;
            ToEndState();
        }
    }

    public override void ExitState()
    {
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        // The first tap may use either button; after a left tap only a right tap counts, and the
        // other way round.
        if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)
        {
            isLeftButtonTurn = !isLeftButton;
            player.speedFactor += accelerationFactor;
        }
    }

    public void ThrowButtonPressed()
    {
        ToThrowPrepareState();
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }

    public void ToThrowPrepareState()
    {
        player.CurrentState = ((PlayerControllerJavelinThrow)player).prepareThrowState;
    }
}
