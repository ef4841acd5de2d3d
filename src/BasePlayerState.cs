/*
 * Base for every player state. It holds the owning controller and supplies empty input handlers.
 * Each To...State method switches state by assigning the controller's CurrentState, whose setter
 * runs ExitState on the old state and EnterState on the new one.
 */
using UnityEngine;

public abstract class BasePlayerState : IPlayerState
{
    protected readonly BasePlayerController player;

    /// <summary>
    /// Used to check for "not right tap": tap twice with the same button
    /// </summary>
    protected bool? isLeftButtonTurn;

    public BasePlayerState(BasePlayerController playerController)
    {
        player = playerController;
    }

    #region Interface Methods

    public virtual void OnButtonClicked(bool isLeftButton)
    {
    }
    public virtual void OnButtonDown(bool isLeftButton)
    {
    }
    public virtual void OnSwipe(float value)
    {
    }

    #endregion

    #region Abstract Interface Methods

    public abstract void EnterState();
    public abstract void UpdateState();
    public abstract void ExitState();
    public abstract void OnButtonUp();

    #endregion

    #region State Management

    /// <summary>
    /// Each concrete state overrides the transition to itself so it only logs, and the setter also
    /// ignores reassigning the current state, so a state is never re-entered.
    /// </summary>
    public virtual void ToStartState()
    {
        player.CurrentState = player.startState;
    }
    public virtual void ToRunState()
    {
        player.CurrentState = player.runState;
    }
    public virtual void ToFinishState()
    {
        player.CurrentState = player.finishState;
    }
    public virtual void ToEndState()
    {
        player.CurrentState = player.endState;
    }

    #endregion
}
