/*
 * Sets up a middle-distance race on the shared track controller. Awake cycles a stored choice so
 * each load shows the next of three scenery objects. Start draws a distinct start slot for every
 * runner. In one-player games it also gives each ghost a distinct behaviour pattern from the
 * current mastery tier and registers a slightly randomised finish time for it. Ghost transforms
 * and both players then go to the jaguar easter egg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;

public class CompetitionControllerMiddleDistanceRunning : CompetitionControllerTrack {

	public List<Vector3> StartPositions;
	private int environmentNumber;

	public GameObject[] Environment;

	// Use this for initialization
	public override void Start () {
		base.Start ();
		ShuffleStartPositions();
		List<Transform> lokacije = new List<Transform>();
		for (int i = 0; i < ghosts.Length; i++) {
			lokacije.Add(ghosts[i].transform);
		}
		EasterEggsController.Instance.JaguarEasterEgg.FillData(lokacije, p1.transform, p2.transform);
	}

	override public void Awake() {
		base.Awake ();
		GameOverDataStorage = new GameOverData (Discipline.MiddleDistanceRunning);

		SetEnvironment();
	}

	void SetEnvironment()
	{
		// The stored value steps 0, 1, 2, then back to 0; for example a stored 2 becomes 0 and
		// only Environment[0] stays active. Environment needs at least three entries.
		if(Prefs.GetInt("MDR_ENVIRONMENT") == 2)
			Prefs.SetInt("MDR_ENVIRONMENT", 0);
		else
		Prefs.SetInt("MDR_ENVIRONMENT", Prefs.GetInt("MDR_ENVIRONMENT") + 1);
		

		for (int i = 0; i < 3; i++) 
		{
			if(i == Prefs.GetInt("MDR_ENVIRONMENT"))
				Environment[i].SetActive(true);
			else 
				Environment[i].SetActive(false);
		}
	}

	void ShuffleStartPositions() {
		if (!GameState.Is2PlayerGame) {
			var patterns = behavioursHolder.MiddleDistanceRunningTier [Prefs.GetMasteryLevel (Discipline.MiddleDistanceRunning)].BehaviourPatterns;	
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
				GhostControllerMiddleDistanceRunning GC = ghosts [i].transform.parent.gameObject.GetComponent<GhostControllerMiddleDistanceRunning> ();
				GC.startXPosition = ghosts [i].transform.position.x;
				// Each drawn pattern index is removed, so no two ghosts share a pattern; there
				// must be at least as many patterns as ghosts.
				int behaviourIndex = indexes [Random.Range (0, indexes.Count)];
				GC.behaviourPattern = patterns [behaviourIndex];
				// Remove deletes the value behaviourIndex, not the index; this works because indexes
				// holds each value once.
				indexes.Remove (behaviourIndex);

				float resultTimeGhost = 0f;
				for
				(int j = 0
				 ; j < GC.behaviourPattern.BehaviourStages [0].desiredTimes.Count
				 ; j++) {
					// The finish time is the sum of the stage-zero desired times, each shifted by
					// a random amount from -0.3 to 0.4; for example, times 10 and 12 give between
					// 21.4 and 22.8.
					resultTimeGhost += GC.behaviourPattern.BehaviourStages [0].desiredTimes [j] + Random.Range (-0.3f, 0.4f);
				}
				AddGhostResult (new List<float>(){resultTimeGhost}, GC.CountryID, GC.GenderID, GC.SkinColorID);
				// The same total is both the ghost's listed result and the single target time it
				// runs to.
				GC.runState.SetDesiredTimes (new List<float>(){resultTimeGhost});
			}
			p1.transform.parent.position = GetRandomStartPosition ();
			p1.transform.parent.gameObject.GetComponent<PlayerControllerMiddleDistanceRunning> ().startXPosition = p1.transform.position.x;
		}else {
			p1.transform.parent.position = GetRandomStartPosition ();
			p1.transform.parent.gameObject.GetComponent<PlayerControllerMiddleDistanceRunning> ().startXPosition = p1.transform.position.x;
			p2.transform.parent.position = GetRandomStartPosition();
			p2.transform.parent.gameObject.GetComponent<PlayerControllerMiddleDistanceRunning> ().startXPosition = p2.transform.position.x;
		
		}
	}

	Vector3 GetRandomStartPosition() {
		int i = Random.Range(0, StartPositions.Count);
		Vector3 position = StartPositions[i];
		// Removing the drawn slot keeps runners from sharing a start position, so StartPositions
		// must hold one entry per runner placed.
		StartPositions.RemoveAt(i);
		return position;
	}

	public override IEnumerator<float> CallFallstart(bool isPlayer2) {
		Timing.RunCoroutine (base.CallFallstart (isPlayer2));
		HasFailed = true;
		ui.SlideOut ();
		yield return Timing.WaitForSeconds (3f);
		// Example: one fail per player sums to 2, so the race restarts; a third fail in total
		// leads to game over.
		if (ExperienceController.Instance.NumberOfPlayer1Fails + ExperienceController.Instance.NumberOfPlayer2Fails < 3) {
			UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(1,UnityEngine.SceneManagement.LoadSceneMode.Additive);
		} else {
			StartCoroutine(CompetitionControllerTrack.Instance.GoToGameOver(1f));
		}
	}
}
