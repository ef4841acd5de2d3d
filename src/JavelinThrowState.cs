/*
 * Flies the thrown javelin as a projectile. EnterState sets the launch velocity from the player's
 * throw strength and the javelin angle, points the camera at the javelin and works out the flight
 * time. UpdateState moves the javelin each frame under gravity, tilts it and updates the flight
 * sound and the distance readout. Once the javelin drops below ground level, it switches to the
 * pierce state.
 */
using UnityEngine;
public class JavelinThrowState : IJavelinState
{
    protected JavelinController javelin;
    private float xSpeed;
    private float ySpeed;
    private float startAngle;
    private float totalFlyTime;
    private float currentFlytime;
    private UIJavelinThrow uiController;
    private Transform takeoff;
    private CompetitionControllerJavelinThrow javelinThrowCompetitionController;
    public JavelinThrowState(JavelinController javelinController)
    {
        javelin = javelinController;
    }
    public void EnterState()
    {
        AudioController.Instance.PlayJavelinFlyLoop();
        javelinThrowCompetitionController = (CompetitionControllerJavelinThrow)CompetitionControllerTrack.Instance;
        uiController = (UIJavelinThrow)javelinThrowCompetitionController.ui;
        uiController.SlideOut();
        takeoff = javelin.player.meta.transform;
        javelin.HasJavelinBeenThrown = true;
        xSpeed = javelin.player.throwMultiplier * javelin.player.currentSpeedFactor * Mathf.Cos(javelin.angle * Mathf.Deg2Rad);
        ySpeed = javelin.player.throwMultiplier * javelin.player.currentSpeedFactor * Mathf.Sin(javelin.angle * Mathf.Deg2Rad);
        javelin.JavelinSpeedX = xSpeed;
        if (!javelinThrowCompetitionController.HasFailed)
        {
            javelin.cameraMan.cameraTarget = javelin.transform;
        }
        startAngle = javelin.angle;
        // The time to come back to launch height is 2·vy/g; for example vy 10 and gravity 20 give
        // 1 second.
        totalFlyTime = 2 * ySpeed / javelinThrowCompetitionController.gravity;
        currentFlytime = 0;
    }
    public void UpdateState()
    {
        float deltaTime = Time.deltaTime;
        // Position moves with the current speeds before gravity is applied to ySpeed, a simple
        // per-frame step.
        javelin.transform.position += Vector3.right * xSpeed * deltaTime;
        javelin.transform.position += Vector3.up * ySpeed * deltaTime;
        if (Time.timeScale != 0)
        {
            AudioController.Instance.javelinFlyLoop.volume = 0.8f;
            // Pitch rises with height: at y 0.78 it is (0.78 + 0.22) × 0.25 + 1 = 1.25.
            AudioController.Instance.javelinFlyLoop.pitch = (javelin.transform.position.y + 0.22f) * 0.25f + 1f;
        }
        else
        {
            AudioController.Instance.javelinFlyLoop.volume = 0;
        }
        currentFlytime += deltaTime;
        // The angle falls linearly from the start angle to its negative at totalFlyTime; from 40
        // degrees it is 0 halfway and −40 at the end.
        javelin.angle = startAngle * (1 - 2 * currentFlytime / totalFlyTime);
        javelin.transform.rotation = Quaternion.Euler(0, 0, javelin.angle);
        ySpeed -= javelinThrowCompetitionController.gravity * deltaTime;
        if (!javelinThrowCompetitionController.HasFailed)
        {
            // Distance is only shown once the javelin is past the takeoff mark and the throw has
            // not failed.
            if (javelin.transform.position.x >= takeoff.transform.position.x)
            {
                uiController.SetDistance(javelin.transform.position.x - takeoff.transform.position.x);
            }
        }
        if (javelin.transform.position.y < javelinThrowCompetitionController.groundLevel.position.y)
        {
            AudioController.Instance.PlayJavelinHit();
            MovementEffects.Timing.CallDelayed(0.25F, () => 
            {
                AudioController.Instance.PlayApplauseStart();
            });
            ToPierceState();
        }
    }
    public void ExitState()
    {
    }
    public void ToIdleRunState()
    {
        javelin.CurrentState = javelin.idleRunState;
    }
    public void ToPrepareState()
    {
        javelin.CurrentState = javelin.prepareState;
    }
    /// <summary>
    /// Already in the throw state, so this only logs.
    /// </summary>
    public void ToThrowState()
    {
        Debug.Log("Can't transition to same state");
    }
    public void ToPierceState()
    {
        javelin.CurrentState = javelin.pierceState;
    }
}
