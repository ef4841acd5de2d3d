/*
 * Middle-distance player controller: its Awake builds the start, run, finish and end states, and
 * startXPosition is the finish offset the run state copies.
 */
using UnityEngine;

public class PlayerControllerMiddleDistanceRunning : BasePlayerController
{
	[HideInInspector]
	public float startXPosition;

	protected override void Awake ()
	{
		base.Awake ();
		startState = new MiddleDistanceRunningStartState (this);
	    runState = new MiddleDistanceRunningRunState(this);
	    finishState = new MiddleDistanceRunningFinishState (this);
		endState = new MiddleDistanceRunningEndState (this);
	}
}
