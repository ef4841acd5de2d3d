/*
 * Starts or halts the linked player's run by setting both its base speed and its current speed
 * factor to one or to zero.
 */
using UnityEngine;

public class LongJumpAnimator : MonoBehaviour {

    [SerializeField]
    private BasePlayerController playerController;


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

}
