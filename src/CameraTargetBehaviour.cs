/*
 * Places a camera target between two runners and zooms the orthographic camera so both fit. Awake
 * caches the players, the height/width factor and the default size, and points both targets at one
 * runner in single-player or technical turn-based games. Each LateUpdate computes the size needed.
 * When that size exceeds camSizeMax, it raises the trailing runner's minSpeed, first starting that
 * runner if it is still in its start state, so the gap closes. It then clamps the size and moves
 * the target.
 */
using UnityEngine;

public class CameraTargetBehaviour : MonoBehaviour {
    [SerializeField] protected Transform target1;
    [SerializeField] protected Transform target2;
    [SerializeField] protected CameraController cameraControler;

    [SerializeField] protected bool isTechnical;
    [SerializeField] protected float distanceFraction = 0.5f;
    [SerializeField] protected float camSizeMax = 2f;

    protected int screenHeight;
    protected int screenWidth;
    protected float defaultCameraSize;
    protected float HWFactor; // inverted AspectRatio

    protected BasePlayerController player1;
    protected BasePlayerController player2;

    private float minSpeed;

    public virtual void Awake() {
        player1 = target1.GetComponent<BasePlayerController>();
        player2 = target2 != null ? target2.GetComponent<BasePlayerController>() : null;

        // Only player1's base minSpeed is cached; the boost for either player is computed from it.
        minSpeed = player1.minSpeed;

        HWFactor = (float)Screen.height / (float)Screen.width;

        defaultCameraSize = cameraControler.myCamera.orthographicSize;

        if (!GameState.Is2PlayerGame || target2 == null) {
            target2 = target1;
        }

        // In technical two-player games, both targets follow whichever player's turn it is.
        if(GameState.Is2PlayerGame && isTechnical) {
            if (ResultHolder.Instance.P1Turn) {
                target2 = target1;
            }
            else {
                target1 = target2;
            }
        }
    }
    public virtual void LateUpdate() {
        var p1x = target1.position.x;
        var p2x = target2.position.x;

        var distBetweenRunners = Mathf.Abs(Mathf.Abs(p1x - p2x) + 2);//2 is distance between play and end of the universe

        // Example: runners 4 apart, fraction 0.5, HWFactor 0.5625 give distance 6, and 6 / 2 / 0.5
        // × 0.5625 = 3.375.
        var neededCamSize = distBetweenRunners / 2 / distanceFraction * HWFactor;

        //Determine if camera is at max and then increase minSpeed of player1
        if (neededCamSize > camSizeMax) {
            // The boost grows by 7 for each unit over the max: with max 2 and need 3.375, minSpeed
            // rises by 9.625.
            var newMinSpeed = minSpeed + (neededCamSize - camSizeMax) * 7;

            // The runner with the smaller x is behind; when the positions are equal, player1 gets
            // the boost.
            if (target1.position.x > target2.position.x) {
                if(player2.CurrentState == player2.startState) {
                    player2.CurrentState = player2.runState;
                }

                player2.minSpeed = newMinSpeed;
            }
            else {
                if(player1.CurrentState == player1.startState) {
                    player1.CurrentState = player1.runState;
                }

                player1.minSpeed = newMinSpeed;
            }
        }

        neededCamSize = Mathf.Clamp(neededCamSize, defaultCameraSize, camSizeMax);

        // The target sits ahead of the midpoint by a quarter of size × HWFactor, at y 0.
        transform.position = new Vector3((p1x + p2x) / 2 + neededCamSize * HWFactor / 4, 0, 0);
        
        cameraControler.myCamera.orthographicSize = neededCamSize;
    }
}
