/*
 * Gives the base controller its swimming start, run, finish and end states after base setup, and
 * passes each swipe value on to the current state, logging it.
 */
using MovementEffects;
using UnityEngine;

public class PlayerControllerSwimming50 : BasePlayerController
{
    [HideInInspector] public float startXPosition;

    protected override void Awake()
    {
        base.Awake();

        startState = new SwimmingStartState(this);
        runState = new SwimminngRunState(this);
        finishState = new SwimmingFinishState(this);
        endState = new SwimmingEndState(this);
    }

    public void OnSwipe(float value)
    {
        CurrentState.OnSwipe(value);
        Debug.Log(value);
    }
}
