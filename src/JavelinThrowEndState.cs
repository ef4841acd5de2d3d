/*
 * Ends a javelin attempt according to how it ended. A normal end only stops the speedometer. Each
 * foul sets the result to -1, calls the foul and points the camera at the judge. A prepare foul
 * slows the player and then makes a steep, weak throw; a run foul slows the player for longer and
 * plays a run-fail clip; a throw foul zeroes the shown distance and returns the camera to the
 * player. The attempt is reported complete right after entry.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;
public class JavelinThrowEndState : BaseEndState
{
    private float startTime;
    private float timeSinceStarted;
    private float duration;
    private float percentageProgress;
    private PlayerControllerJavelinThrow playerController;
    private UIJavelinThrow uiController;
    private CompetitionControllerJavelinThrow javelinThrowCompetitionController;

    public JavelinThrowEndState(PlayerControllerJavelinThrow playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        // Both casts require the javelin scene's competition controller and UI; any other kind
        // throws InvalidCastException.
        javelinThrowCompetitionController = (CompetitionControllerJavelinThrow)CompetitionControllerTrack.Instance;
        uiController = (UIJavelinThrow)CompetitionControllerTrack.Instance.ui;
        EndAttempt(playerController.EndAttemptType);

        // The competition speed is zeroed, but the speedometer still receives the player's last
        // measured speed.
        CompetitionControllerTrack.Instance.PlayerSpeed = 0;
        CompetitionControllerTrack.Instance.ui.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);

        CompleteAttempt();
    }

    private void EndAttempt(JavelinEndType endType)
    {
        switch (endType)
        {
            case JavelinEndType.Normal:
                break;

            case JavelinEndType.PrepareThrowFail:
                playerController.result = -1;
                javelinThrowCompetitionController.CallFoul();
                SlowDown(player.playerSpeed, 0, 0.75f);
                // The throw comes half a second into the slow-down, with the angle set to 80 and a
                // 0.1 throw multiplier.
                Timing.CallDelayed(0.5f, () =>
                {
                    javelinThrowCompetitionController.cameraMan.cameraTarget = javelinThrowCompetitionController.JudgeAnimatorController.transform;
                    player.animator.SetTrigger("Throw");
                    player.animator.speed = 1;
                    playerController.throwMultiplier = 0.1f;
                    playerController.javelinController.GetComponent<JavelinController>().angle = 80;
                    playerController.javelinController.GetComponent<JavelinController>().ThrowJavelin();
                });

                uiController.SetGraphVisibility(false, false);
                break;

            case JavelinEndType.RunFail:
                playerController.result = -1;
                javelinThrowCompetitionController.CallFoul();
                SlowDown(player.playerSpeed, 0, 1.5f);
                // The run-fail clip starts shortly before the 1.5 s slow-down ends.
                Timing.CallDelayed(1.25f, () =>
                {
                    player.animator.SetTrigger("RunFail");
                });
                javelinThrowCompetitionController.cameraMan.cameraTarget = javelinThrowCompetitionController.JudgeAnimatorController.transform;
                break;

            case JavelinEndType.ThrowFail:
                playerController.result = -1;
                javelinThrowCompetitionController.CallFoul();
                uiController.SetDistance(0);
                Timing.RunCoroutine(LookAtPlayer());
                javelinThrowCompetitionController.cameraMan.cameraTarget = javelinThrowCompetitionController.JudgeAnimatorController.transform;
                break;
                
            default: 
                Debug.LogError("Someting went wrong");
                break;
        }
    }

    private void SlowDown(float baseSpeed, float targetSpeed, float slowDuration)
    {
        startTime = Time.time;
        duration = slowDuration;
        // Runs SmoothSlowDown for the given duration at an interval equal to deltaTime at the
        // moment of the call.
        Timing.CallPeriodically(slowDuration, Time.deltaTime, () =>
        {
            SmoothSlowDown(baseSpeed, targetSpeed);
        }, null);
    }

    private void SmoothSlowDown(float baseSpeed, float targetSpeed)
    {
        // Linear ease: going from speed 6 to 0 over 1.5 s, 0.75 s in gives progress 0.5 and speed
        // 3. The position advances by that speed times the frame time.
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;

        player.playerSpeed = Mathf.Lerp(baseSpeed, targetSpeed, percentageProgress);

        player.transform.position += Vector3.right * player.playerSpeed * Time.deltaTime;
    }

    private void CompleteAttempt()
    {
        javelinThrowCompetitionController.PlayerCompletedAttempt(player.isPlayer2);
    }

    IEnumerator<float> LookAtPlayer()
    {
        yield return Timing.WaitForSeconds(1f);
        // After one second the camera follows the player again with its proportional gain tripled;
        // each run of this coroutine multiplies the gain again.
        CameraController camera = CompetitionControllerTrack.Instance.cameraMan;
        camera.cameraTarget = player.transform;
        camera.pid.pFactor *= 3;
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }
}
