using UnityEngine;

public class GhostControllerSwimming50 : BaseGhostController
{
    //state which player cannot play, but by which model can play
    [HideInInspector] public float startXPosition;
    [HideInInspector] public Swimming50mBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;

    /// <summary>
    /// The start, swim and finish states are built once here, after the base Awake.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        startState = new GhostSwimmingStartState(this);
        runState = new GhostSwimmingState(this);
        finishState = new GhostSwimmingFinishState(this);
    }
}
