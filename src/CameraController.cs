/*
 * Drives the camera through three states that all work on this controller's fields. Awake builds
 * one instance of each state and Start enters the start state. The start state waits until the
 * camera is horizontally within treshold of its target, then switches to run. In the run state a
 * PID moves x toward the target and y follows the target clamped to [0, ThresholdY]. The finish
 * state does nothing per frame. LateUpdate skips everything while timeScale is 0 and otherwise
 * records the direction of horizontal movement in cameraDirection.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    #region variables

    public Camera myCamera;
    public PID pid;
    public Animator animator;
    public Transform cameraTarget;
    public float ThresholdY;
    public Transform meta;
    public float treshold = 0.1f;
    public float inertia = 1;
    public bool runCamera = true;
    public int cameraDirection = 1;

    // Internal 
    private float pastPosition;
    private ICameraState currentState;

    [HideInInspector]
    public CameraStartState cameraStartState;
    [HideInInspector]
    public CameraRunState cameraRunState;
    [HideInInspector]
    public CameraFinishState cameraFinishState;
    #endregion

    #region state machine

    public ICameraState CurrentState
    {
        get
        {
            return currentState;
        }

        set
        {
            // Reassigning the current state is ignored; otherwise the old state exits before the
            // new one enters.
            if (currentState == value)
                return;

            if (currentState != null)
                currentState.ExitState();

            currentState = value;
            currentState.EnterState();
        }
    }
    #endregion

    #region Start, Update and FixedUpdate

    private void Awake()
    {
        // The run and start states copy treshold in their constructors, so later changes to it in
        // the inspector do not reach them.
        cameraStartState = new CameraStartState(this);
        cameraRunState = new CameraRunState(this);
        cameraFinishState = new CameraFinishState(this);
    }

    void Start()
    {
        CurrentState = cameraStartState;
    }

    void LateUpdate() 
    {
        // cameraDirection and pastPosition also stay unchanged while paused.
        if (Time.timeScale == 0) //countdown
        {
            return;
        }

		currentState.UpdateState();

        // Mathf.Sign returns 1 for zero, so a camera that did not move reports 1.
        cameraDirection = (int)Mathf.Sign(transform.position.x - pastPosition);
        pastPosition = transform.position.x;
    }
    #endregion
}

/// <summary>
/// Terminal state with no per-frame work; it can still switch back to the start or run state.
/// </summary>
public class CameraFinishState : ICameraState
{
    private readonly CameraController camera;

    public CameraFinishState(CameraController cameraController)
    {
        camera = cameraController;
    }

    public void EnterState() {}

    public void UpdateState() {}

    public void ExitState() {}


 
    public void ToCameraStartState()
    {
        camera.CurrentState = camera.cameraStartState;
    }

    public void ToCameraRunState()
    {
        camera.CurrentState = camera.cameraRunState;
    }

    public void ToCameraFinishState()
    {
        Debug.Log("Can't transition to same state");
    }
}

public class CameraRunState : ICameraState
{
    private readonly CameraController camera;
    private readonly float treshold;
    public CameraRunState(CameraController cameraController)
    {
        camera = cameraController;
        treshold = camera.treshold;
    }

    public void EnterState() {}

    public void UpdateState()
    {
        // The PID output is applied as a relative x translation. Unscaled delta keeps the tracking
        // running during slow motion.
        camera.transform.Translate(camera.pid.Update(camera.cameraTarget.position.x, camera.transform.position.x, Time.unscaledDeltaTime), 0, 0);
        // y is set directly, not smoothed: a target y of 3 with ThresholdY 2 gives 2, and a
        // negative y gives 0.
        camera.transform.position = new Vector3(camera.transform.position.x, Mathf.Clamp(camera.cameraTarget.position.y, 0, camera.ThresholdY), camera.transform.position.z);
    }

    public void ExitState() {}

 
    public void ToCameraStartState()
    {
        camera.CurrentState = camera.cameraStartState;
    }

    public void ToCameraRunState()
    {
        Debug.Log("Can't transition to same state");
    }

    public void ToCameraFinishState()
    {
        camera.CurrentState = camera.cameraFinishState;
    }
}

public class CameraStartState : ICameraState
{
    private readonly CameraController camera;
    private readonly float treshold;

    public CameraStartState(CameraController cameraController)
    {
        camera = cameraController;
        treshold = camera.treshold;
    }

    public void EnterState()
    {
        // The animator is disabled so it no longer writes to the camera's transform.
        camera.animator.enabled = false;
    }

    public void UpdateState()
    {
        // Example: treshold 0.1, target x 5.05, camera x 5 gives a gap of 0.05, so the camera
        // switches to run.
        if(Mathf.Abs(camera.cameraTarget.position.x - camera.transform.position.x) < treshold)
        {
            ToCameraRunState();
        }
    }

    public void ExitState() {}


    public void ToCameraStartState()
    {
        Debug.Log("Can't transition to same state");
    }

    public void ToCameraRunState()
    {
        camera.CurrentState = camera.cameraRunState;
    }

    public void ToCameraFinishState()
    {
        camera.CurrentState = camera.cameraFinishState;
    }
}
