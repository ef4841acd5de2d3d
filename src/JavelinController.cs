/*
 * Drives the javelin through four IJavelinState objects: idle-run, prepare, throw and pierce.
 * Awake picks the active player and hand from ResultHolder's turn flag and builds the states with
 * a reference back to this controller. Start enters idle-run and Update forwards to the current
 * state. PrepareJavelin and ThrowJavelin ask the current state to switch, so each state decides
 * whether a move is allowed. The public fields are shared data that the states and the parallax
 * controller read and write.
 */
using MovementEffects;
using UnityEngine;

public class JavelinController : MonoBehaviour
{
	public Transform handP1;
	public Transform handP2;
	public PlayerControllerJavelinThrow playerP1;
	public PlayerControllerJavelinThrow playerP2;
	[HideInInspector]
	public PlayerControllerJavelinThrow player;
	[HideInInspector]
	public Transform hand;
	[HideInInspector]
	public float angle;
	[HideInInspector]
	public bool HasJavelinBeenThrown;
	[HideInInspector]
	public bool ReachedTarget;
	[HideInInspector]
	public float JavelinSpeedX;
	private IJavelinState currentState;
	[HideInInspector]
	public IJavelinState idleRunState;
	[HideInInspector]
	public IJavelinState prepareState;
	[HideInInspector]
	public IJavelinState throwState;
	[HideInInspector]
	public IJavelinState pierceState;
	public CameraController cameraMan;
	public float angleSpeed = 30;

	public IJavelinState CurrentState
	{
		get
		{
			return currentState;
		}

		set
		{
			// Assigning the current state again does nothing; otherwise the old state's ExitState
			// runs before the new state's EnterState.
			if (currentState == value)
				return;

			if (currentState != null)
			{
				currentState.ExitState();
			}

			currentState = value;

			currentState.EnterState();
		}
	}

	protected void Awake()
	{
		if (ResultHolder.Instance.P1Turn)
		{
			player = playerP1;
			hand = handP1;
		}
		else
		{
			player = playerP2;
			hand = handP2;
		}
		// The states are built in Awake so they exist before Start assigns the first one.
		idleRunState = new JavelinIdleRunState(this);
		prepareState = new JavelinPrepareState(this);
		throwState = new JavelinThrowState(this);
		pierceState = new JavelinPierceState(this);
	}

	void Start()
	{
		CurrentState = idleRunState;
	}

	void Update()
	{
		currentState.UpdateState();
	}
	public void PrepareJavelin()
	{
		currentState.ToPrepareState();
	}
	public void ThrowJavelin()
	{
		currentState.ToThrowState();
	}
}
