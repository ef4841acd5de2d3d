/*
 * Javelin variant of the parallax controller. Before the throw, the layers scroll with the
 * player's run speed; after it, they scroll with three times the javelin's horizontal speed.
 * Layers one and two follow the camera until the run fails or the javelin lands. After that the
 * clouds freeze and, once 2.5 s have passed, drift slowly left. While the layers follow, the
 * stadium layer's children are recycled ahead of the javelin.
 */
using MovementEffects;
using UnityEngine;

public class JavelinParalaxEffectController : ParalaxEffectController
{
    [SerializeField]
    private JavelinController javelinController;

    private float javelinSpeed;
    public override void Update()
    {
        if (Time.timeScale == 0)
            return;
        if (!javelinController.HasJavelinBeenThrown)
        {
            javelinSpeed = competitionController.PlayerSpeed;
        }
        else
        {
            // JavelinSpeedX 0.1 gives a scroll speed of 0.3.
            javelinSpeed = javelinController.JavelinSpeedX * 3f;
        }
        // Offsets shrink by these amounts each frame, not per second; speed 0.3 with factor 0.1
        // moves layer one 0.03 left per frame.
        paralax1stStage = javelinSpeed * stage1stFactor;
        paralax2ndStage = javelinSpeed * stage2ndFactor;
        paralax3rdStage = (javelinSpeed / 2000f) + Time.unscaledDeltaTime * stage3rdFactor;

        if (Time.deltaTime != 0)
        {
            Stage1stCameraOffset -= new Vector3(paralax1stStage, 0, 0);
            Stage2ndCameraOffset -= new Vector3(paralax2ndStage, 0, 0);
            Stage3rdCameraOffset -= new Vector3(paralax3rdStage, 0, 0);
        }

        // ReachedTarget takes the place of the base class's finish check as the stop condition.
        if (!competitionController.HasFailed && !javelinController.ReachedTarget)
        {
            stage1st.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage1stCameraOffset;
            stage2nd.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage2ndCameraOffset;
            ControlStadiumPosition();
        }
        else if (!isCameraStable)
        {
            cloudsLocked = true;
            Timing.CallDelayed(2.5f, () => isCameraStable = true);
        }
        else
        {
            stage3rd.transform.position += Vector3.left / 100f *  Time.unscaledDeltaTime;
        }
        if (!cloudsLocked)
        {
            stage3rd.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage3rdCameraOffset;
        }
    }
    private void ControlStadiumPosition()
    {
        // Once the javelin passes the third-to-last child, the first child is placed 1.846 units
        // right of the last one and becomes last, at most once per frame.
        if (javelinController.transform.position.x > stage1st.transform.GetChild(stage1st.transform.childCount - 3).position.x)
        {
            stage1st.transform.GetChild(0).transform.position = stage1st.transform.GetChild(stage1st.transform.childCount - 1).position + new Vector3(1.846f, 0, 0);
            stage1st.transform.GetChild(0).SetAsLastSibling();
        }
    }
}
