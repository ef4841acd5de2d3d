/*
 * Base for ghost start states that holds the ghost still by disabling its animator on entry, and
 * only logs if asked to enter itself again.
 */
using UnityEngine;

public abstract class BaseGhostStartState : BaseGhostState
{
    public BaseGhostStartState(BaseGhostController ghostController) : base(ghostController)
    {
    }

    public override void EnterState()
    {
        // Disabling the animator freezes the ghost on its current frame.
        ghost.animator.enabled = false;
    }

    public override void ToStartState()
    {
        Debug.Log("Can't transition to same state");
    }
}
