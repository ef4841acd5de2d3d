/*
 * Handles the plant. On entry it starts the jump animation, shows the jump button and hides the
 * shadow child. Each frame it walks the player up to the pole-jump point and animates a jump-power
 * gauge that climbs toward the run-up speed and then drains. It also highlights the slider while
 * it sits near a sweet spot derived from the gauge. Pressing the jump button stores the current
 * gauge value as the jump height and switches to the jump state; if the animator reaches the fail
 * clip, the attempt ends as a Fail.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoleVaultPrepareState : BaseRunState
{
    private PlayerControllerPoleVault playerController;
    private UIPoleVault uiController;

    private CompetitionControllerPoleVault poleVaultCompetitionController;

    private float jumpPower;
    private float jumpPowerRising;
    private float jumpPowerFalling;

    private bool flashBar;
    private int flashBarCount;

    public PoleVaultPrepareState(PlayerControllerPoleVault playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        Debug.Log("Pole vault prepare state");

        // A player who stopped short of the jump area has the shared speed zeroed at once;
        // otherwise UpdateState keeps moving them toward the pole-jump point.
        if (playerController.GetPlayerInJumpArea() == false)
        {
            CompetitionControllerTrack.Instance.PlayerSpeed = 0f;
        }

        player.animator.speed = 0.8f;
        jumpPowerRising = 0;
        // The gauge target is the speed carried in from the run state; jumpPowerRising starts from
        // zero and climbs toward it.
        jumpPower = player.playerSpeed;

        uiController = (UIPoleVault)(CompetitionControllerTrack.Instance.ui);

        player.animator.SetTrigger("Jump");
        uiController.ShowJumpButton();

        //Hidding shadow
        player.gameObject.transform.GetChild(1).gameObject.SetActive(false);
    }

    public override void UpdateState()
    {
        // The singleton is read and cast again every frame; the cast throws if the singleton is
        // not the pole-vault controller.
        poleVaultCompetitionController = (CompetitionControllerPoleVault)CompetitionControllerTrack.Instance;

        // Jump animation speed
        if (playerController.GetPlayerInJumpArea() == true)
        {
            // Past the pole-jump point the player is clamped there and both speeds are zeroed;
            // before it, the player moves right at currentSpeedFactor per second with the shared
            // speed at 1.
            if (player.transform.position.x >= playerController.PoleJumpAnimationPosition.position.x)
            {
                player.transform.position = new Vector3(playerController.PoleJumpAnimationPosition.position.x, player.transform.position.y, player.transform.position.z);
                CompetitionControllerTrack.Instance.PlayerSpeed = 0f;
                player.playerSpeed = 0f;
            }
            else
            {
                CompetitionControllerTrack.Instance.PlayerSpeed = 1f;
                player.transform.position += Vector3.right * player.currentSpeedFactor * Time.deltaTime;
            }
        }

        // Moving cursor depend on players sped
        if (jumpPower > jumpPowerRising)
        {
            // Rises 6 units per second; an overshoot is replaced by jumpPower plus 0.01 so the
            // next frame takes the falling branch. E.g. jumpPower 0.45 at 60 fps climbs 0.1 per
            // frame and lands on 0.46 after five frames.
            jumpPowerRising += 6 * Time.deltaTime;

            if (jumpPower < jumpPowerRising)
            {
                jumpPowerRising = jumpPower + 0.01f;
            }

            Debug.Log("jumpPower : " + jumpPower + " | jumpPowerHelper " + jumpPowerRising);
            uiController.SetJumpSpeedPrimitve(jumpPowerRising, GameState.Is2PlayerGame, player.isPlayer2);
            // Falling tracks rising on every climbing frame, so the drain starts from the gauge's
            // peak.
            jumpPowerFalling = jumpPowerRising;
        }
        else if (jumpPowerFalling > 0)
        {
            // Drains 3 units per second, half the rise rate, and stops once the value is no longer
            // positive.
            jumpPowerFalling -= 3 * Time.deltaTime;
            uiController.SetJumpSpeedPrimitve(jumpPowerFalling, GameState.Is2PlayerGame, player.isPlayer2);
        }

        // Runs every frame with the falling value, which equals the rising value while the gauge
        // climbs.
        CheckIfSliderReachSweetSpot(jumpPowerFalling);

        // Forced to 0 at the end of every frame, after the movement branch above may have set it
        // to 1.
        poleVaultCompetitionController.PlayerSpeed = 0f;

        // Reaching the fail clip records a Fail end type and goes straight to the end state.
        if (player.animator.GetCurrentAnimatorStateInfo(0).IsName("MalePoleVaultJumpFail"))
        {
            Debug.Log("Befor long jump fail");
            playerController.EndAttemptType = PoleVaultEndType.Fail;
            ToEndState();
        }
    }

    public void CheckIfSliderReachSweetSpot(float sliderValue)
    {
        // The sweet spot is 34% of the gauge value, e.g. gauge 0.9 gives 0.306; the slider counts
        // as in range at or below that value or at most 0.05 above it.
        float sweetSpot = 0.34f * sliderValue;

        if (uiController.JumpSliderP1.value <= sweetSpot)
        {
            // Each frame the handle scale moves halfway toward 1.2 when in range, or back toward 1
            // when out of range, e.g. 1.0, then 1.1, then 1.15.
            float handleScale = Mathf.Lerp(uiController.JumpSliderP1.transform.GetChild(0).transform.localScale.x, 1.2f, 0.5f);

            uiController.JumpSliderP1.transform.GetChild(0).transform.localScale = new Vector3(handleScale, handleScale, handleScale);
            // In range, the green fill covers the part of the bar above the slider value; out of
            // range it is emptied.
            uiController.JumpSliderFillGreenP1.fillAmount = 1f - uiController.JumpSliderP1.value;
        }
        else if (Mathf.Abs(uiController.JumpSliderP1.value - sweetSpot) <= 0.05f)
        {
            float handleScale = Mathf.Lerp(uiController.JumpSliderP1.transform.GetChild(0).transform.localScale.x, 1.2f, 0.5f);

            uiController.JumpSliderP1.transform.GetChild(0).transform.localScale = new Vector3(handleScale, handleScale, handleScale);
            uiController.JumpSliderFillGreenP1.fillAmount = 1f - uiController.JumpSliderP1.value;
        }
        else
        {
            float handleScale = Mathf.Lerp(uiController.JumpSliderP1.transform.GetChild(0).transform.localScale.x, 1f, 0.5f);

            uiController.JumpSliderP1.transform.GetChild(0).transform.localScale = new Vector3(handleScale, handleScale, handleScale);
            uiController.JumpSliderFillGreenP1.fillAmount = 0;
        }
    }

    public override void ExitState()
    {
        // The graph is hidden only when the competition has not already marked the attempt as
        // failed.
        if (!CompetitionControllerTrack.Instance.HasFailed) uiController.SetGraphVisibility(false, false); 
    }

    public override void OnButtonClicked(bool isLeftButton)
    {

    }

    public void JumpButtonPressed()
    {
        // jumpPowerFalling copies the rising value on every climbing frame, so the rising value is
        // used only while jumpPowerFalling is exactly 0.
        if (jumpPowerFalling != 0)
        {
            playerController.SetPlayerJumpHeight(jumpPowerFalling);
        }
        else
        {
            playerController.SetPlayerJumpHeight(jumpPowerRising);
        }
        
        player.animator.SetBool("JumpCorrect", true);
        ToJumpJumpState();
    }

    public void JumpButtonReleased()
    {

    }

    public override void OnButtonDown(bool isLeftButton)
    {

    }

    public override void OnButtonUp()
    {

    }

    public void ToJumpJumpState()
    {
        player.CurrentState = playerController.jumpState;
    }
}
