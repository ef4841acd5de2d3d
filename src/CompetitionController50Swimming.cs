/*
 * Sets up a 50 m swim on Start. The y of every start position is first handed to the shark easter
 * egg, then each swimmer draws a distinct random start. In a one-player game, each ghost also gets
 * a distinct behaviour pattern from the tier for the player's swimming mastery, registered with a
 * result equal to its first stage's summed desired times. A false start ends, after three seconds,
 * in either a race reload or game over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class CompetitionController50Swimming : CompetitionControllerTrack
{
    public List<Vector3> StartPositions;

    public override void Start()
    {
        base.Start();
        // Collected before ShuffleStartPositions, which removes entries from StartPositions as it
        // assigns them; after that the list no longer holds every lane.
        List<float> roundPositions = new List<float>();
        for (int i = 0; i < StartPositions.Count; i++)
        {
            roundPositions.Add(StartPositions[i].y);
        }
        EasterEggsController.Instance.SharkEasterEgg.FillData(roundPositions);
        ShuffleStartPositions();
    }
    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.Swimming);
    }
    private void ShuffleStartPositions()
    {
        if (!GameState.Is2PlayerGame)
        {
            var generalPattern = behavioursHolder.Swimming50mTiers[Prefs.GetMasteryLevel(Discipline.Swimming)]
                .BehaviourPatterns;

            List<int> patternIndex = new List<int>();
            for (int i = 0; i < generalPattern.Count; i++)
            {
                patternIndex.Add(i);
            }


            for (var i = 0; i < ghosts.Length; i++)
            {
                ghosts[i].transform.parent.position = GetRandomStartPosition();
                GhostControllerSwimming50 ghostController =
                    ghosts[i].transform.parent.gameObject.GetComponent<GhostControllerSwimming50>();
                // Taken from the moved parent, so it is the swimmer's new start x.
                ghostController.startXPosition = ghosts[i].transform.parent.position.x;
                
                // Removing each pick keeps ghosts on distinct patterns; e.g. {0,1,2} becomes {0,2}
                // after index 1 is drawn.
                int behaviourIndex = patternIndex[UnityEngine.Random.Range(0, patternIndex.Count)];
                ghostController.behaviourPattern = generalPattern[behaviourIndex];
                patternIndex.Remove(behaviourIndex);
                
                float resultTimeGhost = 0;
                for (int j = 0; j < ghostController.behaviourPattern.BehaviourStages[0].desiredTimes.Count; j++)
                {
                    resultTimeGhost += ghostController.behaviourPattern.BehaviourStages[0].desiredTimes[j];
                }


                AddGhostResult(new List<float> {resultTimeGhost}, ghostController.CountryID,
                    ghostController.GenderID, ghostController.SkinColorID);
            }

            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerControllerSwimming50>().startXPosition = p1.transform.position.x;
        }
        else
        {
            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerControllerSwimming50>().startXPosition = p1.transform.position.x;
            p2.transform.parent.position = GetRandomStartPosition();
            p2.transform.parent.gameObject.GetComponent<PlayerControllerSwimming50>().startXPosition = p2.transform.position.x;
        }
    }
    
    private Vector3 GetRandomStartPosition()
    {
        // Drawing and removing gives each swimmer its own start. An empty list makes the lookup
        // throw, so one entry per swimmer is needed.
        int randomIndex = Random.Range(0, StartPositions.Count);
        Vector3 position = StartPositions[randomIndex];
        StartPositions.RemoveAt(randomIndex);
        return position;
    }
    
    public override IEnumerator<float> CallFallstart(bool isPlayer2)
    {
        Timing.RunCoroutine(base.CallFallstart(isPlayer2));
        ui.SlideOut();
        HasFailed = true;
        yield return Timing.WaitForSeconds(3f);
        // With under three fails across both players, the scene is reloaded with build index 1
        // added; otherwise game over follows after one second.
        if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails < 3)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        }
        else
        {
            StartCoroutine(CompetitionControllerTrack.Instance.GoToGameOver(1));
        }
    }
}
