/*
 * Sets End on entry, reveals the flag for the ghost's track position, then glides forward for a
 * random 1 to 1.6 seconds and one more second at animation speed 0.6 before setting End again.
 */
using UnityEngine;

public class GhostRowingFinishState : BaseGhostFinishState
{
    private GhostControllerRowing ghostController;
    private float slowRunTime = 1f;
    private float fastRunTime = 0.5f;

    public GhostRowingFinishState(GhostControllerRowing ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }

    public override void EnterState()
    {
        ghost.animator.SetTrigger("End");
        Debug.Log(ghostController.gameObject.transform.position.y);
        // GetTrackPosition turns the ghost's y coordinate into a track position, and UnhideFlag
        // shows that position's flag; both are called on the CompetitionControllerRowing found on
        // the track controller's object.
        CompetitionControllerTrack.Instance.GetComponent<CompetitionControllerRowing>().UnhideFlag(CompetitionControllerTrack.Instance.GetComponent<CompetitionControllerRowing>().GetTrackPosition(ghostController.gameObject.transform.position.y));
        fastRunTime = Random.Range(1f, 1.6f);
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
            ghost.animator.speed = 0.6f;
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
