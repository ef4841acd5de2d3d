/*
 * Aiming state: the javelin follows the hand's x and y while its angle rises at angleSpeed degrees
 * per second, shown on the UI graph. This lasts until the player throws, or until the angle passes
 * 80 and a throw is forced. The graph is shown on entry and hidden on exit unless the run has
 * failed.
 */
using MovementEffects;
using UnityEngine;

public class JavelinPrepareState : IJavelinState
{
    protected JavelinController javelin;
    private UIJavelinThrow uiController;

    public JavelinPrepareState(JavelinController javelinController)
    {
        javelin = javelinController;
    }

    public void EnterState()
    {
        // The cast requires the track UI to be a UIJavelinThrow.
        uiController = (UIJavelinThrow)CompetitionControllerTrack.Instance.ui;
        uiController.SetGraphVisibility(true);
        AudioController.Instance.PlayAngleChangeLoop();
    }

    public void UpdateState()
    {
        // The javelin keeps its own z, so its depth stays unchanged.
        javelin.transform.position = new Vector3(javelin.hand.transform.position.x, javelin.hand.transform.position.y, javelin.transform.position.z);
        // At the default speed of 30, rising from 0 to past 80 takes about 2.7 seconds.
        javelin.angle += javelin.angleSpeed * Time.deltaTime;
        uiController.SetGraph(javelin.angle);
        // After a failure the angle keeps rising, but no throw is forced.
        if (!CompetitionControllerTrack.Instance.HasFailed && javelin.angle > 80)
        {
            javelin.player.animator.SetTrigger("Throw");
            ToThrowState();
        }
        // This still runs after the switch above, so the final angle is applied this frame.
        javelin.transform.rotation = Quaternion.Euler(0, 0, javelin.angle);
    }

    public void ExitState()
    {
        if (!CompetitionControllerTrack.Instance.HasFailed)
        {
            uiController.SetGraphVisibility(false);
        }
    }

    public void ToIdleRunState()
    {
        javelin.CurrentState = javelin.idleRunState;
    }

    public void ToPrepareState()
    {
        Debug.Log("Can't transition to same state");
    }

    public void ToThrowState()
    {
        javelin.CurrentState = javelin.throwState;
    }

    public void ToPierceState()
    {
        javelin.CurrentState = javelin.pierceState;
    }
}
