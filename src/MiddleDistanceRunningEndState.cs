/*
 * Picks the finish animation from this player's zero-based position in the game-over results.
 * First place plays EndWin, the last index plays EndLose and any other position plays End.
 * Animator speed is reset to 1 first so the clip plays at normal speed.
 */
using UnityEngine;

public class MiddleDistanceRunningEndState : BaseEndState
{
	public MiddleDistanceRunningEndState (PlayerControllerMiddleDistanceRunning playerController) : base(playerController)
	{
	}

	public override void EnterState ()
	{
		base.EnterState ();
		player.animator.speed = 1;
		// Players one and two each read their own stored position. With 8 results, position 7 is
		// last and triggers EndLose. With a single result, position 0 matches first and wins.
		if (player.isPlayer2 == false)
		{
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

	public override void OnButtonClicked (bool isLeftButton)
	{
	}

	public override void OnButtonDown (bool isLeftButton)
	{
	}

	public override void OnButtonUp ()
	{
	}
}
