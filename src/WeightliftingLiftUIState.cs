/*
 * Runs the lift phase of a weightlifting attempt: a lift button and a countdown slider appear, and
 * pressing the button after the Lift UI animation has ended moves the competition to Hold, while
 * letting the timer reach zero moves it to Lose02. OnEnter sizes the slider's maximum from the
 * current weight and attaches the button's PointerDown listener, which OnExit clears.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MovementEffects;
using Random = UnityEngine.Random;

public class WeightliftingLiftUIState : IState
{
    public UIControllerWeightlifting uiController;

    private CompetitionControllerWeightlifting competitionController;
    private float phaseTimer;
    private bool canLift;

    public WeightliftingLiftUIState(UIControllerWeightlifting uiController)
    {
        this.uiController = uiController;
    }

    public void OnEnter()
    {
        canLift = false;
        competitionController = CompetitionControllerWeightlifting.Instance;
        // Read from the competition controller on each entry, so every attempt starts with the
        // full duration.
        phaseTimer = competitionController.LiftPhaseDuration;
        // This adds a new PointerDown listener every time the state is entered; OnExit removes it.
        uiController.CreateEventOnPointerDownForElement(uiController.LiftButton.gameObject, Lift);
        uiController.VerticalLiftSliderController.transform.parent.gameObject.SetActive(true);
        uiController.PlayPanel.SetActive(false);
        uiController.animatorUI.Play("Lift");
        uiController.LiftButton.gameObject.SetActive(true);
        float liftSliderValue;

        // Heavier weights get a smaller slider maximum: 80 gives 1, 120 gives 0.75, and anything
        // from 150 up gives 0.25.
        if (uiController.GetCurrentWeight() < 100f)
        {
            liftSliderValue = 1f;
        }
        else if (uiController.GetCurrentWeight() >= 100f && uiController.GetCurrentWeight() < 150f)
        {
            liftSliderValue = 0.75f;
        }
        else if (uiController.GetCurrentWeight() >= 100f && uiController.GetCurrentWeight() < 150f)
        {
            liftSliderValue = 0.5f;
        }
        else
        {
            liftSliderValue = 0.25f;
        }

        // The slider shows phaseTimer, so while the remaining time is above this maximum the bar
        // stays full.
        uiController.VerticalLiftSliderController.maxValue = liftSliderValue;
    }

    public void OnExit()
    {
        uiController.LiftButton.gameObject.SetActive(false);
        // Clears every trigger entry on the button, not only the one OnEnter added.
        uiController.LiftButton.GetComponent<EventTrigger>().triggers.Clear();
        uiController.VerticalLiftSliderController.transform.parent.gameObject.SetActive(false);
    }

    public void OnUpdate()
    {
        // The button is re-shown every frame while this state is current.
        uiController.LiftButton.gameObject.SetActive(true);

        if (!uiController.animatorUI.GetCurrentAnimatorStateInfo(0).IsName("Lift"))
        {
            canLift = true;
            if (phaseTimer > 0)
            {
                phaseTimer -= Time.deltaTime;
                uiController.VerticalLiftSliderController.value = phaseTimer;
            }
            else
            {
                competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Lose02);
            }
        }
        else
        {
            // Presses during the Lift animation are ignored because Lift checks this flag.
            canLift = false;
        }
    }

    public void Lift(BaseEventData baseEventData)
    {
        if (canLift)
        {
            competitionController.ChangeToState(CompetitionControllerWeightlifting.Phase.Hold);
        }
    }

    public void OnButtonClick(bool isLeftButton)
    {
    }
}
