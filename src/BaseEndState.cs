/*
 * Final player state: on entry it pushes the player's last measured speed to the competition
 * controller and the speedometer once. It then does nothing per frame and refuses to re-enter
 * itself.
 */
using UnityEngine;

public abstract class BaseEndState : BasePlayerState
{
    public BaseEndState(BasePlayerController playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
        CompetitionControllerTrack.Instance.ui.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);
    }

    public override void ToEndState()
    {
        Debug.Log("Can't transition to same state");
    }

    public override void UpdateState()
    {
    }

    public override void ExitState()
    {
    }
}
