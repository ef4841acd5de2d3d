/*
 * End state for the hurdles race. After the base speedometer update, it resets the animation speed
 * and picks a closing clip from the finishing position: first place wins, last place loses, and
 * any other place plays the neutral end. Player 1 and player 2 read their own position fields, and
 * button input is ignored.
 */
using UnityEngine;

public class Hurdles110EndState : BaseEndState
{
    public Hurdles110EndState(PlayerController110Hurdles playerController) : base(playerController)
    {
    }

    public override void EnterState()
    {
        base.EnterState();

        // Normal speed makes sure the end clips do not play at a leftover rate.
        player.animator.speed = 1;
        if (!player.isPlayer2)
        {
            // Positions are zero-based: with 8 results, 0 triggers EndWin, 7 triggers EndLose and
            // 1 to 6 trigger End.
            if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player1Position == 0)
            {
                player.animator.SetTrigger("EndWin");
            }
            else if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player1Position ==
                     CompetitionControllerTrack.Instance.GameOverDataStorage.CharactersResultDataSet.Count - 1)
            {
                player.animator.SetTrigger("EndLose");
            }
            else
            {
                player.animator.SetTrigger("End");
            }
        }

        else
        {
            if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player2Position == 0)
            {
                player.animator.SetTrigger("EndWin");
            }
            else if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player2Position ==
                     CompetitionControllerTrack.Instance.GameOverDataStorage.CharactersResultDataSet.Count - 1)
            {
                player.animator.SetTrigger("EndLose");
            }
            else
            {
                player.animator.SetTrigger("End");
            }
        }
    }

    public override void OnButtonClicked(bool isLeftButton)
    {
    }

    public override void OnButtonDown(bool isLeftButton)
    {
    }

    public override void OnButtonUp()
    {
    }
}
