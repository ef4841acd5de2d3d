/*
 * Waiting state before the javelin run-up. Once the competition allows running, the first tap
 * triggers the get-ready and start-running clips, and a quarter second later the state switches to
 * the run state.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public class JavelinThrowStartState : BaseStartState
{
    public JavelinThrowStartState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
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
        if (CompetitionControllerTrack.Instance.CanRun)
        {
            // Only the first tap starts the run; later taps before it begins are ignored.
            if (isLeftButtonTurn == null)
            {
                // Any non-null value marks the start as taken. The run state keeps its own turn
                // tracking, which starts from null.
                isLeftButtonTurn = !isLeftButton;
                player.animator.SetTrigger("GetReadyToRun");
                player.animator.SetTrigger("StartRunning");
                Timing.RunCoroutine(StartRunning(0.25f));
            }
        }
    }

    IEnumerator<float> StartRunning(float delay)
    {
        yield return Timing.WaitForSeconds(delay);
        ToRunState();
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }
}
