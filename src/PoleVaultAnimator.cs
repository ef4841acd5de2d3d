/*
 * Starts or halts the pole-vault player's run the same way as the long-jump animator. poleFail
 * plays the pole-fall animation on the competition UI only when this object's animator has
 * JumpPassed false.
 */
using UnityEngine;

public class PoleVaultAnimator : MonoBehaviour
{
    [SerializeField]
    private BasePlayerController playerController;
    private UIPoleVault uiController;

    public void startRun()
    {
        playerController.baseSpeed = 1f;
        playerController.currentSpeedFactor = 1f;
    }

    public void stopRun()
    {
        playerController.baseSpeed = 0f;
        playerController.currentSpeedFactor = 0f;
    }

    public void poleFail() {
        
        if (!GetComponent<Animator>().GetBool("JumpPassed"))
        {
            // The UI controller is fetched from the shared competition instance and cast on each
            // call.
            uiController = (UIPoleVault)CompetitionControllerTrack.Instance.ui;
            uiController.poleAnimator.Play("PoleFall");
        }

    }

}
