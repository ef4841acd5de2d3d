/*
 * Final swimming state: entering it records the player's result once. While it lasts, the animator
 * runs at normal speed and all button input is ignored.
 */
using UnityEngine;

public class SwimmingFinishState : BaseFinishState
{
    public SwimmingFinishState(PlayerControllerSwimming50 playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        base.EnterState();
        CompetitionControllerTrack.Instance.AddPlayerResult(player.isPlayer2);
    }

    public override void UpdateState()
    {
        player.animator.speed = 1;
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
