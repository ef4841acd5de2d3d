using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

/// <summary>
/// The state of ghost before the start of the run. Has "React" function and running pattern set to null.
/// </summary>
public class GhostRowingStartState : BaseGhostStartState
{
    /// <summary>
    /// Keeps the reaction coroutine from being launched twice; never reset, so this state starts
    /// the ghost once.
    /// </summary>
    private bool started; //variable to call the move-to-run function once

    public GhostRowingStartState(GhostControllerRowing ghostController) : base(ghostController)
    {
    }

    public override void EnterState()
    {
        ghost.animator.enabled = true;
    }

    public override void UpdateState()
    {
        // No start while HasFailed is set; the default reaction is 0.18 s, else the competition's
        // reaction value.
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

    System.Collections.Generic.IEnumerator<float> React(float reaction)
    {
        yield return Timing.WaitForSeconds(reaction);
        ToRunState();
    }

    public override void SetDesiredTimes(List<float> times)
    {
    }
}
