/*
 * Throw phase of a javelin attempt. Entry plays the throw clip at the current speed factor,
 * reports the speed, hands the javelin transform to the parrot easter egg and stops the
 * angle-change sound loop. Each frame moves the player at currentSpeedFactor, and passing the line
 * records a throw foul.
 */
using UnityEngine;
using MovementEffects;

/// <summary>
/// Throw animation plays; the player follows through at the current speed until the clip stops
/// the run, and crossing the line still gives a foul.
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
        player.transform.position += Vector3.right * player.currentSpeedFactor * Time.deltaTime;
        if (player.transform.position.x > player.meta.transform.position.x)
        {
            CompetitionControllerTrack.Instance.HasFailed = true;
            playerController.EndAttemptType = JavelinEndType.ThrowFail;
            // CurrentState is this state here, so this runs the base transition to the end state.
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
