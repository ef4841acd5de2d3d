/*
 * Run state of the older GhostController. Each frame it moves the ghost right by baseSpeed times
 * speedFactor per second and matches animation speed to speedFactor. Unless runDefault is set, a
 * coroutine replays the run record, taking a new speedFactor every half second, and hides the
 * ghost one second after the last entry.
 */
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class GhostRunState : IGhostState
{
    private readonly GhostController ghost;

    public GhostRunState(GhostController ghostController)
    {
        ghost = ghostController;
    }

    public void EnterState()
    {
        if (!CompetitionController.Instance.runDefault)
        {
            Timing.RunCoroutine(PlayRun());
        }

    }

    public void UpdateState()
    {
        ghost.animator.speed = ghost.speedFactor;
        // Example: baseSpeed 1, speedFactor 1.2 and a 0.02 s frame move the ghost 0.024 units.
        ghost.transform.position += Vector3.right * ghost.baseSpeed * ghost.speedFactor * Time.deltaTime;
    }

    public void ExitState() {}
    public void ToStartState()
    {
        ghost.CurrentState = ghost.startState;
    }

    public void ToRunState()
    {
        Debug.Log("Can't transition to same state");
    }

    IEnumerator<float> PlayRun()
    {
        
        for (int i = 0; i < CompetitionController.Instance.runRecord.Count; i++)
        {
            ghost.speedFactor = CompetitionController.Instance.runRecord[i];
            yield return Timing.WaitForSeconds(0.5f);
        }

        yield return Timing.WaitForSeconds(1f);
        
            ghost.gameObject.SetActive(false);
        
    }

    public void SetDesiredTimes(List<float> times)
    {
    }
}
