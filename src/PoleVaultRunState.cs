/*
 * Drives the run-up. Base run logic moves the player. Once the player is past the meta marker,
 * this state flags the jump area and shows the jump button. On reaching the pole-jump point it
 * clamps the player there, zeroes base speed and switches to the prepare state. Speed grows only
 * when clicks alternate between left and right.
 */
using UnityEngine;

public class PoleVaultRunState : BaseRunState
{
    private PlayerControllerPoleVault playerController;
    private UIPoleVault uiController;

    public PoleVaultRunState(PlayerControllerPoleVault playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();

        uiController = (UIPoleVault)(CompetitionControllerTrack.Instance.ui);
    }

    public override void UpdateState()
    {
        base.UpdateState();

        // Every frame past the meta marker shows the jump button again; the jump-area flag is set
        // only the first time.
        if (player.transform.position.x > player.meta.transform.position.x)
        {
            if (playerController.GetPlayerInJumpArea() == false)
            {
                playerController.SetPlayerInJumpArea(true);
            }

            uiController.ShowJumpButton();

            if (player.transform.position.x >= playerController.PoleJumpAnimationPosition.position.x)
            {
                player.transform.position = new Vector3(playerController.PoleJumpAnimationPosition.position.x, player.transform.position.y, player.transform.position.z);
                player.baseSpeed = 0f;
                ToJumpPrepareState();
            }
        }
    }

    public override void ExitState()
    {
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        // A null turn accepts either side first, after which only the opposite side counts; e.g.
        // left, left, right adds accelerationFactor twice.
        if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)
        {
            isLeftButtonTurn = !isLeftButton;
            player.speedFactor += accelerationFactor;
        }
    }

    public void JumpButtonPressed()
    {
    }

    public override void OnButtonDown(bool isLeftButton)
    {

    }

    public override void OnButtonUp()
    {

    }
    public void ToJumpPrepareState()
    {
        player.CurrentState = ((PlayerControllerPoleVault)player).prepareJumpState;
    }
}
