/*
 * Background loop of little running figures in a UI rect. Five seconds after start, and 30 s after
 * each run ends, it scatters every child Animator across the rect's width. It activates each
 * figure with a random run animation and its own drift. It then slides the whole rect from anchor
 * x 1.3 to -0.3 over 18 s and hides the figures again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MovementEffects;

public class LittleMansGroupEasterEgg : MonoBehaviour
{
    RectTransform rectTransform;
    float runStartTime;
    float timeSinceRunStarted;
    float percentageProgress;
    float groupWidth;

    float firstSpawnTime = 5f;
    float spawnCooldown = 30f;
    float runDuration = 18f;
    float anchorX;
    List<Animator> littleMansArmy = new List<Animator>();

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        groupWidth = rectTransform.sizeDelta.x;
        // Collected once and never refreshed. Parameterless GetComponentsInChildren skips inactive
        // objects, so figures must be active at Start to be included. Each figure also needs a
        // RectTransform and a LittleManController.
        littleMansArmy.AddRange(GetComponentsInChildren<Animator>());

        Timing.CallDelayed(firstSpawnTime, () =>
        {
            Timing.RunCoroutine(SpawnLittleMansGroup());
        });

    }

    IEnumerator<float> SpawnLittleMansGroup()
    {
        foreach (Animator littleMan in littleMansArmy)
        {
            // Random x within half the group width on either side of centre.
            littleMan.GetComponent<RectTransform>().anchoredPosition = new Vector2(Random.Range(-groupWidth / 2, groupWidth / 2), 0);
            littleMan.gameObject.SetActive(true);
            // Integer Random.Range(1, 7) gives 1 to 6, selecting LittleManRun1 to LittleManRun6
            // from time 0.
            littleMan.Play("LittleManRun" + string.Concat(Random.Range(1, 7)), 0, 0);
            littleMan.GetComponent<LittleManController>().Run(Random.Range(-0.3f,0.3f), runDuration);
            // Waits 10 to 50 ms between figures, staggering their starts.
            yield return Timing.WaitForSeconds(Random.Range(0.01f, 0.05f));
        }

        // Taken after the staggered spawn, so MoveGroup's progress starts at 0 once every figure
        // is active.
        runStartTime = Time.time;
        Timing.CallPeriodically(runDuration, Time.deltaTime, () =>
        {
            MoveGroup();
        },
        () =>
        {
            foreach (Animator littleMan in littleMansArmy)
            {
                littleMan.gameObject.SetActive(false);
            }
            // Rescheduling from the completion callback repeats the cycle indefinitely: an 18 s
            // run, then a 30 s pause.
            Timing.CallDelayed(spawnCooldown, () =>
            {
                Timing.RunCoroutine(SpawnLittleMansGroup());
            });
        });

    }

    void MoveGroup()
    {
        timeSinceRunStarted = Time.time - runStartTime;
        percentageProgress = timeSinceRunStarted / runDuration;

        // Anchors are fractions of the parent's width, so 1.3 begins past the right edge and -0.3
        // ends past the left. At 9 s of 18, progress 0.5 gives anchor 0.5.
        anchorX = Mathf.Lerp(1.3f, -0.3f, percentageProgress);
        rectTransform.anchorMin = new Vector2(anchorX, 0.5f);
        rectTransform.anchorMax = new Vector2(anchorX, 0.5f);



    }
}
