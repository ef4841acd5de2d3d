/*
 * Plays the mastery popup's Show animation when the popup is shown, plays the Collect animation on
 * request, and deactivates the popup on Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIMastery : MonoBehaviour {
	public Animator anim;
	public Button button;
	public TextMeshProUGUI bonusText;

	public void Show() {
		this.gameObject.SetActive (true);
		anim.SetTrigger ("Show");
	}

	public void Hide() {
		this.gameObject.SetActive (false);
	}

	public void Collect() {
		anim.SetTrigger ("Collect");		
	}
}
