/*
 * Start-block state for the hurdles. A tap in the last countdown stage starts the run if running
 * is allowed; otherwise it counts as a false start. A false start plays a stagger: the speed ramps
 * up and back down while the player drifts forward, and once it drops below zero the FalseStart
 * clip triggers. Exiting hands the player's reaction value to the competition controller.
 */
using MovementEffects;
using UnityEngine;

public class Hurdles110StartState : BaseStartState
{
    private bool hasFailed;
    private float failTime;
    private float timeSinceStartedAniamtion;
    private float currentSpeed;
    private float percentageProgress;
    private bool hasStopped;
    
    private Vector3 startPosition;

    private float animationDuration = 2;
    private float maxSpeedValue = 1;

    public Hurdles110StartState(PlayerController110Hurdles playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        startPosition = player.transform.position;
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

        if (currentSpeed < maxSpeedValue && !hasStopped)
        {
            // With a duration of 2, the speed climbs from 0 to 1 during the first 0.66 s;
            // hasStopped then locks the state into the decline phase.
            percentageProgress = timeSinceStartedAniamtion / (animationDuration * 0.33f);
            currentSpeed = Mathf.Lerp(0, maxSpeedValue, percentageProgress);
        }
        else
        {
            // The speed declines from 1 to -0.01 over the next 1.32 s and crosses zero about 1.97
            // s after the tap.
            percentageProgress = (timeSinceStartedAniamtion - animationDuration * 0.33f) / (animationDuration * 0.66f);
            currentSpeed = Mathf.Lerp(maxSpeedValue, -0.01f, percentageProgress);
            hasStopped = true;
        }

        if (currentSpeed >= 0)
        {
            player.transform.position += Vector3.right * currentSpeed * Time.deltaTime;
            player.animator.speed = Mathf.Clamp(currentSpeed * 2, 0.5f, 5);
        }
        else
        {
            // Below zero the player stops moving and the false start clip plays; the trigger is
            // set again on each later frame.
            player.animator.speed = 1;
            player.animator.SetTrigger("FalseStart");
        }
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }
    public override void OnButtonClicked(bool isLeftButton)
    {
        if (CompetitionControllerTrack.Instance.IsInLastCountdownStage  && !CompetitionControllerTrack.Instance.HasFailed)
        {
            if (CompetitionControllerTrack.Instance.CanRun)
            {
                if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)
                {
                    isLeftButtonTurn = !isLeftButton;
                    ToRunState();
                }
            }
            else
            {
                // A tap before running is allowed is a false start, and the competition
                // controller's coroutine handles it.
                hasFailed = true;
                player.animator.SetTrigger("Go");
                failTime = Time.time;
                Timing.RunCoroutine(CompetitionControllerTrack.Instance.CallFallstart(player.isPlayer2));
            }
        }
    }

    public override void OnButtonUp()
    {
    }
}
