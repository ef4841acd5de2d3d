/*
 * Holds the swimmer at the start until CompetitionControllerTrack allows running and no failure is
 * flagged. After a reaction delay, it moves the ghost to its run state.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class GhostSwimmingStartState : BaseGhostStartState
{
    private bool started; //variable to call the move-to-run function once

    public GhostSwimmingStartState(GhostControllerSwimming50 ghostController) : base(ghostController)
    {
    }

    public override void EnterState()
    {
        ghost.animator.enabled = true;
    }

    public override void UpdateState()
    {
        // The started flag stops the reaction coroutine from being launched again on later frames;
        // this state never resets the flag once it is set.
        if (CompetitionControllerTrack.Instance.CanRun && !CompetitionControllerTrack.Instance.HasFailed && !started)
        {
            if (CompetitionControllerTrack.Instance.runDefault)
            {
                // runDefault uses a fixed 0.18 s reaction; otherwise the competition's stored
                // reaction value is used.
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
