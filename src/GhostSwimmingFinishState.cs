/*
 * Sets the animator's End trigger on entry; the per-frame behaviour comes from
 * BaseGhostFinishState.
 */
using UnityEngine;

public class GhostSwimmingFinishState : BaseGhostFinishState
{
    private GhostControllerSwimming50 ghostController;
    private float slowRunTime = 1f;
    private float fastRunTime = 0.5f;

    public GhostSwimmingFinishState(GhostControllerSwimming50 ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }

    public override void EnterState()
    {
        ghost.animator.SetTrigger("End");
    }
}
