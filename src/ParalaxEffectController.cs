/*
 * Scrolls background layers at different rates to fake depth as the camera moves. Start stores
 * each layer's offset from the camera. Each frame, Update subtracts a speed-scaled amount from
 * each offset and places layers one and two at the camera's x plus their offset, so a larger
 * factor makes a layer slide back faster. Layer three, the clouds, also drifts with real time.
 * Once the run fails or someone finishes, the layers stop following and the clouds freeze, then
 * drift left on their own after 2.5 s. Subclasses override Update and reuse the protected state.
 */
using MovementEffects;
using UnityEngine;

public class ParalaxEffectController : MonoBehaviour
{
    [SerializeField]
    protected GameObject competitionCamera;
    [SerializeField]
    protected GameObject stage1st;
    [SerializeField]
    protected GameObject stage2nd;
    [SerializeField]
    protected GameObject stage3rd;
    [SerializeField]
    protected GameObject stage4th;
    [SerializeField]
    protected float stage1stFactor;
    [SerializeField]
    protected float stage2ndFactor;
    [SerializeField]
    protected float stage3rdFactor;
    /// <summary>
    /// When set, stage4th is pinned to the camera's x, with y and z at zero.
    /// </summary>
    [SerializeField]
    bool isSun;

    protected float paralax1stStage;
    protected float paralax2ndStage;
    protected float paralax3rdStage;

    protected Vector3 Stage1stCameraOffset;
    protected Vector3 Stage2ndCameraOffset;
    protected Vector3 Stage3rdCameraOffset;

    /// <summary>
    /// Set once the run ends and never cleared here, so layer three then stops tracking the camera.
    /// </summary>
    protected bool cloudsLocked;
    protected bool isCameraStable;

    protected CompetitionControllerTrack competitionController;
    protected float playerSpeed;

    public virtual void Start()
    {
        // The offsets include y and z, so later placement takes only the camera's x and keeps each
        // layer's starting height difference.
        Stage1stCameraOffset = stage1st.transform.position - competitionCamera.transform.position;
        Stage2ndCameraOffset = stage2nd.transform.position - competitionCamera.transform.position;
        Stage3rdCameraOffset = stage3rd.transform.position - competitionCamera.transform.position;
        competitionController = CompetitionControllerTrack.Instance;
    }

    public virtual void Update()
    {
        if (Time.timeScale == 0)
            return;
        playerSpeed = competitionController.PlayerSpeed;
        paralax1stStage = playerSpeed * stage1stFactor;
        paralax2ndStage = playerSpeed * stage2ndFactor;
        // Player speed over 2000 plus a real-time term, so the clouds keep moving while the player
        // stands still, independent of time scale.
        paralax3rdStage = (playerSpeed / 2000f) + Time.unscaledDeltaTime * stage3rdFactor;

        // Offsets change per frame: speed 2 with factor 0.01 moves layer one 0.02 left each frame.
        if (Time.deltaTime != 0)
        {
            Stage1stCameraOffset -= new Vector3(paralax1stStage, 0, 0);
            Stage2ndCameraOffset -= new Vector3(paralax2ndStage, 0, 0);
            Stage3rdCameraOffset -= new Vector3(paralax3rdStage, 0, 0);
        }
        if (!competitionController.HasFailed && !competitionController.hasAnyoneFinished)
        {
            // A NaN offset skips placement for this frame, leaving the layers where they were.
            if (float.IsNaN(Stage1stCameraOffset.x))
            {
                Debug.Log("IS nan");
                return;
            }
            stage1st.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage1stCameraOffset;
            stage2nd.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage2ndCameraOffset;
            if (isSun)
            {
                stage4th.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0);
            }
        }
        else if (!isCameraStable)
        {
            cloudsLocked = true;
            Timing.CallDelayed(2.5f, () => isCameraStable = true);
        }
        else
        {
            // Drifts left at 0.01 units per real second.
            stage3rd.transform.position += Vector3.left / 100f * Time.unscaledDeltaTime;
        }
        if (!cloudsLocked)
        {
            stage3rd.transform.position = new Vector3(competitionCamera.transform.position.x, 0, 0) + Stage3rdCameraOffset;
        }
    }
}
