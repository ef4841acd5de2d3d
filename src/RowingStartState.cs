/*
 * Holds a rower at the start until a swipe during the last countdown stage. If running is already
 * allowed it moves to the run state. Otherwise it fires the Go trigger, starts the competition's
 * false-start coroutine and plays a lurch that speeds up and then stops. Exit copies the player's
 * reaction value to the competition controller.
 */
using UnityEngine;
using MovementEffects;

public class RowingStartState : BaseStartState
{
    private bool hasFailed = false;
    private float failTime;
    private float timeSinceStartedAniamtion;
    private float animationDuration = 2f;
    private float maxSpeedValue = 1f;

    private float currentSpeed;
    private float percentageProgress;

    private bool hasStopped = false;

    private Vector3 startPosition;

    public RowingStartState(PlayerControllerRowing playerController) : base(playerController)
    {

    }

    public override void UpdateState()
    {
        if (hasFailed)
        {
            FailedStartAnimation();
        }
    }

    public override void ExitState()
    {
        base.ExitState();

        CompetitionControllerTrack.Instance.reaction = player.reaction;
    }

    public void FailedStartAnimation()
    {
        timeSinceStartedAniamtion = Time.time - failTime;

        // Both phases time from failTime. Speed reaches 1 at 0.66 s; the next frame latches
        // hasStopped and lerps from 1 to -0.01 over 1.32 s measured from the same start, so it
        // resumes near 0.5 and turns negative just before 1.32 s.
        if (currentSpeed < maxSpeedValue && !hasStopped)
        {
            percentageProgress = timeSinceStartedAniamtion / (animationDuration * 0.33f);
            currentSpeed = Mathf.Lerp(0, maxSpeedValue, percentageProgress);
        }
        else
        {
            percentageProgress = timeSinceStartedAniamtion / (animationDuration * 0.66f);
            currentSpeed = Mathf.Lerp(maxSpeedValue, -0.01f, percentageProgress);
            hasStopped = true;
        }

        // While speed is non-negative the rower drifts right with animation at twice the speed,
        // clamped to 0.5 to 5; once it is negative the animator is reset to speed 1 and FalseStart
        // is triggered.
        if (currentSpeed >= 0)
        {
            player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
            player.animator.speed = Mathf.Clamp(currentSpeed * 2, 0.5f, 5f);

        }
        else
        {
            player.animator.speed = 1f;
            player.animator.SetTrigger("FalseStart");
        }
    }

    public override void OnSwipe(float value)
    {
        // Swipes are ignored before the last countdown stage and after a false start has been
        // called.
        if (CompetitionControllerTrack.Instance.IsInLastCountdownStage && !CompetitionControllerTrack.Instance.HasFailed)
        {
            if(CompetitionControllerTrack.Instance.CanRun)
            {
                ToRunState();
            }
            else
            {
                hasFailed = true;

                player.animator.SetTrigger("Go");
                failTime = Time.time;

                Timing.RunCoroutine(CompetitionControllerTrack.Instance.CallFallstart(player.isPlayer2));
            }

        }
    }

    public override void OnButtonDown(bool isLeftButton)
    {

    }

    public override void OnButtonUp()
    {

    }

    public override void OnButtonClicked(bool isLeftButton)
    {

    }
}
