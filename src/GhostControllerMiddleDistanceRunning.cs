using UnityEngine;

public class GhostControllerMiddleDistanceRunning : BaseGhostController
{
    //state which player cannot play, but by which model can play
    [HideInInspector] public float startXPosition;
    [HideInInspector] public MiddleDistanceRunningBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;

    /// <summary>
    /// The run state reads startXPosition in its constructor, which runs here, so only a value
    /// present at Awake is used.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        startState = new GhostMiddleDistanceRunningStartState(this);
        runState = new GhostMiddleDistanceRunningRunState(this);
        finishState = new GhostMiddleDistanceRunningFinishState(this);
    }
}
