/*
 * Winds the ghost down past the line. For a random 0.8 to 1.2 seconds it moves 0.01 units per
 * frame, then for one second it moves 0.005 units per frame with the animator at half speed, and
 * then it sets the End trigger.
 */
using UnityEngine;

public class GhostRun100FinishState : BaseGhostFinishState
{
    private GhostController100Run ghostController;
    private float slowRunTime = 1f;
    private float fastRunTime = 0.5f;

    public GhostRun100FinishState(GhostController100Run ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }

    public override void EnterState()
    {
        // The run state scales animator speed by the run speed every frame, so normal speed is
        // restored here.
        ghost.animator.speed = 1;
        fastRunTime = Random.Range(0.8f, 1.2f);
    }

    public override void UpdateState()
    {
        if (fastRunTime > 0)
        {
            fastRunTime -= Time.deltaTime;
            ghost.transform.position += Vector3.right * 0.01f;
        }
        if (fastRunTime <= 0 && slowRunTime > 0)
        {
            ghost.animator.speed = 0.5f;
            slowRunTime -= Time.deltaTime;
            ghost.transform.position += Vector3.right * 0.005f;
        }
        if (slowRunTime <= 0)
        {
            ghost.animator.speed = 1;
            ghost.animator.SetTrigger("End");
        }
    }
}
