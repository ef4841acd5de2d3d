/*
 * Start state of the older GhostController. It waits until CompetitionController allows running,
 * then switches the ghost to its run state after a reaction delay.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class GhostStartState : IGhostState
{
    private readonly GhostController ghost;
    private bool started;

    public GhostStartState(GhostController ghostController)
    {
        ghost = ghostController;
    }

    public void EnterState() { }

    public void UpdateState()
    {
        // The started flag launches the reaction coroutine only once, even if CanRun is still true
        // on later frames.
        if (CompetitionController.Instance.CanRun && !started)
        {
            if (CompetitionController.Instance.runDefault)
            {
                // With runDefault set, a fixed 0.16 s delay is used; otherwise the competition's
                // reaction value is used.
                Timing.RunCoroutine(React(0.1600f));
            }
            else
            {
                Timing.RunCoroutine(React(CompetitionController.Instance.reaction));
            }
            started = true; 
        }
    }

    public void ExitState() {}

    public void ToStartState()
    {
        Debug.Log("Can't transition to same state");
    }

    public void ToRunState()
    {
        ghost.CurrentState = ghost.runState;
    }

    IEnumerator<float> React(float reaction)
    {
        yield return Timing.WaitForSeconds(reaction);
        ToRunState();
    }

    public void SetDesiredTimes(List<float> times)
    {
    }
}
