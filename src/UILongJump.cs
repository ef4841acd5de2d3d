/*
 * Drives the long-jump HUD. SetUI chooses player 1's or player 2's panel from the game mode and
 * ResultHolder's turn, caches that panel's gauge and distance text for later updates, and slides
 * the panel in. The angle graph is delegated to the gradient controller. Two-player games show
 * results shortly after load and reset them three seconds later, and ShowResults skips the call
 * when the attempt counter equals 3.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UILongJump : UICompetition {
	[HeaderAttribute("Player1")]
	public GameObject PanelPlayer1;
	public Animator PanelPlayer1Anim;
	public Image speedometerFillP1;
	public TextMeshProUGUI distanceP1;

	[HeaderAttribute("Player2")]
	public GameObject PanelPlayer2;
	public Animator PanelPlayer2Anim; 
	public Image speedometerFillP2;
	public TextMeshProUGUI distanceP2; 

	/// <summary>
	/// These stay unassigned until SetUI runs, so SetSpeedometer and SetDistance depend on SetUI
	/// having been called for the current turn.
	/// </summary>
	private TextMeshProUGUI distance;
	private Image speedometerFill; 

	public GameObject TapToContinue;
	[SerializeField] private UIResultsController results;
	[SerializeField]private GradientDegreesController graphController;

	void Start () {
		if (GameState.Is2PlayerGame) {
			MovementEffects.Timing.CallDelayed(0.5f, () => results.SetResults(false));
			MovementEffects.Timing.CallDelayed(3.5f, () => results.ResetResults());
		}
	}

	public void ShowResults() {
		if (ResultHolder.Instance.CurrentAttempt != 3) {
			results.SetResults(false);
		}
	}

	public override void SetUI() {
		if (!GameState.Is2PlayerGame) {
			PanelPlayer1.SetActive (true);
			PanelPlayer2.SetActive (false);
			distance = distanceP1;
			speedometerFill = speedometerFillP1;
		} 
		else {
			if (ResultHolder.Instance.P1Turn) {
				PanelPlayer1.SetActive (true);
				PanelPlayer2.SetActive (false);
				distance = distanceP1;
				speedometerFill = speedometerFillP1;
			} 
			else {
				PanelPlayer1.SetActive (false);
				PanelPlayer2.SetActive (true);
				distance = distanceP2;
				speedometerFill = speedometerFillP2;
			}
		}
		SlideIn();
		TapToContinue.SetActive (false);
	}

	public override void SetSpeedometer (float normalizedSpeed, bool is2PlayerGame, bool isPlayer2) {		
        // Maps speed 0..1 onto fill 0.04..0.36, then eases toward it in steps of 1/40 below.
        float fillTarget = 0.04f * 8.0f * normalizedSpeed + 0.04f;
		speedometerFill.fillAmount = GaugeStep(speedometerFill.fillAmount, fillTarget);
	}

	public void SetDistance(float value) {
		if (value > 0) {
			// Scales the value so that a raw 1.70664 reads as 10, then rounds to two decimals. For
			// example, 3.41328 becomes 20 and prints as "20m", because float ToString drops
			// trailing zeros; zero or negative input shows the fixed "0.00m".
			value = value / 1.70664f * 10.0f;
			
			value *= 100.0f;
			distance.text = (Mathf.Round(value)/100.0f).ToString() + "m";
		} else {
			distance.text = "0.00m";
		}
	}

	public void SetGraph(float angle) {
		graphController.SetGraph(angle);
	}

	public void SetGraphVisibility(bool isVisible, bool quickFadeOut = false) {
		graphController.SetGraphVisibility(isVisible, quickFadeOut);
	}

	public override void SetTimer(float timeP1, float timeP2) {

	}

	public override void SlideIn() {
		// Only P1Turn picks the animator, whatever the game mode.
		if (ResultHolder.Instance.P1Turn) {
			PanelPlayer1Anim.Play ("SlideIn");

		} 
		else {
			PanelPlayer2Anim.Play ("SlideIn");
		}
	}

	public override void SlideOut() {
		if (ResultHolder.Instance.P1Turn) {
			PanelPlayer1Anim.Play ("SlideOut");

		} 
		else {
			PanelPlayer2Anim.Play ("SlideOut");
		}
	}

	public void ShowTapForNextAttempt() {
		TapToContinue.SetActive (true);
	}

	public void ButtonTapForNextAttempt() {
		MovementEffects.Timing.RunCoroutine (CompetitionControllerTrack.Instance.ReloadScene ());
		TapToContinue.SetActive (false);
	}
}
