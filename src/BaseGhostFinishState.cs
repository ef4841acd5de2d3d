/*
 * Final ghost state: entering it turns the animator back on, and updates, exit and desired times
 * are ignored.
 */
using System.Collections.Generic;

public class BaseGhostFinishState : BaseGhostState
{
    public BaseGhostFinishState(BaseGhostController ghostController) : base(ghostController)
    {
    }

    public override void EnterState()
    {
        // Re-enables the animator that the start state disabled.
        ghost.animator.enabled = true;
    }

    public override void UpdateState()
    {
    }

    public override void ExitState()
    {
    }

    public override void SetDesiredTimes(List<float> times)
    {
    }
}
