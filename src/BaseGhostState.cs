using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base state for ghosts in different competitions
/// </summary>
public abstract class BaseGhostState : IGhostState
{
    /// <summary>
    /// Controller that owns this state; the To...State methods switch its CurrentState to the state
    /// instances it created.
    /// </summary>
    protected readonly BaseGhostController ghost;

    public BaseGhostState(BaseGhostController ghostController)
    {
        ghost = ghostController;
    }

    //methods to inherit from IGhostState interface in all ghost states
    public abstract void SetDesiredTimes(List<float> times);
    public abstract void EnterState();
    public abstract void UpdateState();
    public abstract void ExitState();

    /// <summary>
    /// Virtual so a concrete state can refuse or redirect a transition.
    /// </summary>
    public virtual void ToStartState()
    {
        ghost.CurrentState = ghost.startState;
    }

    public virtual void ToRunState()
    {
        ghost.CurrentState = ghost.runState;
    }

    public virtual void ToFinishState()
    {
        ghost.CurrentState = ghost.finishState;
    }
}
