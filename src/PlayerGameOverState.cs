/// <summary>
/// Idle state for game-over figures: it ignores all button input and adds nothing to the base start
/// state's enter and exit.
/// </summary>
public class PlayerGameOverState : BaseStartState
{
	public PlayerGameOverState (PlayerGameOver playerController) : base(playerController)
	{
	}

	public override void UpdateState ()
	{
	}

	public override void EnterState ()
	{
		base.EnterState ();
	}

	public override void ExitState ()
	{
		base.ExitState ();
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
