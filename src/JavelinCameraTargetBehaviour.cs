/*
 * Camera target variant that follows only the javelin, on both axes. After base setup, Awake
 * points both targets at the javelin, so the measured distance is always 2 and the size stays at
 * the clamped value. Before the throw the view leads 0.5 units ahead. This variant applies no
 * minSpeed boost.
 */
using UnityEngine;

public class JavelinCameraTargetBehaviour : CameraTargetBehaviour {
    [SerializeField] private Transform javelin;

    public Transform Javelin { get { return javelin; } }

    public override void Awake() {
        base.Awake();

        target1 = javelin;
        target2 = javelin;
    }
    public override void LateUpdate() {
        var p1x = target1.position.x;
        var p2x = target2.position.x;

        if (!javelin.GetComponent<JavelinController>().HasJavelinBeenThrown)
        {
            // Before the throw, the focus is moved 0.5 units ahead of the javelin.
            p1x = p1x + 0.5f;
            p2x = p2x + 0.5f;
        }
            

        var distBetweenRunners = Mathf.Abs(Mathf.Abs(p1x - p2x) + 2);//2 is distance between play and end of the universe

        var neededCamSize = distBetweenRunners / 2 / distanceFraction * HWFactor;


        neededCamSize = Mathf.Clamp(neededCamSize, defaultCameraSize, camSizeMax);

        // Unlike the base behaviour, y follows the javelin's height.
        transform.position = new Vector3((p1x + p2x) / 2 + neededCamSize * HWFactor / 4, javelin.transform.position.y, 0);

        cameraControler.myCamera.orthographicSize = neededCamSize;
    }
}
