/*
 * Long-jump player controller. It creates the start, run, prepare, jump and end states on Awake
 * and routes the jump button's press to the run state and its release to the prepare state. It
 * also holds the jump data those states read and write, such as the rising angle, the end type and
 * the slow-motion tuning.
 */
using UnityEngine;

public class PlayerControllerLongJump : BasePlayerController
{
	/// <summary>
	/// Raised each frame by the prepare state and read by the jump state as the take-off angle in
	/// degrees.
	/// </summary>
	[HideInInspector]
	public float angle;
	public IPlayerState prepareJumpState;
	public IPlayerState jumpState;
	[HideInInspector]
	public LongJumpEndType EndAttemptType;

	[HideInInspector]
	public bool HasJumped;

    public Transform ShadowTransform;

    /// <summary>
    /// Slow motion starts only with an angle between minAngle and maxAngle, horizontal speed of at
    /// least speedThreshold and a distance to the mark of at most minDistance. slowDownSpeed and
    /// speedUpSpeed are lerp times in seconds; the durations set how long each callback runs.
    /// </summary>
    [Header("Slow motion params")]

	public float minAngle;
	public float maxAngle;
	public float speedThreshold;
	public float minDistance;

	public float targetTimescale;
	public float slowDownDuration;
	public float slowDownSpeed;
	public float speedUpDuration;
	public float speedUpSpeed;

	public float jumpMultiplier = 3f;
	public float angleSpeed = 30;




	protected override void Awake ()
	{
		base.Awake ();
		startState = new LongJumpStartState (this);
	    runState = new LongJumpRunState(this);
	    prepareJumpState = new LongJumpPrepareState (this);
	    jumpState = new LongJumpJumpState (this);
		endState = new LongJumpEndState (this);
	}

	public void JumpButtonPressed ()
	{
		// A press only counts during the run, and a release only during preparation.
		if (CurrentState == runState) {
			(CurrentState as LongJumpRunState).JumpButtonPressed ();
		}
	}

	public void JumpButtonReleased ()
	{
		if (CurrentState == prepareJumpState) {
			(CurrentState as LongJumpPrepareState).JumpButtonReleased ();
		}
	}
}
