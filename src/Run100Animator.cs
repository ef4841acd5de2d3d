/*
 * Callbacks that start the runner by setting base speed and speed factor to 1, and stop it by
 * setting both to 0.
 */
using UnityEngine;

public class Run100Animator : MonoBehaviour
{
    [SerializeField] private BasePlayerController playerController;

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
