/*
 * Waits for a run press once the competition allows running, then triggers the running animation
 * and moves to the run state.
 */
using UnityEngine;

public class LongJumpStartState : BaseStartState
{
	public LongJumpStartState (PlayerControllerLongJump playerController) : base(playerController)
	{
	}

	public override void UpdateState ()
	{
	}

	public override void ExitState ()
	{
		base.ExitState ();
	    
	}

	public override void OnButtonClicked (bool isLeftButton)
	{
		if (CompetitionControllerTrack.Instance.CanRun) {
			// Uses the same alternation rule as the run state, so the first press decides which
			// button must come next.
			if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null) {
				isLeftButtonTurn = !isLeftButton;
				player.animator.SetTrigger ("StartRunning");
				ToRunState ();
			}
		}
	}
    

    public override void OnButtonDown (bool isLeftButton)
	{
	}

	public override void OnButtonUp ()
	{
	}
}
