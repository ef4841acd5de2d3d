/*
 * Pole-vault camera target that first pans toward the bar and then follows the vaulter. Until
 * startCompeition is set, each LateUpdate steps right toward a point 0.5 units left of
 * setHeightTransform. After that it uses the same lead logic as the long-jump target and leaves
 * the camera size unchanged.
 */
using UnityEngine;

public class PoleVaultCameraTargetBehaviour : CameraTargetBehaviour
{
    public Transform setHeightTransform;

    public bool startCompeition = false;

    private float leadAfterJump = .5f;
    private float panStopX;

    public override void Awake()
    {
        base.Awake();

        // The pan stop is taken from the bar position once, at Awake, so later moves of
        // setHeightTransform are not followed.
        panStopX = setHeightTransform.position.x - 0.5f;
    }

    public override void LateUpdate()
    {
        if (!startCompeition)
        {
            if(transform.position.x < panStopX)
            {
                // A fixed 0.1 units per frame, so the last step can pass panStopX by up to 0.1.
                transform.position += new Vector3(0.1f, 0, 0);
            }
        }
        else
        {
            var p1x = target1.position.x;
            var p2x = target2.position.x;

            if (!((PlayerControllerPoleVault)player1).HasJumped && !CompetitionControllerTrack.Instance.HasFailed)
            {
                p1x = p1x + 0.5f;
                p2x = p2x + 0.5f;
            }
            else if (!CompetitionControllerTrack.Instance.HasFailed)
            {
                if (leadAfterJump > 0)
                {
                    p1x = p1x + leadAfterJump;
                    p2x = p2x + leadAfterJump;
                }

                // After about 0.5 s of scaled time, the lead is no longer added.
                leadAfterJump -= Time.deltaTime;
            }


            var distBetweenRunners = Mathf.Abs(Mathf.Abs(p1x - p2x) + 2);//2 is distance between play and end of the universe

            transform.position = new Vector3((p1x + p2x) / 2 + 0.8333f * HWFactor / 4, 0, 0);
        }
    }
}
