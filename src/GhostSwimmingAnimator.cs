/*
 * Starts or stops the ghost through the controller's baseSpeed; a water hit plays its sound and
 * lowers the parent object 0.06 units in y.
 */
using UnityEngine;

public class GhostSwimmingAnimator : MonoBehaviour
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
        gameObject.transform.parent.transform.position -= new Vector3(0, 0.06f, 0);
    }
}
