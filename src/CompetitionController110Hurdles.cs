/*
 * Sets up a 110 m hurdles race on Start. Each runner takes a distinct lane, getting both that
 * lane's start position and its hurdle row. In a one-player game, each ghost also gets a distinct
 * behaviour pattern from the tier for the player's hurdles mastery, and a registered result equal
 * to the sum of its first stage's desired times. StartPositions and Hurdles are indexed by the
 * same lane number, so they must be ordered alike. A false start ends, after three seconds, in
 * either a race reload or game over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class CompetitionController110Hurdles : CompetitionControllerTrack
{
    public List<Transform> Hurdles;
    public List<Vector3> StartPositions;
    /// <summary>
    /// Lanes still free. GetStartPosition removes each lane it returns, so these four entries cap
    /// the race at four runners.
    /// </summary>
    private List<int> lineIndexes = new List<int> {0, 1, 2, 3};

    public override void Start()
    {
        base.Start();
        ShuffleStartPositions();
        List<Transform> ghostTransforms = new List<Transform>();
        for (int i = 0; i < ghosts.Length; i++)
        {
            ghostTransforms.Add(ghosts[i].transform);
        }

        EasterEggsController.Instance.NakedManEasterEgg.FillData(ghostTransforms, p1.transform, p2.transform);
    }
    public override void Awake()
    {
        base.Awake();
        GameOverDataStorage = new GameOverData(Discipline.Hurdles);
    }


    private void ShuffleStartPositions()
    {
        if (!GameState.Is2PlayerGame)
        {
            var generalPattern = behavioursHolder.Hurdles110mTiers[Prefs.GetMasteryLevel(Discipline.Hurdles)]
                .BehaviourPatterns;
            List<int> patternIndex = new List<int>();
            for (int i = 0; i < generalPattern.Count; i++)
            {
                patternIndex.Add(i);
            }

            // The player picks first, while all four lanes are free, so excluding the top line
            // keeps the player out of lane 0.
            HurdlesLineData playerLineData = GetStartPosition(true);
            p1.transform.parent.position = playerLineData.CharacterStartPosition;
            p1.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().StartXPosition = playerLineData.CharacterStartPosition.x;
            p1.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().HurdlesLine =
                playerLineData.HurdlesLine;


            for (var i = 0; i < ghosts.Length; i++)
            {
                HurdlesLineData ghostLineData = GetStartPosition();
                ghosts[i].transform.parent.position = ghostLineData.CharacterStartPosition;
                GhostControllerHurdles110 ghostController =
                    ghosts[i].transform.parent.gameObject.GetComponent<GhostControllerHurdles110>();
                ghostController.startXPosition = ghostLineData.CharacterStartPosition.x;
                ghostController.HurdlesLine = ghostLineData.HurdlesLine;

                // Removing each picked index keeps ghosts on distinct patterns; the tier needs at
                // least one pattern per ghost.
                int behaviourIndex = patternIndex[UnityEngine.Random.Range(0, patternIndex.Count)];
                ghostController.behaviourPattern = generalPattern[behaviourIndex];
                patternIndex.Remove(behaviourIndex);
                
                // Summed without random offsets, e.g. desired times {6.0, 7.5} register 13.5.
                float resultTimeGhost = 0;
                for (int j = 0; j < ghostController.behaviourPattern.BehaviourStages[0].desiredTimes.Count; j++)
                {
                    resultTimeGhost += ghostController.behaviourPattern.BehaviourStages[0].desiredTimes[j];
                }

                AddGhostResult(new List<float> {resultTimeGhost}, ghostController.CountryID,
                    ghostController.GenderID, ghostController.SkinColorID);
            }
        }
        else
        {
            HurdlesLineData playerLineData = GetStartPosition();
            p1.transform.parent.position = playerLineData.CharacterStartPosition;
            p1.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().StartXPosition = playerLineData.CharacterStartPosition.x;
            p1.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().HurdlesLine =
                playerLineData.HurdlesLine;

            HurdlesLineData p2LineData = GetStartPosition();
            p2.transform.parent.position = p2LineData.CharacterStartPosition;
            p2.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().StartXPosition = p2LineData.CharacterStartPosition.x;
            p2.transform.parent.gameObject.GetComponent<PlayerController110Hurdles>().HurdlesLine =
                p2LineData.HurdlesLine;
        }
    }

    private HurdlesLineData GetStartPosition(bool excludeTopLine = false)
    {
        int randomIndex;
        if (excludeTopLine)
        {
            // Range(1, Count) skips only the first remaining list entry, which means lane 0 only
            // while 0 is still first; with {0,1,2,3} it returns lane 1, 2 or 3.
            randomIndex = lineIndexes[Random.Range(1, lineIndexes.Count)];
        }
        else
        {
            randomIndex = lineIndexes[Random.Range(0, lineIndexes.Count)];
        }

        // The same index selects both the start position and the hurdle row, which keeps a runner
        // aligned with its own hurdles.
        HurdlesLineData data = new HurdlesLineData
        {
            CharacterStartPosition = StartPositions[randomIndex],
            HurdlesLine = Hurdles[randomIndex]
        };

        lineIndexes.Remove(randomIndex);
        return data;
    }

    public override IEnumerator<float> CallFallstart(bool isPlayer2)
    {
        Timing.RunCoroutine(base.CallFallstart(isPlayer2));
        ui.SlideOut();
        HasFailed = true;
        yield return Timing.WaitForSeconds(3f);
        // With under three fails in total, the active scene is reloaded and build index 1 is added
        // on top; otherwise game over runs after one second.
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
