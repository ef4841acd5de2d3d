/*
 * Javelin-throw player controller. It builds its five states on Awake and forwards the throw
 * button to the current state: a press only while running, a release only while preparing. A
 * release also plays the throw sound.
 */
using UnityEngine;

public class PlayerControllerJavelinThrow : BasePlayerController {

	public IPlayerState prepareThrowState;

	public IPlayerState throwState;

	[HideInInspector]
	public JavelinEndType EndAttemptType;

	public float throwMultiplier = 3f;

	public JavelinController javelinController;

	protected override void Awake ()
	{
		base.Awake ();
		startState = new JavelinThrowStartState (this);
	    runState = new JavelinThrowRunState(this);
	    prepareThrowState = new JavelinThrowPrepareState (this);
	    throwState = new JavelinThrowThrowState (this);
		endState = new JavelinThrowEndState (this);
	}

	public void ThrowButtonPressed ()
	{
		// Presses in any other state are ignored; the state is matched by reference.
		if (CurrentState == runState) {
			(CurrentState as JavelinThrowRunState).ThrowButtonPressed ();
		}
	}

	public void ThrowButtonReleased ()
	{
		if (CurrentState == prepareThrowState) {
			(CurrentState as JavelinThrowPrepareState).ThrowButtonReleased ();
			AudioController.Instance.PlayJavelinThrow ();
		}
	}
}
