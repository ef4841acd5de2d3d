/*
 * Starts the main menu's mode panel. Start plays the Show animation itself when SkipTapToStart is
 * set; when GoToDiscipline is set, it jumps once to the discipline panel and clears the flag. The
 * mode buttons set Is2PlayerGame before moving on to player selection.
 */
using UnityEngine;

public class UIPanelSelectMode : MonoBehaviour {

	public Animator anim;

	void Start () {
		if (GameState.SkipTapToStart) {
			ButtonTapToStart ();
		}
		if (GameState.GoToDiscipline) {
			UIMainMenu.Instance.ShowSelectDiscipline ();
			GameState.GoToDiscipline = false;
		}
	}

	public void Button1Player() {
		Debug.Log ("Button1Player");
		GameState.Is2PlayerGame = false; 
		UIMainMenu.Instance.ShowSelectPlayer ();
	}

	public void Button2Player() {
		Debug.Log ("Button2Player");
		GameState.Is2PlayerGame = true;
		UIMainMenu.Instance.ShowSelectPlayer ();
	}

	public void ButtonTapToStart() {
		Debug.Log ("TapToStart");
		anim.SetTrigger ("Show");
	}
}
