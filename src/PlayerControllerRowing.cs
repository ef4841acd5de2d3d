/*
 * Gives the base controller its rowing start, run, finish and end states after base setup, and
 * passes each swipe value on to whichever state is current.
 */
using MovementEffects;
using UnityEngine;

public class PlayerControllerRowing : BasePlayerController
{
    [HideInInspector] public float startXPosition;

    protected override void Awake()
    {
        base.Awake();

        startState = new RowingStartState(this);
        runState = new RowingRunState(this);
        finishState = new RowingFinishState(this);
        endState = new RowingEndState(this);
    }

    public void OnSwipe(float value)
    {
        CurrentState.OnSwipe(value);
        Debug.Log(value);
    }
}
