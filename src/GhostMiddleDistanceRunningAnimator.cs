/*
 * Lets callers start or stop the ghost by setting the shared controller's baseSpeed to 1 or 0.
 */
using UnityEngine;

public class GhostMiddleDistanceRunningAnimator : MonoBehaviour
{
    [SerializeField] private BaseGhostController ghostController;

    public void startRun()
    {
        ghostController.baseSpeed = 1;
    }

    public void stopRun()
    {
        ghostController.baseSpeed = 0;
    }
}
