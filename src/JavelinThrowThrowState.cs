using UnityEngine;
using MovementEffects;

/// <summary>
/// Throw animation plays; the player is not moved here, but crossing the line still gives a foul.
/// </summary>
public class JavelinThrowThrowState : BasePlayerState
{
    private PlayerControllerJavelinThrow playerController;

    public JavelinThrowThrowState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        player.animator.SetTrigger("Throw");
        player.animator.speed = player.speedFactor;
        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
        EasterEggsController.Instance.ParrotEasterEgg.FillData(playerController.javelinController.transform);
        AudioController.Instance.StopAngleChangeLoop();
    }

    public override void UpdateState()
    {
        if (player.transform.position.x > player.meta.transform.position.x)
        {
            CompetitionControllerTrack.Instance.HasFailed = true;
            playerController.EndAttemptType = JavelinEndType.ThrowFail;
            player.CurrentState.ToEndState();
        }
    }

    public override void ExitState()
    {
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }
}
