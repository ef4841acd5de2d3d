using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Status in which ghost runs. Exists when exit from start and transitions to finish.
/// </summary>
public class GhostHurdles110RunState : BaseGhostRunState
{
    #region Service Variables
    private Hurdles110mBehaviourPattern behaviourPattern;
    private Hurdles110mBehaviourStage currentBehaviourStage;
    private int currentStageIndex;
    private float baseSpeed = 0.5f;
    private float ghostSpeed;
    private float speedChangeStartTime;
    private float timeSinceChangeStarted;
    private float percentageProgress;
    private GhostControllerHurdles110 ghostController; //local scope of ghostController of inherited class
    private float xStartPosition;
    private Transform hurdlesLine;
    private float firstHurdlePositon = 1.8222f;
    private float hurdleSpacing = 1.3333f;
    private int hurdleIndex = 0;
    private float distancePerFrame;
    #endregion
    #region Distance-Time Variables
    private List<float> distances;
    private List<float> desiredTimes;
    private float currentSpeed;
    private float desiredTime;
    private int index = 0;
    #endregion

    //ghostController here receive GhostControllerHurdles110 instance
    public GhostHurdles110RunState(GhostControllerHurdles110 ghostController) : base(ghostController)
    {
        this.ghostController = ghostController;
    }

    public override void EnterState()
    {
        // Only stage 0 is used; its distancesToCover and desiredTimes are parallel lists, and
        // desiredTimes must not be empty since entry 0 is read here.
        behaviourPattern = ghostController.behaviourPattern; //receive run behaviour pattern from set variable inherited from concreted ghostController

        ghost.animator.SetFloat(AnimHash.ParamSpeed, 1f);
        currentSpeed = 0f;
        index = 0;
        xStartPosition = ghostController.startXPosition; //global start position of each competition

        hurdlesLine = ghostController.HurdlesLine;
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

            // Equals distance * deltaTime / time, this frame's share of the segment: 0.4 units
            // over 2 s at deltaTime 0.02 gives 0.004 per frame.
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
            index++;
            if (desiredTimes.Count > index)
            {
                desiredTime = desiredTimes[index];
            }
        }


        //jumps over "hurdles"
        if (hurdleIndex < hurdlesLine.childCount)
        {
            // Hurdle n is jumped past x = 1.6222 + n * 1.3333, e.g. 2.9555 for n = 1; this is
            // absolute x, not offset by xStartPosition. hurdleIndex is not reset on entry.
            if (ghost.transform.position.x > firstHurdlePositon - 0.2f + hurdleIndex * hurdleSpacing)
            {
                ghost.animator.SetTrigger("Jump");
                // Holds for this frame only, since the next frame overwrites the animator speed
                // while segments remain.
                ghost.animator.speed -= 1;
                hurdleIndex++;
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
