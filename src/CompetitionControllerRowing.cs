/*
 * Sets up and starts a rowing race on the shared track controller. Start first records the Y of
 * every start slot as a lane index, then draws a distinct slot for each boat. In one-player games
 * each ghost also gets a distinct behaviour pattern from the current mastery tier and a finish
 * time. Every lane's flags are set from its crew's country. StartCounting runs a countdown with
 * lamp lights and holding-crew animations. A false start reloads the scene or ends in game over,
 * depending on the combined fail count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;

public class CompetitionControllerRowing : CompetitionControllerTrack {

	public List<Vector3> StartPositions;

	public Animator lampAnimator;
	public Animator[] holdingGuysAnimator;
	public FlagsAndHoldingRowing flagsAndHolding;

	private int trackPosition;

	private List<Vector3> StartPositionsHelper;
	private List<float> positionsY;

	public override void Start () {
		base.Start ();
		// positionsY must be filled before ShuffleStartPositions, because drawing slots removes
		// them from StartPositions and GetTrackPosition maps a boat's Y back to its original lane
		// index.
		positionsY = new List<float> ();
		for (int i = 0; i < StartPositions.Count; i++) {
			positionsY.Add (StartPositions [i].y);
		}
		ShuffleStartPositions();
	}

	override public void Awake() {
		base.Awake ();
		GameOverDataStorage = new GameOverData (Discipline.Rowing);
	}

	void ShuffleStartPositions() {
		if (!GameState.Is2PlayerGame) {
			var patterns = behavioursHolder.RowingTiers[Prefs.GetMasteryLevel(Discipline.Rowing)].BehaviourPatterns;	
			List<int> indexes = new List<int>();
			for
			(int i = 0
			 ; i < patterns.Count
			 ; i++) {
				indexes.Add (i);
			}
			for
			(int i = 0
			 ; i < ghosts.Length
			 ; i++) {
				ghosts [i].transform.parent.position = GetRandomStartPosition ();
				GhostControllerRowing GC = ghosts [i].transform.parent.gameObject.GetComponent<GhostControllerRowing> ();
				GC.startXPosition = ghosts [i].transform.parent.position.x;
				int behaviourIndex = indexes [Random.Range (0, indexes.Count)];
				GC.behaviourPattern = patterns [behaviourIndex];
				indexes.Remove (behaviourIndex);

				float resultTimeGhost = 0;
				for
				(int j = 0
				 ; j < GC.behaviourPattern.BehaviourStages [0].desiredTimes.Count
				 ; j++) {
					// The ghost's time is the plain sum of its stage-zero desired times, with no
					// random shift.
					resultTimeGhost += GC.behaviourPattern.BehaviourStages [0].desiredTimes [j];
				}

				AddGhostResult (new List<float>(){resultTimeGhost}, GC.CountryID, GC.GenderID, GC.SkinColorID);
				int position = GetTrackPosition (ghosts [i].transform.parent.position.y);
				flagsAndHolding.SetFlags (position, GC.CountryID);
			}
			p1.transform.parent.position = GetRandomStartPosition ();
			p1.transform.parent.gameObject.GetComponent<PlayerControllerRowing> ().startXPosition = p1.transform.position.x;
			int positionP1 = GetTrackPosition (p1.transform.parent.position.y);
			// In one-player games the player's flag uses the stored Country setting; two-player
			// games also read Country_2 for the second boat.
			flagsAndHolding.SetFlags (positionP1, Prefs.GetInt("Country"));
		}else {
			p1.transform.parent.position = GetRandomStartPosition ();
			p1.transform.parent.gameObject.GetComponent<PlayerControllerRowing> ().startXPosition = p1.transform.position.x;
			p2.transform.parent.position = GetRandomStartPosition();
			p2.transform.parent.gameObject.GetComponent<PlayerControllerRowing> ().startXPosition = p2.transform.position.x;
			int positionP1 = GetTrackPosition (p1.transform.parent.position.y);
			int positionP2 = GetTrackPosition (p2.transform.parent.position.y);
			flagsAndHolding.SetFlags (positionP1, Prefs.GetInt("Country"), positionP2, Prefs.GetInt("Country_2"));
		}
	}

	Vector3 GetRandomStartPosition() {
		int i = Random.Range(0, StartPositions.Count);
		Vector3 position = StartPositions[i];
		StartPositions.RemoveAt(i);
		return position;
	}

	public int GetTrackPosition(float posY) {
		int position = -1;
		for (int i = 0; i < positionsY.Count; i++) {
			// This is an exact float comparison with the stored slot Y; the last matching index
			// wins and -1 means no match. Example: positionsY {0, -2, -4} with posY -2 gives 1.
			if (posY == positionsY [i])
				position = i;
		}
		return position;
	}
		
	public override IEnumerator<float> CallFallstart(bool isPlayer2) {
		Timing.RunCoroutine (base.CallFallstart (isPlayer2));
		ui.SlideOut ();
		HasFailed = true;
		yield return Timing.WaitForSeconds (3f);
		// Example: fails of 2 and 0 sum to 2, so the race reloads; a total of 3 goes to game over
		// after one second.
		if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails < 3) {
			UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1,UnityEngine.SceneManagement.LoadSceneMode.Additive);
		} else {
			StartCoroutine(CompetitionControllerTrack.Instance.GoToGameOver(1f));
		}
	}

	public override void StartCounting() {
        countdown = Timing.RunCoroutine(WaitForRun());
    }

    public void UnhideFlag(int flagNumber)
    {
        Debug.Log(flagNumber);
        flagsAndHolding.UnhideFlag(flagNumber);
    }

    public void Myk()
    {
        
    }

    /// <summary>
    /// Runs four steps 1.5 s apart. Step 0 only waits. Step 1 plays the first countdown sound at
    /// pitch 1.0, lights the red lamp and sends OnYourMarks. Step 2 plays pitch 1.05, lights the
    /// red lamp, sets the last-stage flag and sends GetSet. Step 3 fires the judge's Go trigger.
    /// The start follows about 6 s after the call.
    /// </summary>
    IEnumerator<float> WaitForRun() {
        Debug.Log(System.Environment.StackTrace);
        for (int i = 0; i < 4; i++) {
			yield return Timing.WaitForSeconds(1.5f);
			if (i != 0) {
				// Countdown sounds stop once a false start has set HasFailed, while the pose
				// triggers keep firing.
				if (i < 3 && !HasFailed) {
					AudioController.Instance.PlayCountdown(1f + (i - 1) * 0.05f);
				}

				if (i < 3) {
					if (JudgeAnimatorController != null) {
						switch (i) {
							case 1: 
								Debug.Log("Play this shit 1");
								lampAnimator.Play("LightRed");	
								break;
							case 2:
								Debug.Log("Play this shit 2");
								lampAnimator.Play("LightRed");
								CompetitionControllerTrack.Instance.IsInLastCountdownStageSet(true);
								break;
							case 3:
								Debug.Log("Play this shit 3");
								lampAnimator.Play("LightGreen");
								for (int j = 0; j < 4; j++) {
									holdingGuysAnimator[j].Play("HoldingGuyRelease");
								}
								break;
							default:
								break;
						}
					}		
				} else if (JudgeAnimatorController != null) {
					JudgeAnimatorController.SetTrigger("Go");
				}
			}
			switch (i) {
			case 1:
				p1.SetTrigger("OnYourMarks");
				p2.SetTrigger("OnYourMarks");
				for (int j = 0; j < ghosts.Length; j++) {
					ghosts[j].SetTrigger("OnYourMarks");
				}
				break;
			case 2:
				p1.SetTrigger("GetSet");
				p2.SetTrigger("GetSet");
				for (int j = 0; j < ghosts.Length; j++) {
					ghosts[j].SetTrigger("GetSet");
				}
				break;
			default:
				break;
			}
		}

		// Running is enabled only if no false start happened during the countdown;
		// holdingGuysAnimator needs at least four entries.
		if (!HasFailed) {
			CanRun = true;
			AudioController.Instance.PlayCrowdLoop();

			if (JudgeAnimatorController != null) {
				lampAnimator.Play("LightGreen");
				for (int j = 0; j < 4; j++) {
					holdingGuysAnimator[j].Play("HoldingGuyRelease");
				}
				AudioController.Instance.PlayShot();
			}
			yield return Timing.WaitForSeconds(1f);
		}
	}
}
