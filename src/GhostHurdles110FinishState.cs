/*
 * Slows the ghost after the finish. It moves 0.01 units per frame for a random 0.8 to 1.2 seconds,
 * then 0.005 units per frame with half-speed animation for one second, then sets the End trigger.
 */
using UnityEngine;

public class GhostHurdles110FinishState : BaseGhostFinishState
{
    private GhostControllerHurdles110 ghostController;
    private float slowRunTime = 1f;
    private float fastRunTime = 0.5f;

    public GhostHurdles110FinishState(GhostControllerHurdles110 ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }

    public override void EnterState()
    {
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
        // Once slowRunTime is spent, both movement branches are skipped, so the ghost stays where
        // it stopped.
        if (slowRunTime <= 0)
        {
            ghost.animator.speed = 1;
            ghost.animator.SetTrigger("End");
        }
    }
}
