/*
 * Animation-event handlers for the javelin thrower: run start and stop set both speed fields to 1
 * or 0. Prepare and throw events go to the javelin controller, so the clips time the throw.
 */
using UnityEngine;

public class JavelinThrowAnimator : MonoBehaviour
{
    [SerializeField] private BasePlayerController playerController;
    [SerializeField] private JavelinController javelinController;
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

    public void PrepareJavelin()
    {        
        javelinController.PrepareJavelin();
    }
    
    public void ThrowJavelin()
    {
        javelinController.ThrowJavelin(); 
    }
}
