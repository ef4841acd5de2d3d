/*
 * Runs the lifting phase. After a countdown and the power panel animation, both power bars drain
 * each frame under a gravity that keeps growing until the player taps. The player must push both
 * bars to 95 or more before the phase timer runs out. Taps arrive through OnButtonClick with a
 * flag for the left or right side. Reaching 95 on both bars moves the competition to Lift; running
 * out of time moves it to Lose01. Tuning values are read from the competition controller on each
 * entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// ToLift UI state for Wightlifting.
/// </summary>
public class WeightliftingToLiftUIState : IState
{
    public UIControllerWeightlifting uiController;

    private CompetitionControllerWeightlifting competitionController;
    private float currentGravityPower;
    private float baseGravityPower;
    private float powerPerTap;
    private float phaseTimer;
    private float countTimer;
    private int countTime;
    private bool rightSliderToLift;
    private bool leftSliderToLift;
    private bool canTap;
    private ButtonController leftButtonController;
    private ButtonController rightButtonController;

    public delegate void EventDelegate(BaseEventData baseEventData);

    public WeightliftingToLiftUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnEnter()
    {  
        uiController.animatorUI.Play("PowerPanel");
        uiController.inputDetectorWeightLift.Disable();
        uiController.inputDetectorWeightLift.LeftArea.SetPressable();
        uiController.inputDetectorWeightLift.RightArea.SetPressable();

        uiController.LeftPowerSliderController.transform.GetChild(2).gameObject.SetActive(true);
        uiController.LeftPowerSliderController.transform.GetChild(3).gameObject.SetActive(false);
        uiController.RightPowerSliderController.transform.GetChild(2).gameObject.SetActive(true);
        uiController.RightPowerSliderController.transform.GetChild(3).gameObject.SetActive(false);


        canTap = false;
        competitionController = CompetitionControllerWeightlifting.Instance;
        // Gravity starts from its base value on each entry. powerPerTap is the value the
        // set-weight state derived from the chosen weight.
        baseGravityPower = competitionController.BasicGravityPower;
        currentGravityPower = competitionController.BasicGravityPower;
        phaseTimer = competitionController.ToLiftPhaseDuration;
        powerPerTap = competitionController.PowerPerTap;
        uiController.VerticalPowerSliderController.transform.parent.gameObject.SetActive(true);
        // The countdown shows 4 for the first frame, then 3, 2 and 1 as the value drops, and ends
        // once it reaches 1 or less.
        countTimer = 4;
        uiController.VerticalPowerSliderController.value = 5;
        uiController.CountText.gameObject.SetActive(true);
        uiController.GetReadyText.gameObject.SetActive(true);
        uiController.ScoreBoardAttempt.gameObject.SetActive(false);
        uiController.ScoreBoardWeight.gameObject.SetActive(false);

        CompetitionControllerWeightlifting.Instance.SetCanTap(false);
    }

    public void OnUpdate()
    {
        if (countTimer > 1)
        {
            uiController.CountText.text = ((int)countTimer) + string.Empty;
            countTimer -= Time.deltaTime;
        }
        else
        {
            // The activeSelf check makes the swap from countdown to scoreboard happen only once.
            if(uiController.CountText.gameObject.activeSelf)
            {
                uiController.CountText.gameObject.SetActive(false);
                uiController.GetReadyText.gameObject.SetActive(false);
                uiController.ScoreBoardAttempt.gameObject.SetActive(true);
                uiController.ScoreBoardWeight.gameObject.SetActive(true);
            }
            // Draining waits until the UI animator has left its PowerPanel state, so the phase
            // timer does not run while the panel animates in.
            if (!uiController.animatorUI.GetCurrentAnimatorStateInfo(0).IsName("PowerPanel"))
            {

                if (!CompetitionControllerWeightlifting.Instance.GetCanTap())
                {
                    CompetitionControllerWeightlifting.Instance.SetCanTap(true);
                }

                if (phaseTimer > 0)
                {
                    uiController.RightPowerSliderController.value -= currentGravityPower * Time.deltaTime;
                    uiController.LeftPowerSliderController.value -= currentGravityPower * Time.deltaTime;
                    // Gravity grows by a fixed amount per frame rather than per second, so the
                    // longer the player goes without tapping, the faster the bars fall.
                    currentGravityPower += competitionController.GravityPowerIncreaseFactorConst;
                    phaseTimer -= Time.deltaTime;
                    uiController.VerticalPowerSliderController.value = phaseTimer;
                }
                else
                {
                    competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Lose01);
                }
            }
        }
    }

    public void OnExit()
    {
        uiController.VerticalPowerSliderController.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each tap adds powerPerTap to its own side's bar and resets gravity to its base value.
    /// Whichever side is tapped, the check needs both bars at 95 or more.
    /// </summary>
    public void OnButtonClick(bool isLeftButton)
    {
        if (isLeftButton)
        {
            uiController.LeftPowerSliderController.value += powerPerTap;
            currentGravityPower = baseGravityPower;
            if(uiController.LeftPowerSliderController.value >= 95 && uiController.RightPowerSliderController.value >= 95)
            {
                competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Lift);
            }
        }
        else
        {
            uiController.RightPowerSliderController.value += powerPerTap;
            currentGravityPower = baseGravityPower;
            Debug.Log(currentGravityPower);
            if (uiController.RightPowerSliderController.value >= 95 && uiController.LeftPowerSliderController.value >= 95)
            {
                competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Lift);
            }
        }
    }
}
