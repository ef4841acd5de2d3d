/*
 * Records the player's result with the competition controller once, on entry. It then holds the
 * animator at normal speed while base finish logic runs.
 */
using UnityEngine;

public class Run100FinishState : BaseFinishState
{
    public Run100FinishState(PlayerController100Run playerController) : base(playerController)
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

        player.animator.speed = 1f;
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
