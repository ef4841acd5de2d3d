/*
 * Runs the hold phase of a weightlifting attempt, in which the player keeps two power bars up by
 * tapping until a countdown runs out. After the Hold UI animation has finished, each frame drains
 * both bars by a gravity value that grows every frame and drops back to its base on every tap,
 * counts the timer down and lights one signal lamp per elapsed second. Reaching zero time with the
 * right bar up moves the competition to Win; a bar running empty moves it to Lose03, after
 * recording which side failed for the lose animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MovementEffects;
using Random = UnityEngine.Random;

public class WeightliftingHoldUIState : IState
{
    public UIControllerWeightlifting uiController;

    private float timer;
    private int countTimerSignal;
    private float phaseTimer;
    private float currentGravityPower;
    private float powerPerTap;
    private float baseGravityPower;
    private bool canTap;
    private CompetitionControllerWeightlifting competitionController;
    private ButtonController leftButtonController;
    private ButtonController rightButtonController;
    private int lightsOnCounter;
    private float nextSignalTime;
    /// <summary>
    /// Fixed at 1.9 in OnEnter; scales every gravity drain alongside currentGravityPower.
    /// </summary>
    private float gravityMultiply;

    /// <summary>
    /// The state is a plain object made with new; this constructor only stores the controller
    /// passed in.
    /// </summary>
    public WeightliftingHoldUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnButtonClick()
    {
    }

    public void OnEnter()
    {
        uiController.animatorUI.Play("Hold");
        uiController.inputDetectorWeightLift.LeftArea.SetPressable();
        uiController.inputDetectorWeightLift.RightArea.SetPressable();
        uiController.LeftPowerSliderController.transform.GetChild(2).gameObject.SetActive(false);
        uiController.LeftPowerSliderController.transform.GetChild(3).gameObject.SetActive(true);
        uiController.RightPowerSliderController.transform.GetChild(2).gameObject.SetActive(false);
        uiController.RightPowerSliderController.transform.GetChild(3).gameObject.SetActive(true);
        competitionController = CompetitionControllerWeightlifting.Instance;
        phaseTimer = competitionController.HoldPhaseDuration;
        baseGravityPower = competitionController.BasicGravityPower;
        // Gravity starts at the increase factor times the phase-two multiplier, not at the base
        // value that taps reset it to.
        currentGravityPower = competitionController.GravityPowerIncreaseFactorConst *
                              competitionController.Phase2GravityPowerIncreaseMultiplier;
        powerPerTap = competitionController.PowerPerTap;

        for (int i = 0; i < uiController.Lights.transform.childCount; i++)
        {
            uiController.Lights.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                uiController.LightBase;
        }

        lightsOnCounter = 0;
        // The first lamp lights one second in: with a duration of 3, lamps come on as the timer
        // crosses 2, 1 and 0.
        nextSignalTime = phaseTimer - 1;
        canTap = false;
        uiController.VerticalBalanceSliderController.transform.parent.gameObject.SetActive(true);
        uiController.PlayPanel.SetActive(true);
        CompetitionControllerWeightlifting.Instance.SetCanTap(false);
        gravityMultiply = 1.9f;
        CompetitionControllerWeightlifting.Instance.weightliftPlayerUniversal.fart.gameObject.SetActive(true);
    }

    public void OnUpdate()
    {
        // Nothing happens while the Hold animation is still playing, so the timer and drain start
        // only once it has ended.
        if (!uiController.animatorUI.GetCurrentAnimatorStateInfo(0).IsName("Hold"))
        {
            if (uiController.RightPowerSliderController.value > 0)
            {
                if (phaseTimer > 0)
                {
                    // Tapping is enabled once the timer has moved below the full duration, that is
                    // from the second running frame on.
                    if (
                        !CompetitionControllerWeightlifting.Instance.GetCanTap() &&
                        phaseTimer < competitionController.HoldPhaseDuration)
                    {
                        CompetitionControllerWeightlifting.Instance.SetCanTap(true);
                    }

                    #region Gravity

                    uiController.RightPowerSliderController.value -=
                        currentGravityPower * gravityMultiply * Time.deltaTime;
                    // Gravity grows by a fixed amount each frame, not scaled by deltaTime, and
                    // grows again in the left-bar branch, so it rises twice per frame while both
                    // bars are up.
                    currentGravityPower += CompetitionControllerWeightlifting.Instance.GravityPowerIncreaseFactor;
                    phaseTimer -= Time.deltaTime;

                    #endregion

                    #region Time Signals
                    if (phaseTimer <= nextSignalTime)
                    {
                        TurnOnSingleLight();
                        // The mark moves down one second per lamp; at most one lamp lights per
                        // frame.
                        nextSignalTime--;
                    }

                    #endregion

                    // The balance slider shows the remaining hold time.
                    uiController.VerticalBalanceSliderController.value = phaseTimer;
                }
                else
                {
                    // Win is reached on the frame after time runs out, and only while the right
                    // bar is still up.
                    CompetitionControllerWeightlifting.Instance.ChangeToState(CompetitionControllerWeightlifting.Phase.Win);
                }
            }
            else
            {
                // The fail side is the lower bar; when the bars are equal, the left side is used. It is
                // set before the lose state reads it on entry.
                if (uiController.LeftPowerSliderController.value > uiController.RightPowerSliderController.value)
                {
                    uiController.SetLeftFailAnimation(false);
                }
                else
                {
                    uiController.SetLeftFailAnimation(true);
                }
                CompetitionControllerWeightlifting.Instance.ChangeToState(CompetitionControllerWeightlifting.Phase.Lose03);
            }

            if (uiController.LeftPowerSliderController.value > 0)
            {
                if (phaseTimer > 0)
                {
                    #region Gravity

                    uiController.LeftPowerSliderController.value -=
                        currentGravityPower * gravityMultiply * Time.deltaTime;
                    currentGravityPower += CompetitionControllerWeightlifting.Instance.GravityPowerIncreaseFactor;

                    #endregion

                }
            }
            // When both bars are down, the right-bar branch above has already failed the lift.
            else if (uiController.RightPowerSliderController.value > 0)
            {
                if (uiController.LeftPowerSliderController.value > uiController.RightPowerSliderController.value)
                {
                    uiController.SetLeftFailAnimation(false);
                }
                else
                {
                    uiController.SetLeftFailAnimation(true);
                }
                CompetitionControllerWeightlifting.Instance.ChangeToState(CompetitionControllerWeightlifting.Phase.Lose03);
            }
        }
    }

    public void OnExit()
    {
        uiController.VerticalBalanceSliderController.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Lights the next lamp in child order; Lights needs a child for each signal, or GetChild
    /// throws. The first two lamps play signal one, later ones signal two, and the lamp index goes
    /// to the FartEasterEgg before it is increased.
    /// </summary>
    public void TurnOnSingleLight()
    {
        uiController.Lights.transform.GetChild(lightsOnCounter).GetComponent<SpriteRenderer>().sprite =
            uiController.LightOk;
        if (lightsOnCounter < 2)
        {
            AudioController.Instance.PlayTimeSignalOne();
        }
        else
        {
            AudioController.Instance.PlayTimeSignalTwo();
        }
        CompetitionControllerWeightlifting.Instance.weightliftPlayerUniversal.fart.GetComponent<FartEasterEgg>().FartNow(lightsOnCounter);
        lightsOnCounter++;
    }

    /// <summary>
    /// Turns every lamp not yet lit, from lightsOnCounter to the end, to the fail sprite.
    /// </summary>
    public void TurnOnRedLights()
    {
        for (int i = lightsOnCounter; i < uiController.Lights.transform.childCount; i++)
        {
            uiController.Lights.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite =
                uiController.LightFail;
        }
    }

    /// <summary>
    /// A tap raises only the tapped bar but resets the gravity that drains both bars to its base
    /// value.
    /// </summary>
    public void OnButtonClick(bool isLeftButton)
    {
        if (isLeftButton)
        {
            uiController.LeftPowerSliderController.value += powerPerTap;
            currentGravityPower = baseGravityPower;
        }
        else
        {
            uiController.RightPowerSliderController.value += powerPerTap;
            currentGravityPower = baseGravityPower;
        }
    }
}
