/*
 * Sets up a 100 m sprint on Start. Every runner gets a distinct random start position. In a
 * one-player game, each ghost also gets a distinct behaviour pattern from the tier for the
 * player's sprint mastery; its projected time is registered as its result and fed to its run
 * state. A false start ends, after three seconds, in either a race reload or game over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class CompetitionController100Run : CompetitionControllerTrack
{
    public List<Vector3> StartPositions;

    public override void Start()
    {
        base.Start();
        ShuffleStartPositions();

        List<Transform> ghostTransforms = new List<Transform>();
        for (int i = 0; i < ghosts.Length; i++)
        {
            ghostTransforms.Add(ghosts[i].transform);
        }

        EasterEggsController.Instance.JaguarEasterEgg.FillData(ghostTransforms, p1.transform, p2.transform);
    }
    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.Sprint);
    }
    private void ShuffleStartPositions()
    {
        if (!GameState.Is2PlayerGame)
        {
            var generalPattern = behavioursHolder.Run100mTiers[Prefs.GetMasteryLevel(Discipline.Sprint)]
                .BehaviourPatterns;

            // Indexes of patterns not yet given out. Removing each pick keeps ghosts on distinct
            // patterns, so the tier needs at least one pattern per ghost.
            List<int> patternIndex = new List<int>();
            for (int i = 0; i < generalPattern.Count; i++)
            {
                patternIndex.Add(i);
            }


            for (var i = 0; i < ghosts.Length; i++)
            {
                ghosts[i].transform.parent.position = GetRandomStartPosition();
                GhostController100Run ghostController =
                    ghosts[i].transform.parent.gameObject.GetComponent<GhostController100Run>();
                // Read after the parent has moved, so it holds the runner's x at its new start.
                ghostController.startXPosition = ghosts[i].transform.position.x;
                
                int behaviourIndex = patternIndex[UnityEngine.Random.Range(0, patternIndex.Count)];
                ghostController.behaviourPattern = generalPattern[behaviourIndex];
                patternIndex.Remove(behaviourIndex);
                
                // Sum of the first stage's desired times, each shifted by a random -0.3 to 0.4 s;
                // desired times {5.0, 5.2} give a total between 9.6 and 11.0.
                float resultTimeGhost = 0;
                for (int j = 0; j < ghostController.behaviourPattern.BehaviourStages[0].desiredTimes.Count; j++)
                {
                    resultTimeGhost += ghostController.behaviourPattern.BehaviourStages[0].desiredTimes[j] +
                                       Random.Range(-0.3f, 0.4f);
                }

                AddGhostResult(new List<float> {resultTimeGhost}, ghostController.CountryID,
                    ghostController.GenderID, ghostController.SkinColorID);
                ghostController.runState.SetDesiredTimes(new List<float> {resultTimeGhost});
            }


            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerController100Run>().startXPosition = p1.transform.position.x;
            
        }
        else
        {
            p1.transform.parent.position = GetRandomStartPosition();
            p1.transform.parent.gameObject.GetComponent<PlayerController100Run>().startXPosition = p1.transform.position.x;
            p2.transform.parent.position = GetRandomStartPosition();
            p2.transform.parent.gameObject.GetComponent<PlayerController100Run>().startXPosition = p2.transform.position.x;
        }
    }

    private Vector3 GetRandomStartPosition()
    {
        // Each drawn position is removed so no two runners share a start. The list needs one entry
        // per runner, since an empty list makes the lookup throw.
        int randomIndex = Random.Range(0, StartPositions.Count);
        Vector3 position = StartPositions[randomIndex];
        StartPositions.RemoveAt(randomIndex);
        return position;
    }



    public override IEnumerator<float> CallFallstart(bool isPlayer2)
    {
        Timing.RunCoroutine(base.CallFallstart(isPlayer2));
        HasFailed = true;
        ui.SlideOut();
        yield return Timing.WaitForSeconds(3f);
        // With under three fails in total across both players, the active scene is reloaded and
        // build index 1 is loaded additively on top; otherwise game over follows after one second.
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
