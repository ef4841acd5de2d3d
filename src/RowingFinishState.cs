/*
 * On crossing the line it unhides the flag for the lane found from the rower's y position and
 * records that player's result. It then holds the animator at 0.8 speed while base finish logic
 * runs.
 */
using MovementEffects;
using UnityEngine;

public class RowingFinishState : BaseFinishState
{
    public RowingFinishState(PlayerControllerRowing playerController) : base(playerController)
    {

    }

    public override void EnterState()
    {
        base.EnterState();

        // The lane index comes from the y coordinate, not from x.
        CompetitionControllerTrack.Instance.GetComponent<CompetitionControllerRowing>().UnhideFlag(CompetitionControllerTrack.Instance.GetComponent<CompetitionControllerRowing>().GetTrackPosition(player.gameObject.transform.position.y));

        CompetitionControllerTrack.Instance.AddPlayerResult(player.isPlayer2);
    }

    public override void UpdateState()
    {
        base.UpdateState();

        player.animator.speed = 0.8f;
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
