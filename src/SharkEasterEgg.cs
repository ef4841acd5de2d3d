/*
 * Occasionally shows a shark gliding a short way on the water. Its first OnUpdate adds to a Prefs
 * counter; when the base ManageEasterEgg returns true, it starts a coroutine and resets the
 * counter. After a one-second wait, the coroutine picks a direction at random and spawns the shark
 * at one of the Y values given to FillData. It then moves the shark half a unit over two seconds
 * and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public class SharkEasterEgg : BaseEasterEgg
{
    float durationTime = 2f;
    GameObject shark;
    Vector3 startPosition;
    Vector3 endPosition;
    List<float> positionsY;
    float startTime;
    float timeSinceStarted;
    float percentageProgress;
    protected override void Start()
    {
        base.Start();
        occurenceRate = 6;
    }
    /// <summary>
    /// positionsY must hold at least one value before the shark spawns.
    /// </summary>
    public void FillData(List<float> startPositionsY)
    {
        positionsY = startPositionsY;
        startPosition = Vector3.zero;
        isDataPrepared = true;
    }
    public override void OnUpdate()
    {
        // Triggers on the first call, without checking isDataPrepared.
        if (!hasFulifiedConditions)
        {
            ManageEasterEgg();
        }
    }
    public override bool ManageEasterEgg()
    {
        hasFulifiedConditions = true;
        Prefs.AddInt("SharkOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("SharkOccurenceNumber");
        if (base.ManageEasterEgg())
        {
            Timing.RunCoroutine(SpawnShark());
            Prefs.SetInt("SharkOccurenceNumber", 0);
        }
        return true;
    }
    IEnumerator<float> SpawnShark()
    {
        yield return Timing.WaitForSeconds(1f);
        // The shark either faces right, starting at x 0.3–1.1 and moving +0.5, or is mirrored by a
        // negative x scale, starting at 0.7–1.6 and moving -0.5; from 1.0 it would end at 0.5.
        if (Random.value > 0.5f)
        {
            startPosition = new Vector3(Random.Range(0.3f, 1.1f), positionsY[Random.Range(0, positionsY.Count)], 0f);
            shark = Instantiate(easterEggsController.Shark, startPosition, Quaternion.identity);
            endPosition = startPosition + new Vector3(0.5f, 0f, 0f);
        }
        else
        {
            startPosition = new Vector3(Random.Range(0.7f, 1.6f), positionsY[Random.Range(0, positionsY.Count)], 0f);
            shark = Instantiate(easterEggsController.Shark, startPosition, Quaternion.identity);
            shark.transform.localScale = new Vector3(-1f, 1f, 1f);
            endPosition = startPosition - new Vector3(0.5f, 0f, 0f);
        }
        startTime = Time.time;
        Timing.CallContinuously(durationTime, () => SharkSwim(), () => Destroy(shark));
        hasAppeared = true;
    }
    void SharkSwim()
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / durationTime;
        // Lerp clamps its factor to 1, so the shark stays at endPosition if this runs past the
        // duration.
        shark.transform.position = Vector3.Lerp(startPosition, endPosition, percentageProgress);
    }
}
