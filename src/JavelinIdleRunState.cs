/*
 * Idle-run state: each frame it pins the javelin to the player's hand, matching position and
 * rotation, and on entry it stops the flight audio loop. It can move to prepare, throw or pierce,
 * but only logs when asked to re-enter itself.
 */
using UnityEngine;

public class JavelinIdleRunState : IJavelinState
{
	protected JavelinController javelin;

	public JavelinIdleRunState(JavelinController javelinController)
	{
		javelin = javelinController;
	}

	public void EnterState()
	{
		AudioController.Instance.javelinFlyLoop.Stop();
	}

	public void UpdateState()
	{
        javelin.transform.position = javelin.hand.transform.position;
        javelin.transform.rotation = javelin.hand.transform.rotation;
    }

	public void ExitState()
	{
	}

	public void ToIdleRunState()
	{
		Debug.Log("Can't transition to same state");
	}

	public void ToPrepareState()
	{
		javelin.CurrentState = javelin.prepareState;
	}

	public void ToThrowState()
	{
		javelin.CurrentState = javelin.throwState;
	}

	public void ToPierceState()
	{
		javelin.CurrentState = javelin.pierceState;
	}
}
