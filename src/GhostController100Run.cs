using UnityEngine;

public class GhostController100Run : BaseGhostController
{
    //state which player cannot play, but by which model can play
    [HideInInspector] public float startXPosition;
    [HideInInspector] public Run100mBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;

    /// <summary>
    /// The states are built here; the run state reads startXPosition on entry, so the spawner may
    /// set it after Awake.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        startState = new GhostRun100StartState(this); //initialize a start state
        runState = new GhostRun100RunState(this); //initialize a run state
        finishState = new GhostRun100FinishState(this);
    }
}
