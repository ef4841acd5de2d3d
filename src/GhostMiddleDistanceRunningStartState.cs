using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

/// <summary>
/// The state of ghost before the start of the run. Has "React" function and running pattern set to null.
/// </summary>
public class GhostMiddleDistanceRunningStartState : BaseGhostStartState
{
    /// <summary>
    /// Keeps the reaction coroutine from being launched twice; never reset, so this state starts
    /// the ghost once.
    /// </summary>
    private bool started; //variable to call the move-to-run function once

    public GhostMiddleDistanceRunningStartState(GhostControllerMiddleDistanceRunning ghostController) : base(ghostController) {}

    public override void EnterState()
    {
        ghost.animator.enabled = true;
    }

    public override void UpdateState()
    {
        // No start while the competition reports HasFailed; once started, a later failure does not
        // cancel the pending switch to running.
        if (CompetitionControllerTrack.Instance.CanRun && !CompetitionControllerTrack.Instance.HasFailed && !started)
        {
            if (CompetitionControllerTrack.Instance.runDefault)
            {
                Timing.RunCoroutine(React(0.1800f)); //reaction for current competition
            }
            else
            {
                Timing.RunCoroutine(React(CompetitionControllerTrack.Instance.reaction));
            }
            started = true;
        }
    }

    public override void ExitState()
    {
    }

    IEnumerator<float> React(float reaction)
    {
        yield return Timing.WaitForSeconds(reaction);
        ToRunState();
    }

    public override void SetDesiredTimes(List<float> times)
    {
    }
}
