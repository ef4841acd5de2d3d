/*
 * Runs the vault itself. On entry it compares the player-1 jump slider with the player's
 * normalized jump height and sets the animator's JumpPassed flag. Each frame it pins the player at
 * the pole-jump point and watches for the win or lose loop animation, which sets the end type and
 * moves to the end state. On exit the displayed bar height, rounded to one decimal, becomes the
 * result. An optional slow-motion effect lerps Time.timeScale down with a camera zoom-in, then
 * back up with a zoom-out, timed on unscaled time.
 */
using UnityEngine;
using MovementEffects;

public class PoleVaultJumpState : BasePlayerState
{
    private float xSpeed;
    private float ySpeed;
    private float startAngle;
    private float totalFlyTime;
    private float currentFlytime;

    private UIPoleVault uiController;

    private Transform takeoff;

    private PlayerControllerPoleVault playerController;
    private CompetitionControllerPoleVault competitionPoleVaultController;

    private float startTime;
    private float timeSinceStarted;
    private float percentageProgress;

    public PoleVaultJumpState(PlayerControllerPoleVault playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        Debug.Log("Vault Jump State");

        competitionPoleVaultController = (CompetitionControllerPoleVault)CompetitionControllerTrack.Instance;

        uiController = (UIPoleVault)(competitionPoleVaultController.ui);

        player.animator.speed = 1f;

        // Passes when the slider is at or below the jump height, or at most 0.05 above it; e.g.
        // slider 0.62 with height 0.6 passes, while 0.7 with height 0.6 fails.
        if (uiController.JumpSliderP1.value <= playerController.GetPlayerJumpHeightNormalized())
        {
            player.animator.SetBool("JumpPassed", true);
            Debug.Log("WIN");
        }
        else if (Mathf.Abs(uiController.JumpSliderP1.value - playerController.GetPlayerJumpHeightNormalized()) <= 0.05f)
        {
            player.animator.SetBool("JumpPassed", true);
            Debug.Log("WIN");
        }
        else
        {
            player.animator.SetBool("JumpPassed", false);
            Debug.Log("LOOSE");
        }

        Debug.Log("uiController.JumpSliderP1.value" + uiController.JumpSliderP1.value + " | playerController.GetPlayerJumpHeightNormalized()" + playerController.GetPlayerJumpHeightNormalized());

        AudioController.Instance.StopAngleChangeLoop();
    }

    public void ValidateSlowMotion(float angle, float speed, float distanceFromTakeoff)
    {
        // All four must hold: angle inside the inclusive min to max range, speed at least
        // speedThreshold, and distance to takeoff at most minDistance.
        if(angle >= playerController.minAngle && angle <= playerController.maxAngle && speed >= playerController.speedThreshold && distanceFromTakeoff <= playerController.minDistance)
        {
            RunSlowMotionEffect();
        }
    }

    public void RunSlowMotionEffect()
    {
        SlowDown();
    }

    private void SlowDown()
    {
        // Unscaled time keeps the lerp's own clock running at full rate while Time.timeScale,
        // which this effect changes, is lowered.
        startTime = Time.unscaledTime;

        competitionPoleVaultController.cameraMan.myCamera.GetComponent<Animator>().Play("ZoomIn");

        // When the slow-down period ends, the completion callback starts SpeedUp, which resets
        // startTime for the second lerp.
        Timing.CallPeriodically(playerController.slowDownDuration, Time.deltaTime, () => {
            LerpTimescale(1.0f, playerController.targetTimescale, playerController.slowDownSpeed);
        }, () => {
            SpeedUp();
        });
    }

    private void SpeedUp()
    {
        startTime = Time.unscaledTime;

        competitionPoleVaultController.cameraMan.myCamera.GetComponent<Animator>().Play("ZoomOut");

        Timing.CallPeriodically(playerController.speedUpDuration, Time.deltaTime, () => {
            LerpTimescale(playerController.targetTimescale, 1.0f, playerController.speedUpSpeed);
        }, () => {
            Time.timeScale = 1f;
        });
    }

    private void LerpTimescale(float baseScale, float targetScale, float duration)
    {
        // E.g. 0.3 s into a 0.6 s lerp from 1 to 0.2 gives progress 0.5 and a timeScale of 0.6.
        timeSinceStarted = Time.unscaledTime - startTime;
        // Here duration is the lerp length, not the CallPeriodically period; once progress passes
        // 1 timeScale is left at its last value until the speed-up's end sets it back to 1.
        percentageProgress = timeSinceStarted / duration;

        if(percentageProgress <= 1f)Time.timeScale = Mathf.Lerp(baseScale, targetScale, percentageProgress);
    }

    public override void UpdateState()
    {
        float delta = Time.deltaTime;

        // Clamps x so the player cannot move past the pole-jump point while the vault animation
        // plays.
        if (player.transform.position.x >= playerController.PoleJumpAnimationPosition.position.x)
        {
            player.transform.position = new Vector3(playerController.PoleJumpAnimationPosition.position.x, player.transform.position.y, player.transform.position.z);
        }

        // Polls the layer-0 animator state every frame: the win loop records JumpWim and the lose
        // loop records JumpLoose, and both leave through ToEndState.
        if(player.animator.GetCurrentAnimatorStateInfo(0).IsName("MalePoleVaultWinLoop"))
        {
            Debug.Log("After long jump WIN");
            playerController.EndAttemptType = PoleVaultEndType.JumpWim;
            ToEndState();
        }

        if (player.animator.GetCurrentAnimatorStateInfo(0).IsName("MalePoleVaultLoseLoop"))
        {
            Debug.Log("After long jump lOOSe");
            playerController.EndAttemptType = PoleVaultEndType.JumpLoose;
            ToEndState();
        }
    }

    public override void ExitState()
    {
        // Rounds to one decimal, e.g. 4.56 becomes 45.6, rounds to 46, then 4.6.
        player.result = Mathf.Round(uiController.currentHeight * 10) / 10;
    }

    /// <summary>
    /// Scales by a fixed factor, then rounds to two decimals with multiply, round and divide, e.g.
    /// 12.3456 ends as 12.35.
    /// </summary>
    private float CalculateDistance(float value)
    {
        float realDistance = value / 1.70664f * 10f;

        realDistance *= 100;

        return Mathf.Round(realDistance) / 100;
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
