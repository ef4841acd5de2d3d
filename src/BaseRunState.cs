/*
 * Running state shared by disciplines. Each frame the speed factor decays by drag down to the
 * controller's minimum and sets the animation speed. The player moves by baseSpeed times that
 * factor, and the measured speed, taken from the x change, goes to the competition controller and
 * the speedometer. Each tap adds the acceleration factor.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseRunState : BasePlayerState
{
    protected readonly float accelerationFactor;
    protected readonly float dragFactor;

    protected float speedFactorSum;
    protected float speedFactorCount;

    protected Image speedometerFillImage;

    public BaseRunState(BasePlayerController playerController) : base(playerController)
    {
        accelerationFactor = player.accelerationFactor;
        dragFactor = player.dragFactor;
    }

    public override void EnterState()
    {
        player.animator.SetTrigger("Go");
    }

    public override void UpdateState()
    {
        float deltaTime = Time.deltaTime;

        player.speedFactor -= player.speedFactor * dragFactor * deltaTime;
        player.speedFactor = Mathf.Max(player.speedFactor, player.minSpeed); //speedFactor cap
        player.animator.speed = player.speedFactor;

        // Accumulated once per frame, so the sum divided by the count gives the mean speed factor
        // over the run.
        speedFactorSum += player.speedFactor;
        speedFactorCount++;

        player.currentSpeedFactor = player.baseSpeed * player.speedFactor;

        player.transform.position += Vector3.right * player.currentSpeedFactor * deltaTime;
        
        // Measured speed in world units per second: moving 0.02 in a 0.016 s frame gives 1.25.
        player.playerSpeed = (player.transform.position.x - player.pastPosition) / deltaTime;
        player.pastPosition = player.transform.position.x;

        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
        CompetitionControllerTrack.Instance.ui.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);
    }

    public override void ExitState()
    {
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        player.speedFactor += accelerationFactor;
    }

    public override void ToRunState()
    {
        Debug.Log("Can't transition to same state");
    }
}
