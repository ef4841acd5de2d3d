/*
 * Moves a ghost through a start state and a run state: Awake builds both, Start enters the start
 * state, and Update forwards each frame to the current state, so it relies on Start having set
 * one.
 */
using UnityEngine;

/// <summary>
/// old for 60 meters ghost
/// </summary>
public class GhostController : MonoBehaviour
{
    public Animator animator;

    private IGhostState currentState;

    [HideInInspector]
    public GhostStartState startState;

    [HideInInspector]
    public GhostRunState runState;

    public float baseSpeed = 1;

    public float speedFactor = 1;

    public IGhostState CurrentState
    {
        get { return currentState; }
        set
        {
            // Assigning the state that is already current does nothing, and the first assignment
            // skips ExitState because no state was set yet.
            if (currentState == value)
            {
                return;
            }

            if (currentState != null)
            {
                currentState.ExitState();
            }

            currentState = value;
            currentState.EnterState();
        }
    }

    private void Awake()
    {
        startState = new GhostStartState(this);
        runState = new GhostRunState(this);
    }

    private void Start()
    { 
        CurrentState = startState;
    }

    private void Update()
    {
        currentState.UpdateState();
    }
}
