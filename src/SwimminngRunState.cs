/*
 * Race phase of a swimmer: swipes raise speedFactor, which also sets the animation rate. The state
 * ends in the finish state once the swimmer passes the meta position offset by its start x.
 */
using UnityEngine;

public class SwimminngRunState : BaseRunState
{
    private float startXPosition;
    private PlayerControllerSwimming50 playerController;
    private int oneSwipe;
    private int twoSwipes;
    private int threeSwipes;

    public SwimminngRunState(PlayerControllerSwimming50 playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();
        startXPosition = playerController.startXPosition;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        player.animator.speed = Mathf.Clamp(player.speedFactor, 0, 1.2f);
        // Finish is measured relative to the start x; with meta at 10 and start 2, the swimmer
        // finishes once x passes 12.02.
        if (player.transform.position.x > player.meta.transform.position.x + startXPosition + 0.02f)
        {
            ToFinishState();
        }
    }

    public override void OnSwipe(float value)
    {
        Debug.Log("Increasing player speed factor by: " + value * accelerationFactor + "accelartionFactor: " + accelerationFactor);
        player.speedFactor += value * accelerationFactor;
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
