using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Status in which ghost runs. Exists when exit from start and transitions to finish.
/// </summary>
public class GhostRun100RunState : BaseGhostRunState
{
    #region Service Variables
    private Run100mBehaviourPattern behaviourPattern;
    private Run100mBehaviourStage currentBehaviourStage;
    private int currentStageIndex;
    private float baseSpeed = 0.5f;
    private float ghostSpeed;
    private float speedChangeStartTime;
    private float timeSinceChangeStarted;
    private float percentageProgress;
    private GhostController100Run ghostController; //local scope of ghostController of inherited class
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

    //ghostController here receive GhostController100Run instance
    public GhostRun100RunState(GhostController100Run ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }

    public override void SetDesiredTimes(List<float> times) { }

    public override void EnterState()
    {
        behaviourPattern = ghostController.behaviourPattern; //receive run behaviour pattern from set variable inherited from concreted ghostController
        xStartPosition = ghostController.startXPosition; //global start position of each competition

        ghost.animator.SetFloat(AnimHash.ParamSpeed, 1f);
        currentSpeed = 0f;
        index = 0;

        // Only stage 0 is used; desiredTimes must not be empty since entry 0 is read here, and
        // distances needs as many entries.
        distances = behaviourPattern.BehaviourStages[0].distancesToCover;
        desiredTimes = behaviourPattern.BehaviourStages[0].desiredTimes;
        desiredTime = desiredTimes[0];
    }

    public override void UpdateState()
    {
        //calculation constant distance with change speed flow depending on record
        if (desiredTimes.Count > index)
        {
            timeSinceChangeStarted = Time.time - speedChangeStartTime;
            percentageProgress = timeSinceChangeStarted / desiredTimes[index];
            
            // distance * deltaTime / time: 0.4 units over 2 s at deltaTime 0.02 gives 0.004 per
            // frame and animator speed 0.2.
            currentSpeed = distances[index] / (desiredTimes[index] / Time.deltaTime); //calculation of speed in the current frame taking into account the distance to be passed for the available time

            ghost.animator.speed = currentSpeed * 50;

            distancePerFrame = currentSpeed;
            ghost.transform.position += Vector3.right * currentSpeed;
        }
        else
        {
            // Past the last segment, the last frame's step repeats every frame.
            ghost.transform.position += Vector3.right * currentSpeed; //applying the last iteration speed after the end of the run according to time records from the last run record
        }

        // Negative leftover time is dropped when the next segment's time is loaded.
        desiredTime -= Time.deltaTime;

        //start start animator transition process
        if (desiredTime <= 0)
        {
            // "Go" fires only when the first segment ends, not on entry.
            if (index == 0)
            {
                //starting animation
                ghost.animator.SetTrigger("Go");
            }
            // Once the list is used up, index grows every frame; the Count checks keep it from
            // being read.
            index++;
            if (desiredTimes.Count > index)
            {
                desiredTime = desiredTimes[index];
            }
        }

        //transition to finish state, when reach x position of meta
        if (ghost.transform.position.x > CompetitionControllerTrack.Instance.meta.transform.position.x + xStartPosition)
        {
            ToFinishState();
        }

        ghostController.currentSpeed = currentSpeed; //sharing the value of running speed with the script of ghostController
    }
}
