/*
 * Shared base for ghost run states: entering turns the animator on, updates, exit and desired
 * times do nothing here, and asking to move to the run state again only logs.
 */
using System.Collections.Generic;

public abstract class BaseGhostRunState : BaseGhostState
{
    public BaseGhostRunState(BaseGhostController ghostController) : base(ghostController)
    {
    }

    public override void SetDesiredTimes(List<float> times)
    {
        
    }

    public override void EnterState()
    {
        // Turns the animator back on after the start state disabled it.
        ghost.animator.enabled = true;
    }

    public override void UpdateState()
    {
    }

    public override void ExitState()
    {
    }

    public override void ToRunState()
    {
        UnityEngine.Debug.Log("Can't transition to same state");
    }
}
