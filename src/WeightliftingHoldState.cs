/*
 * Hold phase of a lift: entering it plays the LiftAfter animation and the hold sound for the
 * lifter's gender. It reacts to nothing afterwards.
 */
using UnityEngine;

public class WeightliftingHoldState : IState
{
    public PlayerControllerWeightlifting playerController;

    public WeightliftingHoldState(PlayerControllerWeightlifting playerController)
    {
        this.playerController = playerController;
    }

    public void OnEnter()
    {
        playerController.playerAnimator.Play("LiftAfter");
        AudioController.Instance.PlayHold(playerController.GetGender());
    }

    public void OnExit()
    {
    }

    public void OnUpdate()
    {
    }

    public void OnButtonClick(bool isLeftButton)
    {
    }
}
