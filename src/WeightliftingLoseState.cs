/*
 * Failed-lift state: entering it plays a floor-hit sound and one of three fail animations chosen
 * by loseType. After 0.3 s, the add-weight sound plays once.
 */
using UnityEngine;

public class WeightliftingLoseState : IState
{
    public PlayerControllerWeightlifting playerController;
    private int loseType;
    private float timerDelay;
    private bool soundPlayed;


    public WeightliftingLoseState(PlayerControllerWeightlifting playerController, int loseType)
    {
        this.playerController = playerController;
        this.loseType = loseType;
    }

    public void OnEnter()
    {
        AudioController.Instance.PlayHitOnFloor();

        if (loseType == 1)
        {
            playerController.playerAnimator.Play("Fail01");
        }
        else if (loseType == 2)
        {
            playerController.playerAnimator.Play("Fail02");
        }
        else
        {
            // Any loseType other than 1 or 2 lands here. The x scale of 4 or -4 mirrors the lifter
            // for Fail03, depending on the UI's chosen side.
            if (CompetitionControllerWeightlifting.Instance.uiController.GetLeftFailAnimation())
            {
                playerController.gameObject.transform.localScale = new Vector3(4f, 4f, 1);
            }
            else
            {
                playerController.gameObject.transform.localScale = new Vector3(-4f, 4f, 1);
            }
            playerController.playerAnimator.Play("Fail03");
        }
    }

    public void OnExit()
    {
    }

    public void OnUpdate()
    {
        // timerDelay and soundPlayed are only initialised by construction, so each instance plays
        // the sound once.
        if (!soundPlayed)
        {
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
