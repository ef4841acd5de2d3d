/*
 * Runs the sprint. Base logic moves the runner, and each click of either button adds
 * accelerationFactor to the speed factor. The finish state starts once x passes the meta marker
 * plus the controller's start offset.
 */
using UnityEngine;

public class Run100RunState : BaseRunState
{
    private float startXPosition;
    private PlayerController100Run playerController;

    public Run100RunState(PlayerController100Run playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();

        // Copied on entry, so the finish line stays fixed for this run.
        startXPosition = playerController.startXPosition;
    }

    public override void UpdateState()
    {
        base.UpdateState();
       
        if(player.transform.position.x > player.meta.transform.position.x + startXPosition)
        {
            ToFinishState();
        }
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        // No left and right alternation is checked here, so repeating one button counts every
        // time.
        player.speedFactor += accelerationFactor;
    }

    public override void OnButtonDown(bool isLeftButton)
    {

    }

    public override void OnButtonUp()
    {

    }
}
