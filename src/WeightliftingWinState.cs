/*
 * Successful-drop state: entering it plays the Drop animation, a floor hit and applause. OnUpdate
 * plays the add-weight sound once after 0.3 s of accumulated frame time.
 */
using UnityEngine;

public class WeightliftingWinState : IState
{
    public PlayerControllerWeightlifting playerController;
    private float timerDelay;
    private bool soundPlayed;

    public WeightliftingWinState(PlayerControllerWeightlifting playerController)
    {
        this.playerController = playerController;
    }

    public void OnEnter()
    {
        playerController.playerAnimator.Play("Drop");
        AudioController.Instance.PlayHitOnFloor();
        AudioController.Instance.PlayApplause();
    }

    public void OnExit()
    {
    }

    public void OnUpdate()
    {
        if (!soundPlayed)
        {
            // Frame deltas accumulate until 0.3 s, after which soundPlayed stops further checks.
            timerDelay += Time.deltaTime;
            if (timerDelay >= 0.3f)
            {
                AudioController.Instance.PlayAddWeight();
                soundPlayed = true;
            }
        }
    }

    public void OnButtonClick(bool isLeftButton)
    {
    }
}
