/*
 * Weight-setting phase: entering it plays the Neutral animation and the starting applause. It has
 * no per-frame or input behaviour.
 */
using UnityEngine;

public class WeightliftingSetWeightState : IState
{
    public PlayerControllerWeightlifting playerController;


    public WeightliftingSetWeightState(PlayerControllerWeightlifting playerController)
    {
        this.playerController = playerController;
    }

    public void OnEnter()
    {
        playerController.playerAnimator.Play("Neutral");
        AudioController.Instance.PlayApplauseStart();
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
