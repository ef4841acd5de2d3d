/*
 * Starts or stops the ghost by setting the controller's baseSpeed to 1 or 0; the two hurdling
 * handlers leave all state unchanged.
 */
using UnityEngine;

public class GhostHurdles110Animator : MonoBehaviour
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

    public void startHurdling()
    {

    }
    public void stopHurdling()
    {

    }
}
