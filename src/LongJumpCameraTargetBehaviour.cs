/*
 * Long-jump camera target that only pans and leaves the orthographic size as it is. Before the
 * jump it leads 0.5 units ahead. After the jump the lead starts at 0.5 and shrinks by frame time,
 * and is added only while it is still positive. Once the attempt has failed, no lead is added. The
 * fixed 0.8333 takes the place of the camera size in the forward offset.
 */
using UnityEngine;

public class LongJumpCameraTargetBehaviour : CameraTargetBehaviour
{
    private float leadAfterJump = .5f;

    public override void LateUpdate()
    {
        var p1x = target1.position.x;
        var p2x = target2.position.x;

        if (!((PlayerControllerLongJump)player1).HasJumped && !CompetitionControllerTrack.Instance.HasFailed)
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

            // Scaled frame time is used here, so after about 0.5 s of game time no further lead is
            // added.
            leadAfterJump -= Time.deltaTime;
        }


        var distBetweenRunners = Mathf.Abs(Mathf.Abs(p1x - p2x) + 2);//2 is distance between play and end of the universe

        transform.position = new Vector3((p1x + p2x) / 2 + 0.8333f * HWFactor / 4, 0, 0);
    }
}
