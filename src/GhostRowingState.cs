using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Status in which ghost runs. Exists when exit from start and transitions to finish.
/// </summary>
public class GhostRowingState : BaseGhostRunState
{
    #region Service Variables
    private RowingBehaviourPattern behaviourPattern;
    private RowingBehaviourStage currentBehaviourStage;
    private int currentStageIndex;
    private float baseSpeed = 0.5f;
    private float ghostSpeed;
    private float speedChangeStartTime;
    private float timeSinceChangeStarted;
    private float percentageProgress;
    private GhostControllerRowing ghostController; //local scope of ghostController of inherited class
    private float xStartPosition;
    private float distancePerFrame;
    #endregion
    #region Distance-Time Variables
    private List<float> distances;
    private List<float> desiredTimes;
    private float currentSpeed;
    private float desiredTime;
    private int index = 0;
    #endregion

    //ghostController here receive GhostControllerRowing instance
    public GhostRowingState(GhostControllerRowing ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }

    public override void EnterState()
    {
        behaviourPattern = ghostController.behaviourPattern; //receive run behaviour pattern from set variable inherited from concreted ghostController

        ghost.animator.SetFloat(AnimHash.ParamSpeed, 1f);
        currentSpeed = 0f;
        index = 0;

        // Only stage 0 is used; desiredTimes must not be empty since entry 0 is read here, and
        // distances needs as many entries.
        distances = behaviourPattern.BehaviourStages[0].distancesToCover;
        desiredTimes = behaviourPattern.BehaviourStages[0].desiredTimes;
        desiredTime = desiredTimes[0];
        xStartPosition = ghostController.startXPosition; //global start position of each competition
    }

    public override void UpdateState()
    {
        //calculation constant distance with change speed flow depending on record
        if (desiredTimes.Count > index)
        {
            timeSinceChangeStarted = Time.time - speedChangeStartTime;
            percentageProgress = timeSinceChangeStarted / desiredTimes[index];

            // distance * deltaTime / time: 0.4 units over 2 s at deltaTime 0.02 gives 0.004 per
            // frame.
            currentSpeed = distances[index] / (desiredTimes[index] / Time.deltaTime); //calculation of speed in the current frame taking into account the distance to be passed for the available time

            // For the first two segments the animation plays at normal speed whatever the pace;
            // from the third on it is 50 times the per-frame step, 0.2 for 0.004.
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
            // Past the last segment, the last frame's step repeats every frame.
            ghost.transform.position += Vector3.right * currentSpeed; //applying the last iteration speed after the end of the run according to time records from the last run record
        }
        desiredTime -= Time.deltaTime;

        //start start animator transition process
        if (desiredTime <= 0)
        {
            // "Go" fires only when the first segment ends.
            if (index == 0)
            {
                //starting animation
                ghost.animator.SetTrigger("Go");
            }
            index++;
            if (desiredTimes.Count > index)
            {
                desiredTime = desiredTimes[index];
            }
        }

        //transition to finish state, when reach x position of meta
        if (ghost.transform.position.x > CompetitionControllerTrack.Instance.meta.transform.position.x + xStartPosition + 0.02f)
        {
            // Rowing ghosts must pass 0.02 units beyond the meta plus start offset to finish.
            ToFinishState();
        }

        ghostController.currentSpeed = currentSpeed; //sharing the value of running speed with the script of ghostController
    }
}
