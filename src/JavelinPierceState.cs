/*
 * Terminal state for when the javelin lands. On entry it stops the javelin, turns its horizontal
 * gap from the player's meta transform into the result, and moves the player to its end state. Its
 * update and exit do nothing.
 */
using MovementEffects;
using UnityEngine;

public class JavelinPierceState : IJavelinState
{
    protected JavelinController javelin;

    public JavelinPierceState(JavelinController javelinController)
    {
        javelin = javelinController;
    }

    public void EnterState()
    {
        javelin.ReachedTarget = true;
        javelin.JavelinSpeedX = 0;
        javelin.player.result = CalculateDistance(javelin.transform.position.x - javelin.player.meta.transform.position.x);
        javelin.player.CurrentState.ToEndState();
    }
    /// <summary>
    /// Divides by 2.8444, multiplies by 10 and rounds to two decimals; a gap of 1 unit gives
    /// 3.5157, which becomes 3.52.
    /// </summary>
    private float CalculateDistance(float value)
    {
        float distance = value / 2.8444f * 10;
        distance *= 100;
        return Mathf.Round(distance) / 100;
    }

    public void UpdateState()
    {

    }

    public void ExitState()
    {
    }

    public void ToIdleRunState()
    {
        javelin.CurrentState = javelin.idleRunState;
    }

    public void ToPrepareState()
    {
        javelin.CurrentState = javelin.prepareState;
    }

    public void ToThrowState()
    {
        javelin.CurrentState = javelin.throwState;
    }

    public void ToPierceState()
    {
        Debug.Log("Can't transition to same state");
    }
}
