/*
 * Runs the race for a rower. Each swipe adds its value times accelerationFactor to the speed
 * factor, and animator speed follows that factor clamped to 0 to 1.2. The finish state starts once
 * x passes the meta marker plus the controller's start offset plus 0.02.
 */
using UnityEngine;

public class RowingRunState : BaseRunState
{
    private float startXPosition;
    private PlayerControllerRowing playerController;

    private int oneSwipe;
    private int twoSwipes;
    private int threeSwipes;

    public RowingRunState(PlayerControllerRowing playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();

        // The offset is copied on entry, so later changes to the controller's value do not affect
        // this run.
        startXPosition = playerController.startXPosition;
    }

    public override void UpdateState()
    {
        base.UpdateState();

        player.animator.speed = Mathf.Clamp(player.speedFactor, 0f, 1.2f);

        if (player.transform.position.x > player.meta.transform.position.x + startXPosition + 0.02f)
        {
            ToFinishState();
        }
    }

    public override void OnSwipe(float value)
    {
        Debug.Log("Increasing player speed factor by: " + value * accelerationFactor + "accelartionFactor: " + accelerationFactor);
        // E.g. a swipe of 0.5 with accelerationFactor 0.2 adds 0.1.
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
