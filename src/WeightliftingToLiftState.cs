/*
 * Countdown before a lift: entering plays GetReady and applause. OnUpdate then sounds one signal
 * per second for three seconds, and leaving plays applause again.
 */
using UnityEngine;

public class WeightliftingToLiftState : IState
{
    public PlayerControllerWeightlifting playerController;
    private int playSoundCount;
    private float playSoundTimer;


    public WeightliftingToLiftState(PlayerControllerWeightlifting playerController)
    {
        this.playerController = playerController;
    }

    public void OnEnter()
    {
        playerController.playerAnimator.Play("GetReady");
        playSoundCount = 0;
        playSoundTimer = 1f;
        AudioController.Instance.PlayApplause();
    }

    public void OnExit()
    {
        AudioController.Instance.PlayApplause();
    }

    public void OnUpdate()
    {
        if (playSoundCount < 3)
        {
            playSoundTimer -= Time.deltaTime;
            if (playSoundTimer <= 0)
            {
                // The first two signals use PlayTimeSignalTwo and the third uses
                // PlayTimeSignalOne, at about 1, 2 and 3 s after entry. OnEnter resets the
                // counter, so re-entry repeats them.
                if (playSoundCount == 2)
                    AudioController.Instance.PlayTimeSignalOne();
                else
                    AudioController.Instance.PlayTimeSignalTwo();

                playSoundCount++;
                playSoundTimer = 1f;
            }
        }
    }

    public void OnButtonClick(bool isLeftButton)
    {
    }
}
