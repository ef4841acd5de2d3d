using UnityEngine;

public class GhostControllerMiddleDistanceRunning : BaseGhostController
{
    //state which player cannot play, but by which model can play
    [HideInInspector] public float startXPosition;
    [HideInInspector] public MiddleDistanceRunningBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;

    /// <summary>
    /// The states are built here; the run state reads startXPosition on entry, so the spawner may
    /// set it after Awake.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        startState = new GhostMiddleDistanceRunningStartState(this);
        runState = new GhostMiddleDistanceRunningRunState(this);
        finishState = new GhostMiddleDistanceRunningFinishState(this);
    }
}
