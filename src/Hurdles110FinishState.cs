/*
 * Hurdles finish state: entry also records the player's result. Each frame it restores animator
 * speed 1 after the base decay, so the runner slows while the clip keeps its rate.
 */
using UnityEngine;

public class Hurdles110FinishState : BaseFinishState
{
    public Hurdles110FinishState(PlayerController110Hurdles playerController) : base(playerController)
    {
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
    }

    public override void EnterState()
    {
        base.EnterState();
        CompetitionControllerTrack.Instance.AddPlayerResult(player.isPlayer2);
    }

    public override void UpdateState()
    {
        base.UpdateState();
        player.animator.speed = 1;
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }
}
