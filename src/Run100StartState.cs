/*
 * Holds a sprinter in the blocks. Entry records the start position. A click during the last
 * countdown stage moves to the run state if running is allowed. Otherwise it starts a false start:
 * the Go trigger, the competition's false-start coroutine, and a forward lurch that stops and then
 * triggers FalseStart. Exit passes the player's reaction value to the competition controller.
 */
using MovementEffects;
using UnityEngine;

public class Run100StartState : BaseStartState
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

    public Run100StartState(PlayerController100Run playerController) : base(playerController)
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

    public override void OnButtonClicked(bool isLeftButton)
    {
        // Clicks before the last countdown stage, or after a false start has been called, do
        // nothing.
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

                Timing.RunCoroutine(CompetitionControllerTrack.Instance.CallFallstart(player.isPlayer2));
            }
        }
    }

    public void FailedStartAnimation()
    {
        timeSinceStartedAniamtion = Time.time - failTime;

        // Both phases time from failTime. Speed reaches 1 at 0.66 s, then hasStopped latches and
        // speed lerps from 1 to -0.01 over 1.32 s from the same start. It therefore resumes near
        // 0.5 and drops below 0 just before 1.32 s.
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

        // Below zero the drift stops, the animator is reset to speed 1 and FalseStart is
        // triggered.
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

    public override void OnButtonDown(bool isLeftButton)
    {

    }

    public override void OnButtonUp()
    {

    }
}
