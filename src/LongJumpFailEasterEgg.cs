/*
 * Long-jump gag. Each call to ManageEasterEgg bumps a stored counter. When the counter reaches 3
 * and the egg has not appeared, it plays the player's fail animation. It then eases the player's
 * speed from its current value to zero over 0.75 s while moving them forward, and resets the
 * counter. The class has no OnUpdate override, so ManageEasterEgg runs only when called from
 * outside. FillData must supply the player before that.
 */
using UnityEngine;
using MovementEffects;

public class LongJumpFailEasterEgg : BaseEasterEgg
{
    private BasePlayerController player;

    private float startTime;
    private float timeSinceStarted;
    private float percentageProgress;
    private float duration = 2f;

    protected override void Start()
    {
        base.Start();
        occurenceRate = 3;
    }

    public void FillData(BasePlayerController basePlayerController)
    {
        Debug.Log("FILL DATA");    
        player = basePlayerController;

        isDataPrepared = true;
    }

    public override bool ManageEasterEgg()
    {
        Debug.Log("MANAGE EASTER EGG");    
        hasFulifiedConditions = true;

        // The counter persists in Prefs, going 1, 2, 3 over three calls. The third call passes the
        // rate-3 check and resets the counter to 0.
        Prefs.AddInt("LongJumpFailOccurenceNumber", 1);
        occurenceCounter = Prefs.GetInt("LongJumpFailOccurenceNumber");
        Debug.Log(Prefs.GetInt("LongJumpFailOccurenceNumber"));

        if (base.ManageEasterEgg())
        {
            Debug.Log("PASS");
            // Needs player from FillData; a null player throws here.
            FailJump(player.playerSpeed, 0f, 0.75f);
            Prefs.SetInt("LongJumpFailOccurenceNumber", 0);
        }


        
        return true;
    }
    
    private void FailJump(float baseSpeed, float targetSpeed, float slowDuration)
    {
        Debug.Log("FAIL");  
        player.animator.SetTrigger("FailEasterEgg");

        // startTime and duration feed SmoothTranslatePosition, whose lerp progress runs from 0 to
        // 1 over slowDuration.
        startTime = Time.time;
        duration = slowDuration;

        // Calls the easing step repeatedly for slowDuration seconds, using this frame's delta time
        // as the interval.
        Timing.CallPeriodically(slowDuration, Time.deltaTime, () =>
        {
            SmoothTranslatePosition(baseSpeed, targetSpeed);
        });
    }

    private void SmoothTranslatePosition(float baseSpeed, float targetSpeed)
    {
        timeSinceStarted = Time.time - startTime;
        percentageProgress = timeSinceStarted / duration;

        // Overwrites the speed each tick. For example, base 10 at 0.375 s into 0.75 s gives 5.
        player.playerSpeed = Mathf.Lerp(baseSpeed, targetSpeed, percentageProgress);
        // Moves the player right at the eased speed, scaled by frame time.
        player.transform.position += Vector3.right * player.playerSpeed * Time.deltaTime;
    }
}
