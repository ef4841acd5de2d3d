using UnityEngine;

/// <summary>
/// State controller of ghost for competition hurdles 110 m.
/// </summary>
public class GhostControllerHurdles110 : BaseGhostController
{
    //state which player cannot play, but by which model can play
    [HideInInspector] public float startXPosition;
    [HideInInspector] public Hurdles110mBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;
    [HideInInspector] public Transform HurdlesLine;

    /// <summary>
    /// Base setup runs first, then each state is built once; the run state reads behaviourPattern,
    /// startXPosition and HurdlesLine on entry, so set them before the start.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        startState = new GhostHurdles110StartState(this);
        runState = new GhostHurdles110RunState(this);
        finishState = new GhostHurdles110FinishState(this);
    }
}
