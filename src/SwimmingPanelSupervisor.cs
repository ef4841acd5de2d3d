/*
 * Turns swipes on the swimming panel into speed boosts for the swimmer. ChangeBoosting(true)
 * starts a run and calls the panel's SetOnSwiping, and each OnSwipe then passes the player
 * controller a smaller bonus. The run ends after four swipes, or on a switch-off once at least one
 * swipe has counted.
 */
using UnityEngine;

public class SwimmingPanelSupervisor : MonoBehaviour
{
    public PlayerControllerSwimming50 playerController;
    private SwimmingSwipingPanelController slidingPanel;
    private bool isBoosting;
    private int numberOfGainedBoosts;

    private void Awake()
    {
        slidingPanel = GetComponentInChildren<SwimmingSwipingPanelController>();
        isBoosting = false;
        numberOfGainedBoosts = 0;
    }

    public void ChangeBoosting(bool doesBoostingWork)
    {
        if (doesBoostingWork)
        {
            if (!isBoosting)
            {
                slidingPanel.SetOnSwiping();
            }
            isBoosting = true;
        }
        else
        {
            // A switch-off before any swipe leaves the run state untouched.
            if (numberOfGainedBoosts > 0)
            {
                isBoosting = false;
                ResetPanel();
            }
        }
    }

    public void OnSwipe()
    {
        if (isBoosting)
        {
            numberOfGainedBoosts++;
            Debug.Log("Swiped boosts: " + numberOfGainedBoosts);
            playerController.OnSwipe(CalculateBoostBonus(numberOfGainedBoosts));
            if (numberOfGainedBoosts > 3)
            {
                ResetPanel();
            }
        }
    }

    private void ResetPanel()
    {
        Debug.Log("ResetPanel");
        slidingPanel.SetHighlighted();
        numberOfGainedBoosts = 0;
        isBoosting = false;
        slidingPanel.isInputBlocked = true;
        AudioController.Instance.PlaySwimSlide();
    }

    private float CalculateBoostBonus(int number)
    {
        // The bonus is 4 minus the swipe count, giving 3, 2, 1 and finally 0 on the fourth swipe,
        // which also resets the panel.
        var boost = 4f;
        for (var i = 0; i < number; i++)
        {
            boost -= 1f;
        }
        Debug.LogFormat("Calculated Boost Bonus = {0}", boost);
        return boost;
    }
}
