/*
 * Start-state base with empty entry and exit; it only blocks re-entering itself and leaves
 * countdown input to subclasses.
 */
using UnityEngine;

public abstract class BaseStartState : BasePlayerState
{
    public BaseStartState(BasePlayerController playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
    }

    public override void ExitState()
    {
    }

    public override void ToStartState()
    {
        Debug.Log("Can't transition to same state");
    }
}
