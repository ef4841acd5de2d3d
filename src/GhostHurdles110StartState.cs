using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

/// <summary>
/// The state of ghost before the start of the run. Has "React" function and running pattern set to null.
/// </summary>
public class GhostHurdles110StartState : BaseGhostStartState
{
    /// <summary>
    /// Keeps the reaction coroutine from being launched again while CanRun stays true; never reset,
    /// so this state starts the ghost once.
    /// </summary>
    private bool started; //variable to call the move-to-run function once

    //ghostController here receive GhostControllerHurdles110 instance
    public GhostHurdles110StartState(GhostControllerHurdles110 ghostController) : base(ghostController)
    {
    }

    public override void EnterState()
    {
        ghost.animator.enabled = true;
    }

    public override void UpdateState()
    {
        if (CompetitionControllerTrack.Instance.CanRun && !started)
        {
            if (CompetitionControllerTrack.Instance.runDefault)
            {
                // Default reaction is 0.16 s; otherwise the competition's reaction value, in
                // seconds.
                Timing.RunCoroutine(React(0.1600f)); //reaction for current competition
            }
            else
            {
                Timing.RunCoroutine(React(CompetitionControllerTrack.Instance.reaction));
            }
            started = true;
        }
    }

    public override void ExitState()
    {
    }

    IEnumerator<float> React(float reaction)
    {
        yield return Timing.WaitForSeconds(reaction);
        ToRunState();
    }

    public override void SetDesiredTimes(List<float> times)
    {
    }
}
