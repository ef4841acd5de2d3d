using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Status in which ghost runs. Exists when exit from start and transitions to finish.
/// </summary>
public class GhostMiddleDistanceRunningRunState : BaseGhostRunState
{
    #region Service Variables
    private MiddleDistanceRunningBehaviourPattern behaviourPattern;
    private MiddleDistanceRunningBehaviourStage currentBehaviourStage;
    private int currentStageIndex;
    private float baseSpeed = 0.5f;
    private float ghostSpeed;
    private float speedChangeStartTime;
    private float timeSinceChangeStarted;
    private float percentageProgress;
    private GhostControllerMiddleDistanceRunning ghostController; //local scope of ghostController of inherited class
    private float xStartPosition;
    private float distancePerFrame;
    #endregion
    #region Variables for Variance in Speed Determination
    private int sinRandom;
    private float runGhostTime;
    private float sinSpeed;
    #endregion
    #region Distance-Time Variables
    private List<float> distances;
    private List<float> desiredTimes;
    private float currentSpeed;
    private float desiredTime;
    private int index = 0;
    #endregion

    //ghostController here receive GhostControllerMiddleDistanceRunning instance
    public GhostMiddleDistanceRunningRunState(GhostControllerMiddleDistanceRunning ghostController) : base(ghostController)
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

        distances = behaviourPattern.BehaviourStages[0].distancesToCover;
        desiredTimes = behaviourPattern.BehaviourStages[0].desiredTimes;
        desiredTime = desiredTimes[0];
        // Integer 1 to 9 (upper bound excluded), fixing this ghost's sway frequency: the period is
        // 2π / (0.1 * sinRandom) s, about 63 s for 1 and 7 s for 9.
        sinRandom = Random.Range(1, 10);
    }

    public override void UpdateState()
    {
        //calculation constant distance with change speed flow depending on record
        if (desiredTimes.Count > index)
        {
            timeSinceChangeStarted = Time.time - speedChangeStartTime;
            percentageProgress = timeSinceChangeStarted / desiredTimes[index];

            runGhostTime += Time.deltaTime;
            sinSpeed = Mathf.Sin(runGhostTime * sinRandom * 0.1f);

            // distance * deltaTime / time: 0.4 units over 2 s at deltaTime 0.02 gives 0.004 per
            // frame.
            currentSpeed = distances[index] / (desiredTimes[index] / Time.deltaTime); //calculation of speed in the current frame taking into account the distance to be passed for the available time

            ghost.animator.speed = currentSpeed * 50;

            distancePerFrame = currentSpeed;
            // The step is currentSpeed * (1 + 0.02 * sin), so the pace sways by at most 2 percent
            // either way.
            ghost.transform.position += Vector3.right * currentSpeed + Vector3.right * sinSpeed * 0.02f * currentSpeed;
        }
        else
        {
            // runGhostTime stops advancing after the last segment, so the sway factor stays frozen
            // at its last value.
            ghost.transform.position += Vector3.right * currentSpeed + Vector3.right * sinSpeed * 0.02f * currentSpeed; //applying the last iteration speed after the end of the run according to time records from the last run record

        }

        desiredTime -= Time.deltaTime;
        //start start animator transition process
        if (desiredTime <= 0)
        {
            if (index == 0)
            {
                // "Go" fires only when the first segment ends.
                ghost.animator.SetTrigger("Go");
            }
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
