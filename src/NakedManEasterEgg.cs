/*
 * Occasionally sends a running figure across the screen during a race. On its first OnUpdate after
 * FillData, it sets a start point and adds to a counter kept in Prefs. When the base
 * ManageEasterEgg returns true, it schedules the spawn after a random 5 to 14 second delay and
 * resets the counter. The spawned object is lerped each frame for the run duration and then
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public class NakedManEasterEgg : BaseEasterEgg
{
    float durationTime = 6f;
    List<Transform> bots;
    Transform player1;
    Transform player2;
    GameObject nakedMan;
    Vector3 startPosition;
    float firstBotPositionX;
    float nakedManTimer;
    float timeSinceStarted;
    float percentageProgress;
    float nakedManDelay;
    protected override void Start()
    {
        base.Start();
        occurenceRate = 6;
        // Picked once; SpawnNakedMan also uses it to choose the run duration.
        nakedManDelay = Random.Range(5f, 14f);
    }
    public void FillData(List<Transform> botsTransforms, Transform player1Transform, Transform player2Transform)
    {
        bots = botsTransforms;
        player1 = player1Transform;
        player2 = player2Transform;
        startPosition = Vector3.zero;
        isDataPrepared = true;
    }
    public override void OnUpdate()
    {
        // hasFulifiedConditions limits this to once per instance.
        if (isDataPrepared && !hasFulifiedConditions)
        {
            startPosition = new Vector3(-2f, -0.6f, 0f);
            ManageEasterEgg();
        }
    }
    public override bool ManageEasterEgg()
    {
        // The Prefs counter persists and resets only when the egg is shown; the method returns
        // true either way.
        hasFulifiedConditions = true;
        Prefs.AddInt("NakedManOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("NakedManOccurenceNumber");
        Debug.Log(Prefs.GetInt("NakedManOccurenceNumber"));
        if (base.ManageEasterEgg())
        {
            Invoke("SpawnNakedMan", nakedManDelay);
            Prefs.SetInt("NakedManOccurenceNumber", 0);
        }
        return true;
    }
    void SpawnNakedMan()
    {
        nakedMan = Instantiate(easterEggsController.NakedMan, startPosition, Quaternion.identity);
        nakedManTimer = 0f;
        // A delay over 8 s gives a 7 s run; shorter delays give 10 s.
        if (nakedManDelay > 8f)
        {
            durationTime = 7f;
        }
        else
        {
            durationTime = 10f;
        }
        Timing.CallContinuously(durationTime, () => NakedManRun(), () => Destroy(nakedMan));
        hasAppeared = true;
    }
    void NakedManRun()
    {
        nakedManTimer += Time.deltaTime;
        percentageProgress = nakedManTimer / durationTime;
        // With a 10 s duration, after 5 s the figure is halfway, at (8, -0.25, 0).
        nakedMan.transform.position = Vector3.Lerp(startPosition, new Vector3(18f, 0.1f, 0f), percentageProgress);
    }
}
