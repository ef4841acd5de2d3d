/*
 * Runs the flight of a long jump. On entry it turns the take-off angle and speed factor into
 * horizontal and vertical velocities, makes the jump animation last the computed flight time and
 * may start slow motion. Each frame it moves the player under gravity and wind, moves the shadow
 * along, updates the shown distance and switches to the end state on dropping below ground level.
 * Slow motion lerps Time.timeScale down and then back up through two chained periodic callbacks
 * that share startTime with LerpTimescale. On exit the gap from the take-off marker is scaled and
 * rounded to two decimals as the result.
 */
using MovementEffects;
using UnityEngine;

public class LongJumpJumpState : BasePlayerState
{
	private float xSpeed;
	private float ySpeed;
	private float startAngle;

	private float startTime;
	private float timeSinceStarted;
	private float percentageProgress;

	private float totalFlyTime;
	private float currentFlytime;

	private UILongJump uiController;
	private Transform takeoff;

	private PlayerControllerLongJump playerController;
    private CompetitionControllerLongJump competitionLongJumpController;

	public LongJumpJumpState (PlayerControllerLongJump playerController) : base(playerController)
	{
		this.playerController = playerController;
	}

	public override void EnterState ()
	{
	    competitionLongJumpController = (CompetitionControllerLongJump)CompetitionControllerTrack.Instance;
	    uiController = (UILongJump)competitionLongJumpController.ui;
		uiController.SlideOut ();
		takeoff = player.meta.transform;

		startAngle = playerController.angle;
		// Example: multiplier 3, speed factor 2 and angle 30° give xSpeed = 6·cos30 ≈ 5.20 and
		// ySpeed = 6·sin30/2 = 1.5; halving the vertical part gives a flatter arc.
		xSpeed = playerController.jumpMultiplier * player.currentSpeedFactor * 
			Mathf.Cos (startAngle * Mathf.Deg2Rad);
		ySpeed = playerController.jumpMultiplier * player.currentSpeedFactor * 
			Mathf.Sin (startAngle * Mathf.Deg2Rad)/2f;

		// This is the time to rise and fall back to launch height. For example, ySpeed 1.5 under
		// gravity 3 gives 1 second.
		totalFlyTime = 2f * ySpeed / competitionLongJumpController.gravity;
		currentFlytime = 0;

		player.animator.SetTrigger ("Jump");
		// Animator speed is the inverse of the flight time, so a 0.5 s flight plays the jump
		// animation at double speed.
		player.animator.speed = 1 / totalFlyTime;

		competitionLongJumpController.PlayerSpeed = player.playerSpeed;
		playerController.HasJumped = true;

		// The gap to the take-off mark is taken as an absolute value, so being just before the
		// mark or just past it counts the same.
		ValidateSlowMotion (startAngle, xSpeed, Mathf.Abs (player.transform.position.x - competitionLongJumpController.meta.position.x));

		AudioController.Instance.StopAngleChangeLoop ();
	}

	public void ValidateSlowMotion (float angle, float speed, float distanceFromTakeoff)
	{
		// Slow motion needs all four conditions: angle inside the inclusive range, speed at least
		// the threshold and the take-off point no farther than minDistance from the mark.
		if (angle >= playerController.minAngle
		    && angle <= playerController.maxAngle
		    && speed >= playerController.speedThreshold
		    && distanceFromTakeoff <= playerController.minDistance) {
			RunSlowMotionEffect ();
		}
	}

	public void RunSlowMotionEffect ()
	{
		SlowDown ();
	}

	private void SlowDown ()
	{
		// Unscaled time is used because the time scale itself is being changed; scaled time would
		// slow the lerp's own clock.
		startTime = Time.unscaledTime;

		competitionLongJumpController.cameraMan.myCamera.GetComponent<Animator> ().Play ("ZoomIn");

		// When slowDownDuration has elapsed, the completion callback chains straight into SpeedUp.
		Timing.CallPeriodically (playerController.slowDownDuration, Time.deltaTime, () => {
			LerpTimescale (1, playerController.targetTimescale,
				playerController.slowDownSpeed);
		}, () => {
			SpeedUp ();
		});
	}

	private void SpeedUp ()
	{
		// Resets the shared start time so LerpTimescale measures the speed-up from zero.
		startTime = Time.unscaledTime;
		competitionLongJumpController.cameraMan.myCamera.GetComponent<Animator> ().Play ("ZoomOut");

		Timing.CallPeriodically (playerController.speedUpDuration, Time.deltaTime, () => {
			LerpTimescale (playerController.targetTimescale, 1, playerController.speedUpSpeed);
		}, () => {
			Time.timeScale = 1;
		});
	}

	/// <summary>
	/// The duration argument is the lerp time in unscaled seconds, separate from how long the
	/// periodic callback runs. Example: from 1 to 0.2 over 0.5 s, after 0.25 s the scale is 0.6.
	/// </summary>
	private void LerpTimescale (float baseScale, float targetScale, float duration)
	{
		timeSinceStarted = Time.unscaledTime - startTime;
		percentageProgress = timeSinceStarted / duration;
		// Past full progress the time scale is left unchanged, so it does not overshoot; the
		// speed-up's end sets it back to 1.
		if (percentageProgress <= 1) {
			Time.timeScale = Mathf.Lerp (baseScale, targetScale, percentageProgress);
		}
	}

	public override void UpdateState ()
	{
		var dTime = Time.deltaTime;
		// Position moves with the current velocity before gravity and wind change it, so each
		// frame uses the previous frame's velocity.
		player.transform.position += Vector3.right * xSpeed * dTime;
		player.transform.position += Vector3.up * ySpeed * dTime;
	    // The shadow follows the player's x and z at a fixed height.
	    playerController.ShadowTransform.position = new Vector3(player.transform.position.x,-0.281f, player.transform.position.z);
		currentFlytime += dTime;
		ySpeed -= competitionLongJumpController.gravity * dTime;
	    // Wind's x component changes horizontal speed each frame and can be positive or negative.
	    xSpeed += competitionLongJumpController.windForce.x * dTime;

		// No distance is shown after a foul, nor while the player is still behind the take-off
		// mark.
		if (!competitionLongJumpController.HasFailed) {
			if (player.transform.position.x >= takeoff.transform.position.x) {
				uiController.SetDistance (player.transform.position.x - takeoff.transform.position.x);
			}
		}

		if (player.transform.position.y < competitionLongJumpController.groundLevel.position.y) {
			ToEndState ();

		    AudioController.Instance.PlayJumpLanding();
            
            // The applause starts a quarter second after the landing sound.
            Timing.CallDelayed(0.25f, () =>
		    {
		        AudioController.Instance.PlayApplauseStart();
		    });
        }
	}

	public override void ExitState ()
	{
		player.result = CalculateDistance (player.transform.position.x - player.meta.transform.position.x);
	}

	private float CalculateDistance (float value)
	{
		// Example: a gap of 4 units gives 4/1.70664·10 ≈ 23.4379; times 100 that is 2343.79, which
		// rounds to 2344 and is returned as 23.44.
		float distance = value / 1.70664f * 10;
        distance *= 100;
		return Mathf.Round (distance) / 100;
	}

	public override void OnButtonClicked (bool isLeftButton)
	{
	}

	public override void OnButtonDown (bool isLeftButton)
	{
	}

	public override void OnButtonUp ()
	{
	}
}
