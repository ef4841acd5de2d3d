/*
 * Keeps a level bar in step with experience. OnEnable subscribes UpdateLevelBar to the
 * ExperienceController event and OnDisable removes it, and each event sets the fill, level number
 * and label, then bumps the animator.
 */
using UnityEngine;
using UnityEngine.UI;
using MovementEffects;
using TMPro;

public class UILevelBar : MonoBehaviour {
	 
	public Image barFill;
	public TextMeshProUGUI levelText;
	public TextMeshProUGUI experienceText;

	private Animator anim;

	void Start() {
		anim = GetComponent<Animator> ();
		// links image fill with player's exp
		ExperienceController.Instance.AddExperience (0);
	}

	void OnEnable() {
		ExperienceController.OnExpAmountChanged += UpdateLevelBar;
	}

	void OnDisable() {
		ExperienceController.OnExpAmountChanged -= UpdateLevelBar;
	}

	void UpdateLevelBar(int level, int currentExp , int maxExp) {		
		// Casting both sides avoids integer division, so 30 of 120 gives a fill of 0.25 rather
		// than 0.
		barFill.fillAmount = (float) currentExp/ (float) maxExp;
		levelText.text =  level.ToString();
		if (currentExp == maxExp) {
			experienceText.text = string.Format ("MAX!");
		} else {
			experienceText.text = string.Format ("{0}/{1}", currentExp, maxExp);
		}
        
        if (anim) { // it can be destroyed if we are on main menu
            anim.SetTrigger("Bump");
        }
    }
}
