/*
 * Swimmer callbacks: start sets base speed and speed factor to 1, stop zeroes both, and water-hit
 * plays a sound and lowers the parent 0.06 on y on each call.
 */
using UnityEngine;

public class SwimmingAnimator : MonoBehaviour
{
    [SerializeField] private PlayerControllerSwimming50 playerController;

    public void startSwimming()
    {
        playerController.baseSpeed = 1f;
        playerController.currentSpeedFactor = 1f;
    }

    public void stopSwimming()
    {
        playerController.baseSpeed = 0f;
        playerController.currentSpeedFactor = 0f;
    }

    public void playWaterHitSound()
    {
        AudioController.Instance.PlayHitWater();
        transform.parent.transform.position -= new Vector3(0, 0.06f, 0);
    }
}
