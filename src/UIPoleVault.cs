/*
 * HUD for the pole vault. Before each jump the height panel lets the player set the bar between
 * minHeight and maxHeight in 0.1 m steps, and holding a button repeats the step; every change
 * moves the bar, the text and the jump slider's sweet point together. OkButton then swaps to the
 * current player's panel and starts the camera. In two-player games ResultHolder.P1Turn picks
 * which panel, text and speedometer the other methods act on.
 */
using System;
using MovementEffects;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityRandom = UnityEngine.Random;
using TMPro;

public class UIPoleVault : UICompetition
{
	public GameObject TapToContinue;


    [Header("Player1")]
    public GameObject PanelPlayer1;
    public Animator PanelPlayer1Anim;
    public Image speedometerFillP1;
    public TextMeshProUGUI distanceP1;
    public GameObject JumpButtonP1;
    public Slider JumpSliderP1;
    public Image JumpSliderFillGreenP1;
    public Image speedJumpP1;

    [Header("Player2")]
    public GameObject PanelPlayer2;
    public Animator PanelPlayer2Anim;
    public Image speedometerFillP2;
    public TextMeshProUGUI distanceP2;
    public GameObject JumpButtonP2;
    public Slider JumpSliderP2;
    public Animator poleAnimator;

    public GameObject PanelSetHeight;
    public PoleVaultCameraTargetBehaviour cameraTarget;
    public TextMeshProUGUI heightTextMesh;
    public GameObject BarHolder;

    /// <summary>
    /// These point at player 1's or player 2's widgets; SetUI binds them and must run before
    /// SetSpeedometer or SetDistance use them.
    /// </summary>
    private TextMeshProUGUI distance;
    private Image speedometerFill;

    /// <summary>
    /// Set while a height button is held; Update repeats the step while it is true.
    /// </summary>
    bool increaseHeight;
    bool decreaseHeight;

    /// <summary>
    /// Seconds left before a held button starts repeating.
    /// </summary>
    float increaseHeightTimer;
    float decreaseHeightTimer;

    public float currentHeight = 0;

    [SerializeField]
    private UIResultsController results;
    [SerializeField]
    private GradientDegreesController graphController;

    private int countIncreaseClick;
    /// <summary>
    /// Height range in metres; SetSweetPoint and SetBarHeight normalise against it.
    /// </summary>
    private float minHeight = 4.0f;
    private float maxHeight = 9.9f;

    private void Start()
    {
		// In two-player games the table appears at 0.5 s and is cleared at 3.5 s.
		if (GameState.Is2PlayerGame)
		{
			Timing.CallDelayed(0.5f, () =>
			{
				results.SetResults();
			});
			Timing.CallDelayed(3.5f, () =>
			{
				results.ResetResults();
			});
		}
		// Starts at 6 m, which normalises to (6 - 4) / 5.9 ≈ 0.34 for both the slider and the bar.
		currentHeight = 6;
        SetBarHeight(currentHeight);
        SetHeightText();
        SetSweetPoint();
    }

    private void Update()
    {
        if (increaseHeight)
        {
            // After the 1 s delay the height changes by 0.1 on every frame, so the repeat speed
            // follows the frame rate.
            if (increaseHeightTimer > 0)
            {
                increaseHeightTimer -= Time.deltaTime;
            }
            else
            {
                // Stops once maxHeight is reached; repeated 0.1 additions drift, so the final
                // value lands near 9.9 rather than exactly on it.
                if (currentHeight < maxHeight)
                {
                    currentHeight += 0.1f;
                }

                SetBarHeight(currentHeight);
                SetHeightText();
                SetSweetPoint();
            }
        }

        if (decreaseHeight)
        {
            if (decreaseHeightTimer > 0)
            {
                decreaseHeightTimer -= Time.deltaTime;
            }
            else
            {
                // Lowers only while above minHeight + 0.1, so the floor sits at about 4.1, give or
                // take float drift.
                if (currentHeight > minHeight + 0.1f)
                {
                    currentHeight -= 0.1f;
                }
                SetBarHeight(currentHeight);
                SetHeightText();
                SetSweetPoint();
            }
        }
    }

