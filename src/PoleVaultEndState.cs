/*
 * Closes a pole-vault attempt. On entry it marks fouled attempts with a result of -1, zeroes the
 * shared competition speed, refreshes the speedometer and reports the attempt as complete to the
 * competition controller. Button input is ignored in this state. The SlowDown helpers drive a
 * timed speed lerp that moves the player right on each tick.
 */
using UnityEngine;
using MovementEffects;

public class PoleVaultEndState : BaseEndState
{
    private float startTime;
    private float timeSinceStarted;
    private float duration;
    private float percentageProgress;

    private PlayerControllerPoleVault playerController;
    private UIPoleVault uiController;
    private CompetitionControllerPoleVault poleVaultCompetitionController;

    public PoleVaultEndState(PlayerControllerPoleVault playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        // Both casts require the singleton competition controller and its UI to be the pole-vault
        // types; any other type throws InvalidCastException here.
        poleVaultCompetitionController = (CompetitionControllerPoleVault)CompetitionControllerTrack.Instance;
        uiController = (UIPoleVault)(CompetitionControllerTrack.Instance.ui);

        // The prepare state sets EndAttemptType before it switches here on a failed plant, and the
        // jump state sets it before a win or lose exit.
        EndAttempt(playerController.EndAttemptType);

        poleVaultCompetitionController.PlayerSpeed = 0f;

        uiController.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);

        Debug.Log("Complete attempt");

        CompleteAttempt();
    }

    private void EndAttempt(PoleVaultEndType endType)
    {
        // Fail and JumpLoose overwrite the result with -1 and call a foul; Normal and JumpWim keep
        // the result the jump state's ExitState already stored.
        switch(endType)
        {
            case PoleVaultEndType.Normal: break;
            case PoleVaultEndType.Fail:
                playerController.result = -1f;
                poleVaultCompetitionController.CallFoul();
                break;
            case PoleVaultEndType.JumpLoose:
                playerController.result = -1f;
                poleVaultCompetitionController.CallFoul();
                break;
            case PoleVaultEndType.JumpWim: break;
            default:
                Debug.LogError("Someting went wrong");
            break;
        }
    }

    private void SlowDown(float baseSpeed, float targetSpeed, float slowDuration)
    {
        startTime = Time.time;
        duration = slowDuration;

        // Calls SmoothSlowDown at a one-frame period for slowDuration seconds; the lambda reads
        // startTime and duration back from the fields set just above.
        Timing.CallPeriodically(slowDuration, Time.deltaTime, () => {
            SmoothSlowDown(baseSpeed, targetSpeed);
        });
    }

    private void SmoothSlowDown(float baseSpeed, float targetSpeed)
    {
        timeSinceStarted = Time.time - startTime;
        // Progress is elapsed time over duration, e.g. 0.25 s into a 0.5 s slow-down gives 0.5,
        // halfway from base to target; Mathf.Lerp clamps progress, so past the end the speed stays
        // at the target.
        percentageProgress = timeSinceStarted / duration;

        player.playerSpeed = Mathf.Lerp(baseSpeed, targetSpeed, percentageProgress);
        player.transform.position += Vector3.right * player.playerSpeed * Time.deltaTime;
    }

    private void CompleteAttempt()
    {
        poleVaultCompetitionController.PlayerCompletedAttempt(player.isPlayer2);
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
