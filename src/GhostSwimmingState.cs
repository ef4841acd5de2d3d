/*
 * Drives a computer-controlled swimmer using the first stage of its behaviour pattern. Each entry
 * in that stage's lists covers its distance over its desired time. Each frame the ghost moves by
 * the entry's per-frame share and the entry's time counts down before the next entry starts. After
 * the last entry it keeps the last per-frame step until it passes the finish and switches to the
 * finish state.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostSwimmingState : BaseGhostRunState
{
    private Swimming50mBehaviourPattern behaviourPattern;
    private Swimming50mBehaviourStage currentBehaviourStage;
    private float baseSpeed = 0.5f;
    private int currentStageIndex;
    private float ghostSpeed;
    private float speedChangeStartTime;

    private float timeSinceChangeStarted;
    private float percentageProgress;
    private GhostControllerSwimming50 ghostController;
    private float xStartPosition;
    private float distancePerFrame;

    public GhostSwimmingState(GhostControllerSwimming50 ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }

    private List<float> distances;
    private List<float> desiredTimes;
    private float currentSpeed;

    public override void EnterState()
    {
        behaviourPattern = ghostController.behaviourPattern;

        ghost.animator.SetFloat(AnimHash.ParamSpeed, 1f);

        currentSpeed = 0;
        index = 0;
        distances = behaviourPattern.BehaviourStages[0].distancesToCover;
        desiredTimes = behaviourPattern.BehaviourStages[0].desiredTimes;
        desiredTime = desiredTimes[0];
        xStartPosition = ghostController.startXPosition;
    }

    private float desiredTime;
    private int index = 0;

    public override void UpdateState()
    {
        if (desiredTimes.Count > index)
        {
            timeSinceChangeStarted = Time.time - speedChangeStartTime;
            percentageProgress = timeSinceChangeStarted / desiredTimes[index];

            // This is a step per frame, not a speed per second: a distance of 10 over 5 s at 0.02
            // s frames gives 10 / 250 = 0.04 per frame.
            currentSpeed = distances[index] / (desiredTimes[index] / Time.deltaTime);

            // The first two entries play the animation at normal speed; later entries scale it
            // with the step, so a step of 0.04 gives an animator speed of 2.
            if (index < 2)
            {
                ghost.animator.speed = 1f;
            }
            else
            {
                ghost.animator.speed = currentSpeed * 50f;
            }

            distancePerFrame = currentSpeed;
            ghost.transform.position += Vector3.right * currentSpeed;
        }
        else
        {
            ghost.transform.position += Vector3.right * currentSpeed;
        }

        desiredTime -= Time.deltaTime;

        if (desiredTime <= 0)
        {
            // The end of the first entry starts the swim animation.
            if (index == 0)
            {
                ghost.animator.SetTrigger("Go");
            }

            index++;
            if (desiredTimes.Count > index)
            { 
                desiredTime = desiredTimes[index];
            }
        }

        if (ghost.transform.position.x >
            CompetitionControllerTrack.Instance.meta.transform.position.x + xStartPosition + 0.02f)
        {
            ToFinishState();
        }

        ghostController.currentSpeed = currentSpeed;
    }
}
