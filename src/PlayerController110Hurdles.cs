using UnityEngine;

/// <summary>
/// Hurdle controller: builds the four hurdle states and passes jump input only while running.
/// </summary>
public class PlayerController110Hurdles : BasePlayerController
{
    /// <summary>
    /// Parameter used to controll if the player is currently in the air to jump the hurdle
    /// </summary>
    [HideInInspector]
    public bool hurdling;

    /// <summary>
    /// The X position of the player when he is still
    /// </summary>
    [HideInInspector]
    public float StartXPosition;
    /// <summary>
    /// The transform of the hurdles line
    /// </summary>
    [HideInInspector]
    public Transform HurdlesLine;

    protected override void Awake()
    {
        base.Awake();
        
        startState = new Hurdles110StartState(this);
        runState = new Hurdles110RunState(this);
        finishState = new Hurdles110FinishState(this);
        endState = new Hurdles110EndState(this);
    }

    public void JumpButton()
    {
        // Jump is ignored in every state except running.
        if (CurrentState == runState)
            ((Hurdles110RunState)CurrentState).Jump();
    }
}
