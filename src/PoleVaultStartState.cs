/*
 * Waits at the start of a pole-vault attempt. Entry resets the jump-speed display and the frame
 * update does nothing. The first click the competition controller allows triggers the running
 * animation and moves to the run state.
 */
using MovementEffects;
using UnityEngine;

public class PoleVaultStartState : BaseStartState
{
    private UIPoleVault uiController;

    public PoleVaultStartState(PlayerControllerPoleVault playerController) : base(playerController)
    {

    }

    public override void EnterState()
    {
        base.EnterState();

        uiController = (UIPoleVault)(CompetitionControllerTrack.Instance.ui);
        uiController.ResetJumpSpeed(GameState.Is2PlayerGame, player.isPlayer2);
    }

    public override void UpdateState()
    {

    }

    public override void ExitState()
    {
        base.ExitState();
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        if(CompetitionControllerTrack.Instance.CanRun)
        {
            // A null turn accepts either button on the first click; the stored turn then flips to
            // the other side.
            if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)
            {
                isLeftButtonTurn = !isLeftButton;

                player.animator.SetTrigger("StartRunning");

                ToRunState();
            }
        }
    }

    public override void OnButtonDown(bool isLeftButton)
    {

    }

    public override void OnButtonUp()
    {

    }
}
