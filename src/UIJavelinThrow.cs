/*
 * Runs the javelin-throw HUD for one or two players. SetUI picks the panel for the player whose
 * turn ResultHolder reports, stores that panel's gauge and distance text for SetSpeedometer and
 * SetDistance, and slides the panel in. Graph calls pass straight to the gradient controller. In a
 * two-player game, Start shows the results half a second after load and resets them three seconds
 * later. The tap prompt stays hidden until ShowTapForNextAttempt, and its button reloads the scene
 * through the track controller.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIJavelinThrow : UICompetition {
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
	/// These point at the active player's widgets and stay unassigned until SetUI runs, so SetUI
	/// must come before any speedometer or distance update.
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
		// Speed 0 gives a target of 0.04, speed 1 gives 0.36, and speed 0.5 gives 0.2.
		float fillTarget = 0.04f * 8.0f * normalizedSpeed + 0.04f;
		// Eases toward the target in notches of 1/40.
		speedometerFill.fillAmount = GaugeStep(speedometerFill.fillAmount, fillTarget);
	}

	public void SetDistance(float value) {
		if (value > 0) {
			// Scales the value so that a raw 2.8444 reads as 10, then rounds to two decimals. For
			// example, 5.6888 becomes 20 and prints as "20m", because float ToString drops
			// trailing zeros.
			value = value / 2.8444f * 10.0f;
			
			value *= 100.0f;
			distance.text = (Mathf.Round(value)/100.0f).ToString() + "m";

		} else {
			distance.text = "0.00m";
		}
	}

	public void SetGraph(float degree) {
		graphController.SetGraph(degree);
	}

	public void SetGraphVisibility(bool isVisible, bool quickFadeOut = false) {
		graphController.SetGraphVisibility(isVisible, quickFadeOut);
	}

	public override void SetTimer(float timeP1, float timeP2) {

	}

	public override void SlideIn() {
		if (ResultHolder.Instance.P1Turn) {
			PanelPlayer1Anim.Play ("SlideIn");

		} else {
			PanelPlayer2Anim.Play ("SlideIn");
		}
	}

	public override void SlideOut() {
		if (ResultHolder.Instance.P1Turn) {
			PanelPlayer1Anim.Play ("SlideOut");

		} else {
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
