/*
 * Exposes callbacks that set the rower's base speed and speed factor to 1 on start, leave them
 * unchanged on stop, and play the water-hit sound.
 */
using UnityEngine;

public class RowingAnimator : MonoBehaviour
{
    [SerializeField] private PlayerControllerRowing playerController;

    public void startSwimming()
    {
        playerController.baseSpeed = 1f;
        playerController.currentSpeedFactor = 1f;
    }

    public void stopSwimming()
    {
    }

    public void playWaterHitSound()
    {
        AudioController.Instance.PlayHitWater();
    }
}
