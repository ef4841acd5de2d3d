/*
 * Plays the closing animation for a sprinter from the stored final placing. Position 0 fires
 * EndWin, the last index in the results list fires EndLose, and any other position fires End. The
 * placing is read for player 1 or player 2.
 */
using UnityEngine;

public class Run100EndState : BaseEndState
{
    public Run100EndState(PlayerController100Run playerController) : base(playerController)
    {
        
    }

    public override void EnterState()
    {
        base.EnterState();

        // Animator speed is reset to 1 before the ending trigger fires.
        player.animator.speed = 1f;

        if (player.isPlayer2 == false)
        {
            // Positions are zero-based: with four results, 0 wins, 3 loses, and 1 or 2 play End; a
            // lone result at 0 takes the win branch.
            if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player1Position == 0)
            {
                player.animator.SetTrigger("EndWin");
            }
            else if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player1Position == CompetitionControllerTrack.Instance.GameOverDataStorage.CharactersResultDataSet.Count - 1)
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
            else if (CompetitionControllerTrack.Instance.GameOverDataStorage.Player2Position == CompetitionControllerTrack.Instance.GameOverDataStorage.CharactersResultDataSet.Count - 1)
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