    public void ShowResults()
    {
		// No table is shown on the third attempt.
		if (ResultHolder.Instance.CurrentAttempt != 3)
		{
			results.SetResults();
		}

    }
    
    public override void SetUI()
    {
        // Every branch opens the height panel and hides both player panels; only the bound
        // distance text and speedometer change with the turn.
        if (!GameState.Is2PlayerGame)
        {
            PanelPlayer1.SetActive(false);
            PanelPlayer2.SetActive(false);
            PanelSetHeight.SetActive(true);
            distance = distanceP1;
            speedometerFill = speedometerFillP1;
        }
        else
        {
            // 2Players
            if (ResultHolder.Instance.P1Turn)
			{
				PanelPlayer1.SetActive(false);
				PanelPlayer2.SetActive(false);
				PanelSetHeight.SetActive(true);
				distance = distanceP1;
				speedometerFill = speedometerFillP1;
				
			}
            else
            {
	            
				PanelPlayer1.SetActive(false);
				PanelPlayer2.SetActive(false);
				PanelSetHeight.SetActive(true);
				
				distance = distanceP2;
				speedometerFill = speedometerFillP2;
			}
        }

		HideJumpButton();
        SlideIn();
		TapToContinue.SetActive(false);
        SetHeightText();
    }

	public override void SetSpeedometer(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
    {
        float fillTarget = 0.32f * normalizedSpeed + 0.04f;
        // The fill moves in steps of 1/40. For example, full speed gives a target of 0.36, whose
        // nearest step it settles on.
        speedometerFill.fillAmount = GaugeStep(speedometerFill.fillAmount, fillTarget);
    }

    public void SetJumpSpeed(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
    {
        // The target runs from 0.04 at a standstill to 0.36 at full speed. Each call moves the
        // fill 10% of the way there, so starting from 0 at full speed the first call gives 0.036.
        float fillTarget = 0.32f * normalizedSpeed + 0.04f;

        float fillEased = Mathf.Lerp(speedJumpP1.fillAmount, fillTarget, 0.1f);
        Debug.Log("normalized speed | " + normalizedSpeed + "fillTarget | " + fillTarget + "speedJumpP1.fillAmount |" + speedJumpP1.fillAmount);
        speedJumpP1.fillAmount = fillEased;

    }

    public void ResetJumpSpeed(bool is2PlayerGame, bool isPlayer2)
    {
        speedJumpP1.fillAmount = 0.0f;
    }

    public void SetJumpSpeedPrimitve(float normalizedSpeed, bool is2PlayerGame, bool isPlayer2)
    {
        // Sets the fill directly, with no easing: 0.34 at full speed.
        speedJumpP1.fillAmount = 0.34f * normalizedSpeed;
    }

    public void SetDistance(float value)
    {
        // Non-positive values show as 0.00m. A value of 0.5 becomes 0.5 / 1.70664 × 10 ≈ 2.9298
        // and rounds to 2.93m; the division by 100 leaves no fixed decimals, so a whole result
        // prints as 3m rather than 3.00m.
        if (value > 0)
        {
            value = value / 1.7066400051116943f * 10;
            value *= 100;
            distance.text = Mathf.Round(value) / 100 + "m";
        }
        else
        {
            distance.text = "0.00m";
        }
    }

    public void SetGraph(float angle)
    {
        
    }

    public void SetGraphVisibility(bool isVisible, bool quickFadeOut = false)
    {

    }
    
    public override void SetTimer(float timeP1, float timeP2)
    {
        
    }

    public override void SlideIn()
    {
        // The sliding panel follows ResultHolder.P1Turn, also in one-player games.
        if (ResultHolder.Instance.P1Turn)
		{
	        PanelPlayer1Anim.Play("SlideIn");
		}
		else
		{
			PanelPlayer2Anim.Play("SlideIn");
		}
    }

    public override void SlideOut()
    {
        if (ResultHolder.Instance.P1Turn)
		{
	        PanelPlayer1Anim.Play("SlideOut");
		}
		else
		{
			PanelPlayer2Anim.Play("SlideOut");
		}
    }

	public void ShowTapForNextAttempt()
	{
		TapToContinue.SetActive(true);
	}

	// BUTTONS
	public void ButtonTapForNextAttempt()
	{
		// CompetitionControllerTrack does the reloading; this only starts its coroutine and hides
		// the prompt.
		Timing.RunCoroutine(CompetitionControllerTrack.Instance.ReloadScene());
		TapToContinue.SetActive(false);
	}

    public void ShowJumpButton()
    {
        // Only player 1 has a jump slider; player 2 gets a button, and only in two-player games.
        JumpButtonP1.SetActive(true);
        JumpSliderP1.gameObject.SetActive(true);

        if (GameState.Is2PlayerGame)
        {
            JumpButtonP2.SetActive(true);
        }
    }

    public void HideJumpButton()
    {
        JumpButtonP1.SetActive(false);
        JumpSliderP1.gameObject.SetActive(false);

        if (GameState.Is2PlayerGame)
        {
            JumpButtonP2.SetActive(false);
        }
    }

    public void OkButton()
    {
        // One-player games and player 1's turn show the same panel.
        if (!GameState.Is2PlayerGame)
        {
            PanelPlayer1.SetActive(true);
            PanelSetHeight.SetActive(false);
            PanelPlayer1Anim.Play("SlideIn");
            
        }
        else if (ResultHolder.Instance.P1Turn)
		{
            PanelPlayer1.SetActive(true);
            PanelSetHeight.SetActive(false);
            PanelPlayer1Anim.Play("SlideIn");
		}
		else
		{
            PanelPlayer2.SetActive(true);
            PanelSetHeight.SetActive(false);
            PanelPlayer2Anim.Play("SlideIn");
		}

        // Lets the camera target begin following the run.
        cameraTarget.startCompeition = true;
    }

    public void IncreaseHeightPointerDown()
    {
        // One step happens at once; a hold longer than 1 s then repeats in Update until the
        // pointer lifts.
        increaseHeightTimer = 1;
        increaseHeight = true;
        if (currentHeight < maxHeight)
        {
            currentHeight += 0.1f;
        }

        SetBarHeight(currentHeight);
        SetHeightText();
        SetSweetPoint();
    }

    public void IncreaseHeightPointerUp()
    {
        increaseHeight = false;
    }

    public void DecreaseHeightPointerDown()
    {
        decreaseHeightTimer = 1;
        decreaseHeight = true;
        if (currentHeight > minHeight + 0.1f)
        {
            currentHeight -= 0.1f;
        }

        SetBarHeight(currentHeight);
        SetHeightText();
        SetSweetPoint();

    }

    public void DecreaseHeightPointerUp()
    {
        decreaseHeight = false;
    }

    public void SetHeightText()
    {
        // F2 keeps two decimals, so 6 shows as "6.00 m"; the same text also goes to the current
        // player's distance field.
        heightTextMesh.text = currentHeight.ToString("F2") + " m";

        if (!GameState.Is2PlayerGame)
        {
            distanceP1.text = currentHeight.ToString("F2") + " m";
        }
        else if(ResultHolder.Instance.P1Turn)
        {
            distanceP1.text = currentHeight.ToString("F2") + " m";
        }
        else
        {
            distanceP2.text = currentHeight.ToString("F2") + " m";
        }
    }

    public void SetSweetPoint()
    {
        // Not clamped here, unlike SetBarHeight; for example, 7 m gives 3 / 5.9 ≈ 0.51.
        float sweetPointNormalized = (currentHeight - minHeight) / (maxHeight - minHeight);

        JumpSliderP1.value = sweetPointNormalized;

    }

    public void SetBarHeight(float currentHeight)
    {
        float barCamNormalized = (currentHeight - minHeight) / (maxHeight - minHeight);

        // Clamped to 0 to 1 so the bar stays within its range; for example, 6 m gives 0.34 and a y
        // of about 0.368.
        if (barCamNormalized < 0 )
        { barCamNormalized = 0; }

        if (barCamNormalized > 1)
        { barCamNormalized = 1; }
        
        Debug.Log(barCamNormalized);

        // The bar moves between y 0.3 and 0.5; x and z stay.
        BarHolder.transform.position = new Vector3(BarHolder.transform.position.x, 0.3f + 0.2f * barCamNormalized, BarHolder.transform.position.z);


    }
}
