/*
 * Turns swipes on the rowing panel into speed boosts. ChangeBoosting(true) starts a run, and each
 * OnSwipe then hands the player controller a shrinking bonus. The run ends after four swipes, or
 * when boosting is switched off after at least one swipe.
 */
using UnityEngine;

public class RowingPanelSupervisor : MonoBehaviour
{
    public PlayerControllerRowing playerController;
    private RowingSwipingPanelController slidingPanel;
    private bool isBoosting;
    private int numberOfGainedBoosts;

    private void Awake()
    {
        slidingPanel = GetComponentInChildren<RowingSwipingPanelController>();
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
            // With no swipes gained, switching off leaves isBoosting as it was and does not reset
            // the panel.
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
        // Blocks further cell hiding on the panel until the pointer is lifted or leaves it.
        slidingPanel.isInputBlocked = true;
        AudioController.Instance.PlaySwimSlide();
    }

    private float CalculateBoostBonus(int number)
    {
        // The bonus is 4 minus the swipe count: 3, 2, 1, then 0 on the fourth swipe, which also
        // resets the panel.
        var boost = 4f;
        for (var i = 0; i < number; i++)
        {
            boost -= 1f;
        }
        Debug.LogFormat("Calculated Boost Bonus = {0}", boost);
        return boost;
    }
}
