/*
 * Lets the player browse disciplines one at a time, by arrow buttons or a horizontal swipe, and
 * then play, read about or buy the one shown. Every display saves the selection to the
 * LastDiscipline pref, which Init reads back, so the panel reopens where it was left. discData
 * holds the shown discipline's data and feeds the unlock popup and the scene load. Unlocked
 * disciplines show the best score and mastery medals and can be played; locked ones show the
 * unlock level and disable the play button. The first play of a discipline opens its tutorial
 * instead of the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SocialPlatforms;
using MovementEffects;

public class UIPanelSelectDiscipline : MonoBehaviour {
	public GameObject unlockAllPopUp;
	public GameObject unlockDisciplinePopUp;
	public TextMeshProUGUI unlockDisciplineText;
	public Image unlockDisciplinePriceIcon;
	public Image unlockDisciplinePriceIcon2;
	public TextMeshProUGUI unlockAllPriceText;
	public TextMeshProUGUI unlockDisciplinePriceText;

	public UITutorial uiTutorial;

	public Image disciplineLogo;
	public TextMeshProUGUI disciplineName;
	public TextMeshProUGUI bestText;

	public GameObject lockedInfo;
	public GameObject unlockedInfo;
	public GameObject buttonInfo;
	public TextMeshProUGUI lockedInfoText;
	public TextMeshProUGUI unlockedInfoText;
	public Button playButton;
	public Image[] masteryMedals;
	public Material overlayMaterial;

	public GameObject buttonUnlocked;
	public GameObject buttonLocked;
	public GameObject buttonUnlockAll;

	private Discipline selectedDiscipline;
	private DisciplineScriptable discData;
	/// <summary>
	/// Screen x of the pointer at press and at release, compared by the swipe handlers.
	/// </summary>
	float swipeStartPos, swipeEndPos;

	void Awake() {
	}
		 
	public void Init () {
		// The unlock-all popup is closed first, which matters because LoadDisciplineScene checks
		// whether that popup is active.
		unlockAllPopUp.SetActive (false);
		SelectLastDiscipline ();
		SetUnlockAllButton ();
	}

	void SelectLastDiscipline() {
		selectedDiscipline = (Discipline)Prefs.GetInt ("LastDiscipline");
		ShowSelectedDiscipline ();
	} 

	public void SetUnlockAllButton() {
		if (Prefs.GetBool ("AllUnlocked")) {
			buttonUnlockAll.SetActive (false);
		} else {
			buttonUnlockAll.SetActive (true);
		}
	}

	public void ShowSelectedDiscipline() {
		discData = ResourcesHolder.Instance.GetDisciplineData (selectedDiscipline);
		disciplineLogo.sprite = discData.DisciplineLogo;
		disciplineName.text = discData.DisciplineName;
		// The selection is saved on every browse step, not only on play, so the next Init restores
		// the last discipline shown.
		Prefs.SetInt ("LastDiscipline", (int)selectedDiscipline);
		if (Prefs.IsDisciplineUnlocked (selectedDiscipline)) {
			SetMasteryInfo ();
			buttonInfo.SetActive (true);
			unlockedInfo.SetActive (true);
			lockedInfo.SetActive (false);
			buttonUnlocked.SetActive (true);
			buttonLocked.SetActive (false);
			// The best score uses the discipline's own format string and suffix.
			unlockedInfoText.text = string.Format ("BEST: {0}{1}", Prefs.GetBest (selectedDiscipline).ToString (discData.scoreFormat), discData.scoreSufix);
			playButton.interactable = true;
		} else {
			buttonInfo.SetActive (false);
			unlockedInfo.SetActive (false);
			lockedInfo.SetActive (true);
			buttonUnlocked.SetActive (false);
			buttonLocked.SetActive (true);
			lockedInfoText.text = string.Format ("REACH LEVEL {0} TO UNLOCK.\nor\nTAP THE PADLOCK BUTTON TO UNLOCK NOW!", discData.UnlockLevel);
			playButton.interactable = false;
		}
	}

	void SetMasteryInfo () {
		var level = Prefs.GetMasteryLevel (selectedDiscipline);
		for (int i = 0; i < masteryMedals.Length; i++) {
			// Medals below the mastery level use the default material and the rest get the
			// overlay. At level 2 with three medals, medals 0 and 1 show plainly and medal 2 is
			// overlaid; at level 0, every medal is overlaid.
			if (i < level) {
				masteryMedals [i].material = null;
			} else {
				masteryMedals [i].material = overlayMaterial;
			}
		}
	}

	public void ButtonNextDiscipline() {
		Debug.Log ("ButtonNextDiscipline");
		selectedDiscipline = selectedDiscipline + 1;
		// The enum is treated as 0..8 and wraps to Sprint; this depends on the enum's declared
		// order.
		if (selectedDiscipline > Discipline.PoleVault) {
			selectedDiscipline = Discipline.Sprint;
		}
		ShowSelectedDiscipline ();
	}

	public void ButtonPrevDiscipline() {
		Debug.Log ("ButtonPrevDiscipline");
		selectedDiscipline = selectedDiscipline - 1;
		// Going below zero wraps to PoleVault, the last value the panel browses, 8.
		if (selectedDiscipline < 0) {
			selectedDiscipline = Discipline.PoleVault;
		}
		ShowSelectedDiscipline ();
	}

	public void ButtonPlaySelectedDiscipline() {
		Debug.Log ("ButtonPlaySelectedDiscipline");
		GameState.CurrentDiscipline = selectedDiscipline;
		// CurrentDiscipline is set before either branch, so the tutorial path also sees the
		// choice. A discipline with zero games played opens its tutorial instead of loading.
		if (Prefs.GetGamesPlayed (selectedDiscipline) == 0) {
			uiTutorial.Open (selectedDiscipline, true);
		} else {
			LoadDisciplineScene ();
		}
	}

	public void LoadDisciplineScene () {
		// Every case loads the scene number from discData, which ShowSelectedDiscipline set for
		// this same selection. Weightlifting, Javelin, LongJump and PoleVault first reset their
		// technical-competition results. An unlisted value only logs a warning, and the additive
		// load below still runs when the popup is closed.
		switch (selectedDiscipline) {
			case Discipline.Sprint:
				SceneManager.LoadScene (discData.sceneNumber);
				break;
			case Discipline.Hurdles:
				SceneManager.LoadScene (discData.sceneNumber);
				break;
			case Discipline.Weightlifting:
				//reset technical competition data
				ResultHolder.Instance.ResetTechnicalCompetition(selectedDiscipline);
				SceneManager.LoadScene (discData.sceneNumber);
				break;
			case Discipline.Swimming:
				SceneManager.LoadScene (discData.sceneNumber);
				break;
			case Discipline.Javelin:
				//reset technical competition data
				ResultHolder.Instance.ResetTechnicalCompetition(selectedDiscipline);
				SceneManager.LoadScene (discData.sceneNumber);
				break;
			case Discipline.LongJump:
				//reset technical competition data
				ResultHolder.Instance.ResetTechnicalCompetition(selectedDiscipline);
				SceneManager.LoadScene (discData.sceneNumber);
				break;
			case Discipline.MiddleDistanceRunning:
				SceneManager.LoadScene (discData.sceneNumber);
				break;
			case Discipline.Rowing:				
				SceneManager.LoadScene (discData.sceneNumber);
				break;
			case Discipline.PoleVault:
				//reset technical competition data
				ResultHolder.Instance.ResetTechnicalCompetition(selectedDiscipline);
				SceneManager.LoadScene (discData.sceneNumber);
				break;
			default:
				Debug.LogWarning ("INCORRECT DISCIPLINE!");
				break;

		}

		//if it is not unlock all scene, fade through main menu scene
		if (!unlockAllPopUp.activeSelf) {
			SceneManager.LoadSceneAsync (1, LoadSceneMode.Additive);
			AudioController.Instance.SetMusicVolumeSmooth (0.0f, 1.0f);
		}
	}

	public void ButtonInfo() {
		uiTutorial.Open (selectedDiscipline, false);
	}

	public void ButtonUnlockAll() {
		unlockAllPopUp.SetActive (true);
		unlockAllPriceText.text = string.Format ("GET {0}", IAPController.Instance.unlockAllPrice);
	}

	public void ButtonUnlockDiscipline() {
		unlockDisciplinePopUp.SetActive (true);
		// The popup text and both icons come from discData, so they describe the discipline
		// currently shown.
		unlockDisciplineText.text = string.Format ("UNLOCK\n{0}\nINSTANTLY!", discData.DisciplineName);
		unlockDisciplinePriceIcon.sprite = discData.DisciplineLogo;
		unlockDisciplinePriceIcon2.sprite = discData.DisciplineLogo;
		unlockDisciplinePriceText.text = string.Format ("GET {0} ", IAPController.Instance.unlockDisciplinePrice);
	}

	public void ButtonCloseUnlockAll() {
		unlockAllPopUp.SetActive (false);
	}

	public void ButtonCloseUnlockDiscipline() {
		unlockDisciplinePopUp.SetActive (false);
	}

	public void ButtonBuyUnlockAll() {
		IAPController.Instance.BuyUnlockAll ();
	}

	public void ButtonBuySelectedDiscipline() {
		IAPController.Instance.BuyDiscipline (selectedDiscipline);
	}

	public void ButtonBack() {
		Debug.Log ("ButtonBack");	
		UIMainMenu.Instance.ShowSelectPlayer ();
	}

	//swipe functionality
	public void DisciplineOnPointerDown () {
		swipeStartPos = Input.mousePosition.x;
	}
	public void DisciplineOnPointerUp () {
		swipeEndPos = Input.mousePosition.x;
		// A move of more than 25 screen units counts as a swipe. Pressing at x 400 and releasing
		// at 350 gives 50 and shows the next discipline, while releasing at 430 gives -30 and
		// shows the previous one. Smaller moves change nothing, so a plain tap keeps the
		// selection.
		if (swipeStartPos - swipeEndPos > 25) {
			this.ButtonNextDiscipline ();
			AudioController.Instance.PlayButtonClick ();
		} else if (swipeStartPos - swipeEndPos < -25) {
			this.ButtonPrevDiscipline ();
			AudioController.Instance.PlayButtonClick ();
		}
	}
}
