/*
 * Animation-event handlers for the hurdler: starting or stopping the run sets both speed fields to
 * 1 or 0. The hurdling flag marks airborne frames for the run state.
 */
using UnityEngine;

public class Hurdles110Animator : MonoBehaviour
{
    [SerializeField] private PlayerController110Hurdles playerController;
    public void startRun()
    {
        playerController.baseSpeed = 1;
        playerController.currentSpeedFactor = 1;
    }

    public void stopRun()
    {
        playerController.baseSpeed = 0;
        playerController.currentSpeedFactor = 0;
    }

    public void startHurdling()
    {
        playerController.hurdling = true;
    }

    public void stopHurdling()
    {
        playerController.hurdling = false;
    }
}
