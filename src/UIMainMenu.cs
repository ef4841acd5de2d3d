/*
 * Runs the main menu as a strip of panels that slides horizontally: index 0 is mode selection, 1
 * is player selection and 2 is discipline selection. Each Show method records its index and starts
 * a new slide. Awake publishes the singleton, and Update polls the back key every frame, closing
 * the topmost popup first and otherwise stepping back one panel or opening the quit popup. While
 * the options popup is open, the player menu objects are hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIMainMenu : MonoBehaviour {

	public static UIMainMenu Instance;
	public RectTransform panels;
	public UIPanelSelectMode panelSelectMode;
	public UIPanelSelectPlayer panelSelectPlayer;
	public UIPanelSelectDiscipline panelSelectDiscipline;

	public UIOptionsPopUp optionsPopUp;
	public UIQuitPopUp quitPopUp;
	public GameObject unlockAllPopUp;
	public GameObject[] playersMenu;

	private int activePanelIndex;
	private Coroutine moveCoroutine;

	void Awake() {
		// Set in Awake so that other components' Start methods, such as UIPanelSelectMode's, can
		// already reach it.
		Instance = this;
	}

	void Update () {
		HandleBackButton ();
	}

	void Start () {
		EasterEggsController.Instance.AssignEasterEggs (Discipline.None);
	}

	public void ShowSelectMode () {
		activePanelIndex = 0; 
		//start new transition
		if (moveCoroutine != null) {
			// Stopping the running slide keeps two coroutines from writing anchoredPosition at the
			// same time.
			StopCoroutine (moveCoroutine);
		}
		moveCoroutine = StartCoroutine (MoveToPanel (activePanelIndex));
	}

	public void ShowSelectPlayer() {
		panelSelectPlayer.Init (); //refresh
		activePanelIndex = 1; 
		//start new transition
		if (moveCoroutine != null) {
			StopCoroutine (moveCoroutine);
		}
		moveCoroutine = StartCoroutine (MoveToPanel (activePanelIndex));
	}

	public void ShowSelectDiscipline() {
		activePanelIndex = 2;
		panelSelectDiscipline.Init ();
		//start new transition
		if (moveCoroutine != null) {
			StopCoroutine (moveCoroutine);
		}
		moveCoroutine = StartCoroutine (MoveToPanel (activePanelIndex));
	}

	IEnumerator MoveToPanel(int panelIndex) {
		// Each panel is 1280 units wide, so panel 2 sits at x = -2560.
		var targetPos = new Vector2 (panelIndex * -1280, 0);
		float t = 0f;
		while (t < 1) {
			t += Time.unscaledDeltaTime;
			// Lerping from the current position with a growing t eases the motion out, and once t
			// reaches 1 the position lands exactly on the target. Unscaled time keeps the slide
			// moving even when Time.timeScale is 0.
			panels.anchoredPosition = Vector2.Lerp (panels.anchoredPosition, targetPos, t);
			yield return null;
		}
		moveCoroutine = null;
	} 
 
	void HandleBackButton() {
		if (Input.GetKeyDown (KeyCode.Escape)) { //android back button
			AudioController.Instance.PlayButtonClick ();
			if (unlockAllPopUp.activeSelf) {
				unlockAllPopUp.SetActive (false);
			}
			else if (quitPopUp.gameObject.activeSelf) {
				HideQuit ();			
			} 
			else if (optionsPopUp.gameObject.activeSelf) {
				ButtonCloseOptions();
			} 
			else if (activePanelIndex == 2) {
				ShowSelectPlayer ();
			} 
			else if (activePanelIndex == 1) {
				ShowSelectMode ();
			} 
			else if (activePanelIndex == 0) {
				ShowQuit ();
			} 
			else {
				Debug.LogError ("Back button does not handle this case. Fix it");
			}

		}
	}

	void ShowQuit() {
		quitPopUp.gameObject.SetActive (true);
	}

	void HideQuit() {
		quitPopUp.gameObject.SetActive (false);
	}

    public void ButtonShowOptions() {
        optionsPopUp.gameObject.SetActive(true);
        HidePlayers();
    }

	public void ButtonCloseOptions() { 
        // One back press closes only the remove-ads sub-popup; the next press closes options and
        // restores the player menus.
        if (optionsPopUp.removeAdsPopUp.activeSelf) {
            optionsPopUp.ButtonCloseRemoveAds();
        }
        else {
            optionsPopUp.gameObject.SetActive(false);
            ShowPlayers();
        }
    }

    private void HidePlayers() {
        for (int i = 0; i < playersMenu.Length; i++) {
            playersMenu[i].SetActive(false);
        }
    }

    private void ShowPlayers() {
        for (int i = 0; i < playersMenu.Length; i++) {
            playersMenu[i].SetActive(true);
        }
    }
}
