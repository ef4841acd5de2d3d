/*
 * Handles a swimmer on the blocks. A swipe during the last countdown stage either starts the race
 * or, before CanRun, triggers a false start whose forward lurch UpdateState animates each frame.
 */
using UnityEngine;

public class SwimmingStartState : BaseStartState
{
    float animationDuration = 2f;
    float maxSpeedValue = 1;
    private bool hasFailed;
    private float failTime;
    private float timeSinceStartedAniamtion;
    private float currentSpeed;
    private float percentageProgress;
    private bool hasStopped;
    private Vector3 startPosition;

    public SwimmingStartState(PlayerControllerSwimming50 playerController) : base(playerController)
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

    /// <summary>
    /// Speed rises from 0 to maxSpeedValue over the first third of animationDuration (0.66 s). Then
    /// hasStopped latches the falling branch, where progress uses the whole time since the fail
    /// over 1.32 s, so speed turns negative near 1.31 s.
    /// </summary>
    public void FailedStartAnimation()
    {
        timeSinceStartedAniamtion = Time.time - failTime;
        if (currentSpeed < maxSpeedValue && !hasStopped)
        {
            percentageProgress = timeSinceStartedAniamtion / (animationDuration * 0.33f);
            currentSpeed = Mathf.Lerp(0f, maxSpeedValue, percentageProgress);
        }
        else
        {
            percentageProgress = timeSinceStartedAniamtion / (animationDuration * 0.66f);
            currentSpeed = Mathf.Lerp(maxSpeedValue, -0.01f, percentageProgress);
            hasStopped = true;
        }

        if (currentSpeed >= 0)
        {
            player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
            // Animator speed follows movement at double rate, clamped to 0.5 to 5; e.g. speed 0.3
            // plays at 0.6.
            player.animator.speed = Mathf.Clamp(currentSpeed * 2, 0.5f, 5);
        }
        else
        {
            // Once speed is negative, the body stops moving and the FalseStart trigger is set on
            // every later frame.
            player.animator.speed = 1;
            player.animator.SetTrigger("FalseStart");
        }
    }

    public override void OnSwipe(float value)
    {
        if (CompetitionControllerTrack.Instance.IsInLastCountdownStage && !CompetitionControllerTrack.Instance.HasFailed)
        {
            if (CompetitionControllerTrack.Instance.CanRun)
            {
                ToRunState();
            }
            else
            {
                hasFailed = true;
                player.animator.SetTrigger("Go");
                failTime = Time.time;
                MovementEffects.Timing.RunCoroutine(CompetitionControllerTrack.Instance.CallFallstart(player.isPlayer2));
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
