/*
 * Hurdles run: taps must alternate left and right to add speed, and they are ignored while
 * hurdling or speed keeping. Each frame it checks the next hurdle's x position. If the runner
 * passes a hurdle without hurdling, the hurdle falls, speed drops and a crash plays. Passing the
 * finish line, offset by the start x, moves the player to the finish state.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public class Hurdles110RunState : BaseRunState
{
    private float lastAccTime;
    private float accInterval;
    private bool speedKeeping;
    private float jumpSpeed;

    private int hurdleIndex;
    private PlayerController110Hurdles playerController;
    private Transform hurdlesLine;

    /// <summary>
    /// Hurdle k sits at x = 1.8222 + k * 1.3333, so the third hurdle (k = 2) is at 4.4888.
    /// </summary>
    private float firstHurdlePosition = 1.8222f;
    private float hurdleSpacing = 1.3333f;

    public Hurdles110RunState(PlayerController110Hurdles playerController) : base(playerController)
    {
        this.playerController = playerController;
    }

    public override void EnterState()
    {
        base.EnterState();
        hurdlesLine = playerController.HurdlesLine;
    }

    public override void UpdateState()
    {
        // While airborne this adds roughly what the base drag removes, so a jump keeps its speed
        // instead of decaying.
        if (((PlayerController110Hurdles) player).hurdling || speedKeeping)
        {
            player.speedFactor += player.speedFactor * dragFactor * Time.deltaTime;
        }

        base.UpdateState();

        // Make the runner fall against the hurdles
        if (hurdleIndex < hurdlesLine.childCount)
        {
            if (player.transform.position.x >
                firstHurdlePosition + hurdleIndex * hurdleSpacing)
            {
                // Each hurdle is checked once; hurdleIndex advances whether it was jumped or hit.
                if (!((PlayerController110Hurdles) player).hurdling)
                {
                    hurdlesLine.GetChild(hurdleIndex).GetComponent<Animator>().SetTrigger("Fall");
                    // A crash sets the speed factor straight to 0.5, whatever it was before.
                    player.speedFactor = 0.5f;
                    player.animator.SetTrigger("Crash");
                    Timing.RunCoroutine(CrashLandingDelayed());
                    AudioController.Instance.PlayHurdlesFail(player.gender);
                }

                hurdleIndex++;
            }
        }


        if (player.transform.position.x > player.meta.transform.position.x + playerController.StartXPosition)
        {
            ToFinishState();
        }
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
        if (!((PlayerController110Hurdles) player).hurdling && !speedKeeping)
        {
            //Default behaviour
            if (isLeftButtonTurn == isLeftButton || isLeftButtonTurn == null)
            {
                // The next tap must use the other button; repeating the same button adds nothing.
                isLeftButtonTurn = !isLeftButton;
                player.speedFactor += accelerationFactor;

                // Interval between accepted taps, measured on the competition's run clock.
                accInterval = CompetitionControllerTrack.Instance.RunTime - lastAccTime;
                lastAccTime = CompetitionControllerTrack.Instance.RunTime;
            }
        }
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }

    public void Jump()
    {
        player.animator.SetTrigger("Jump");

        if (!((PlayerController110Hurdles) player).hurdling)
        {
            AudioController.Instance.PlayJump(player.gender);
        }
    }

    /// <summary>
    /// Clears hurdling 0.15 s after a crash so taps count again and the next hurdle is judged
    /// afresh. It also drops any unconsumed Crash trigger.
    /// </summary>
    private IEnumerator<float> CrashLandingDelayed()
    {
        yield return Timing.WaitForSeconds(0.15f);

        ((PlayerController110Hurdles) player).hurdling = false;
        player.animator.ResetTrigger("Crash");
    }
}
