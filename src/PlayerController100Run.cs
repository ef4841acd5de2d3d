/*
 * Gives the base player controller its Run100 start, run, finish and end states once the base
 * Awake setup has run.
 */
using UnityEngine;

public class PlayerController100Run : BasePlayerController
{
    [HideInInspector] public float startXPosition;

    protected override void Awake()
    {
        base.Awake();

        startState = new Run100StartState(this);
        runState = new Run100RunState(this);
        finishState = new Run100FinishState(this);
        endState = new Run100EndState(this);
    }
}
