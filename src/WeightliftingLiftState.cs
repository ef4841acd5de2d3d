/*
 * Lift phase: entering it plays the gender-matched lift sound, the Lift animation and applause.
 * Updates, exit and button clicks do nothing.
 */
using UnityEngine;

public class WeightliftingLiftState : IState
{
    public PlayerControllerWeightlifting playerController;


    public WeightliftingLiftState(PlayerControllerWeightlifting playerController)
    {
        this.playerController = playerController;
    }

    public void OnEnter()
    {
        AudioController.Instance.PlayToLift(playerController.GetGender());
        playerController.playerAnimator.Play("Lift");
        AudioController.Instance.PlayApplause();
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
