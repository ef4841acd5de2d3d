using UnityEngine;

public class GhostControllerRowing : BaseGhostController
{
    //state which player cannot play, but by which model can play
    [HideInInspector] public float startXPosition;
    [HideInInspector] public RowingBehaviourPattern behaviourPattern;
    [HideInInspector] public float currentSpeed;

    /// <summary>
    /// States are built once after base setup; the run state reads behaviourPattern and
    /// startXPosition on entry.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        startState = new GhostRowingStartState(this);
        runState = new GhostRowingState(this);
        finishState = new GhostRowingFinishState(this);
    }
}
