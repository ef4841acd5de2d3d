/*
 * Sets the controller's baseSpeed to 1 or 0 to start or stop the ghost, and plays the water hit
 * sound through AudioController.
 */
using UnityEngine;

public class GhostRowingAnimator : MonoBehaviour
{
    [SerializeField] private BaseGhostController ghostController;

    public void startSwimming()
    {
        ghostController.baseSpeed = 1;
    }

    public void stopSwimming()
    {
        ghostController.baseSpeed = 0;
    }

    public void playWaterHitSound()
    {
        AudioController.Instance.PlayHitWater();
    }
}
