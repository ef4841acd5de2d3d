/*
 * Jaguar egg. Once FillData marks the data ready, the next OnUpdate runs ManageEasterEgg a single
 * time per assignment. That call bumps a stored occurrence counter. When the base check passes, it
 * schedules SpawnJaguar after the delay rolled in Start and zeroes the counter. The spawned prefab
 * is lerped to x = 18 over a duration chosen from that delay and destroyed at the end.
 */
using MovementEffects;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every 7th sprint or 800 m run, a jaguar spawns after a random 2-12 s delay and crosses the screen.
/// </summary>
public class JaguarEasterEgg : BaseEasterEgg
{
    private List<Transform> bots;
    private Transform player1;
    private Transform player2;


    private GameObject jaguar;
    private Vector3 startPosition;
    private float firstBotPositionX;

    private float jaguarTimer = 0f;
    private float percentageProgress = 0f;
    private float durationTime = 4f;
    private float jaguarDelay;
    protected override void Start()
    {
        base.Start();
        occurenceRate = 7;
        // Rolled only in Start, so every spawn during this component's lifetime uses the same
        // delay.
        jaguarDelay = UnityEngine.Random.Range(2f,12f);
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
        base.OnUpdate();

        // ManageEasterEgg sets hasFulifiedConditions, so this guard lets the check run once until
        // ResetData clears it.
        if (!isDataPrepared || hasFulifiedConditions)
        {
            return;
        }

        // Used both as the Instantiate position and as the lerp start.
        startPosition = new Vector3(-2f,-0.6f, 0);
        ManageEasterEgg();
    }

    public override bool ManageEasterEgg()
    {
        hasFulifiedConditions = true;

        // The counter persists in Prefs across runs. For example, after six earlier runs this
        // makes 7, which passes the rate-7 check, and the counter is then set back to 0.
        Prefs.AddInt("JaguarOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("JaguarOccurenceNumber");

        if (base.ManageEasterEgg())
        {
            Invoke("SpawnJaguar", jaguarDelay);

            Prefs.SetInt("JaguarOccurenceNumber", 0);
        }

        // Returns true whether or not a spawn was scheduled.
        return true;
    }
    
    private void SpawnJaguar()
    {
        jaguar = Instantiate(easterEggsController.Jaguar, startPosition, Quaternion.identity);
        jaguarTimer = 0f;
        // Delays over 8 s get a 4 s crossing and the rest get 6 s. For example, a 10 s delay gives
        // 4 s.
        if (jaguarDelay > 8)
        {
            durationTime = 4f;
        }
        else
        {
            durationTime = 6f;
        }
            
        // Runs JaguarRun every frame for durationTime seconds, then runs the second delegate,
        // which destroys the instance.
        Timing.CallContinuously(durationTime, () =>
        {
            JaguarRun();
        },

        () =>
        {
            Destroy(jaguar);
        });
        
        // Marks the egg as shown, so base.ManageEasterEgg returns false until ResetData.
        hasAppeared = true;
    }

    private void JaguarRun()
    {
        jaguarTimer += Time.deltaTime;
        // Progress runs from 0 to 1 over the duration. For example, 2 s into a 4 s run gives 0.5,
        // which puts the jaguar halfway to x = 18.
        percentageProgress = jaguarTimer / durationTime;

        jaguar.transform.position = Vector3.Lerp(startPosition, new Vector3(18, -0.4f, 0), percentageProgress);
    }
}
