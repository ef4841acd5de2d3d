/*
 * Fills a level-up popup for the level saved in prefs. The discipline tied to that level supplies
 * the logo and name, and wasUnlocked chooses between the unlocked and locked content before the
 * win sound plays.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UILevelUp : MonoBehaviour {
	public GameObject contentLocked;
	public GameObject contentUnlocked;
	public Image discLogo;
	public TextMeshProUGUI discName;
	public TextMeshProUGUI levelText;
	public TextMeshProUGUI levelText2;

	private DisciplineScriptable discData;

	public void Init(bool wasUnlocked) {
		//fill level
		levelText.text = string.Format ("You have reached level {0}!", Prefs.GetInt ("Level"));
		levelText2.text = string.Format ("You have reached level {0}!", Prefs.GetInt ("Level"));
		discData = ResourcesHolder.Instance.GetDisciplineForLevel (Prefs.GetInt ("Level"));
		discLogo.sprite = discData.DisciplineLogo;
		discName.text = discData.DisciplineName;
		if (wasUnlocked) {
			contentUnlocked.SetActive (true);
			contentLocked.SetActive (false);
		} 
		else {
			contentUnlocked.SetActive (false);
			contentLocked.SetActive (true);
		}

		AudioController.Instance.PlayGameOverWin ();
	}

	public void ButtonClose() {
		this.gameObject.SetActive (false);
	}

	public void ButtonPlayNow() {
		BonusController.Instance.GiveExpForRemainingBonuses ();
		// GoToDiscipline makes UIPanelSelectMode.Start open the discipline panel once scene 0
		// loads, and that panel first selects the LastDiscipline saved here. discData is set only
		// by Init, so Init must run before this.
		GameState.GoToDiscipline = true;
		Prefs.SetInt ("LastDiscipline", (int)discData.Discipline); 
		SceneManager.LoadScene (0, LoadSceneMode.Single);
		AudioController.Instance.PlayMusicMainMenu();
	}
}
