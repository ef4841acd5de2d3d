/*
 * Same two-runner target, zoom and catch-up boost as CameraTargetBehaviour, written as a
 * standalone MonoBehaviour that also scales the player markers with the zoom. Awake records each
 * marker's base local height. After sizing, LateUpdate sets each marker's uniform scale to the
 * camera size and raises it by a correction derived from that size. markerP2 is only touched in
 * two-player games.
 */
using UnityEngine;

public class MiddleDistanceRunningCameraTargetBehaviour : MonoBehaviour
{
    [SerializeField] protected Transform target1;
    [SerializeField] protected Transform target2;
    [SerializeField] protected CameraController cameraControler;

    [SerializeField] protected bool isTechnical;
    [SerializeField] protected float distanceFraction = 0.5f;
    [SerializeField] protected float camSizeMax = 2f;

    /// <summary>
    /// markerP1's local height is read in Awake in every mode, so it must be assigned.
    /// </summary>
    public GameObject markerP1;
    public GameObject markerP2;

    protected int screenHeight;
    protected int screenWidth;
    protected float defaultCameraSize;
    protected float HWFactor; // inverted AspectRatio

    protected BasePlayerController player1;
    protected BasePlayerController player2;

    private float minSpeed;

    private float markerP1PositionY;
    private float markerP2PositionY;
    private float markerPositionYCorrection;

    /// <summary>
    /// Copied from GameState.Is2PlayerGame once in Awake; later changes to that flag are not seen.
    /// </summary>
    private bool is2PlayerGame;

    public virtual void Awake()
    {
        player1 = target1.GetComponent<BasePlayerController>();
        player2 = target2 != null ? target2.GetComponent<BasePlayerController>() : null;

        minSpeed = player1.minSpeed;

        HWFactor = (float)Screen.height / (float)Screen.width;

        defaultCameraSize = cameraControler.myCamera.orthographicSize;

        if (!GameState.Is2PlayerGame || target2 == null)
        {
            target2 = target1;
        }

        // In technical two-player games, both targets follow the player whose turn it is.
        if (GameState.Is2PlayerGame && isTechnical)
        {
            if (ResultHolder.Instance.P1Turn)
            {
                target2 = target1;
            }
            else
            {
                target1 = target2;
            }
        }

        // The base heights are stored once, so each frame's correction is applied to the original
        // height instead of adding up.
        markerP1PositionY = markerP1.transform.localPosition.y;

        if (GameState.Is2PlayerGame)
        {
            is2PlayerGame = true;

            markerP2PositionY = markerP2.transform.localPosition.y;
        }
    }
    public virtual void LateUpdate()
    {
        var p1x = target1.position.x;
        var p2x = target2.position.x;


        var distBetweenRunners = Mathf.Abs(Mathf.Abs(p1x - p2x) + 2);//2 is distance between play and end of the universe

        var neededCamSize = distBetweenRunners / 2 / distanceFraction * HWFactor;

        //Determine if camera is at max and then increase minSpeed of player1
        if (neededCamSize > camSizeMax)
        {
            // Example: max 2 and need 3 raise the trailing runner's minSpeed by 7 above player1's
            // cached base.
            var newMinSpeed = minSpeed + (neededCamSize - camSizeMax) * 7;

            if (target1.position.x > target2.position.x)
            {
                if (player2.CurrentState == player2.startState)
                {
                    player2.CurrentState = player2.runState;
                }

                player2.minSpeed = newMinSpeed;
            }
            else
            {
                if (player1.CurrentState == player1.startState)
                {
                    player1.CurrentState = player1.runState;
                }

                player1.minSpeed = newMinSpeed;
            }
        }

        neededCamSize = Mathf.Clamp(neededCamSize, defaultCameraSize, camSizeMax);

        transform.position = new Vector3((p1x + p2x) / 2 + neededCamSize * HWFactor / 4, 0, 0);
        cameraControler.myCamera.orthographicSize = neededCamSize;

        // Marker scale equals the camera size, for example 1.5 at size 1.5.
        markerP1.transform.localScale = new Vector3(neededCamSize, neededCamSize, neededCamSize);
        // Example: size 0.7 gives no correction, size 2 raises the markers by 0.13, and sizes
        // below 0.7 lower them.
        markerPositionYCorrection = (neededCamSize - 0.7f) * 0.1f;
        markerP1.transform.localPosition = new Vector3(markerP1.transform.localPosition.x, markerP1PositionY + markerPositionYCorrection, markerP1.transform.localPosition.z);


        if (is2PlayerGame)
        {
            markerP2.transform.localScale = new Vector3(neededCamSize, neededCamSize, neededCamSize);
            markerP2.transform.localPosition = new Vector3(markerP2.transform.localPosition.x, markerP2PositionY + markerPositionYCorrection, markerP2.transform.localPosition.z);
        }
    }
}
