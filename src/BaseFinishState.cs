/*
 * Finish-line state that lets the player coast to a stop. Each frame the speed factor decays by
 * the drag factor and drives both the animator speed and the forward movement. A coroutine moves
 * the player to the end state after the configured braking time. On entry it also reports the goal
 * to the competition controller.
 */
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

public abstract class BaseFinishState : BasePlayerState
{
    private readonly float dragFactor;
    private readonly float breakingTime;

    public BaseFinishState(BasePlayerController playerController) : base(playerController)
    {
        dragFactor = player.dragFactor;
        breakingTime = player.breakingtime;
    }

    public override void EnterState()
    {
        Timing.RunCoroutine(Breaking(breakingTime));
        CompetitionControllerTrack.Instance.PlayerReachedGoal(player.isPlayer2);
    }

    public override void UpdateState()
    {
        float deltaTime = Time.deltaTime;

        // Exponential decay: with dragFactor 2 and a 0.016 s frame, a speedFactor of 1 becomes
        // 0.968. The clamp at 0 stops it from turning negative and moving the player backwards.
        player.speedFactor -= player.speedFactor * dragFactor * deltaTime;
        player.speedFactor = Mathf.Max(player.speedFactor, 0);
        player.animator.speed = player.speedFactor;

        player.transform.position += Vector3.right * player.baseSpeed * player.speedFactor * deltaTime;

        player.playerSpeed = (player.transform.position.x - player.pastPosition) / deltaTime;
        player.pastPosition = player.transform.position.x;

        CompetitionControllerTrack.Instance.PlayerSpeed = player.playerSpeed;
        CompetitionControllerTrack.Instance.ui.SetSpeedometer(player.playerSpeed, GameState.Is2PlayerGame, player.isPlayer2);
    }

    public override void ExitState()
    {
    }

    public override void ToFinishState()
    {
        Debug.Log("Can't transition to same state");
    }

    private IEnumerator<float> Breaking(float time)
    {
        yield return Timing.WaitForSeconds(time);
        ToEndState();
    }
}
