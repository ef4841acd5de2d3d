/*
 * Weightlifting gag. Each time the object is enabled, it counts down a stored attempt counter, but
 * only for lifts at or above the player's best once mastery level 2 is reached. Every third such
 * lift picks signal 0 or 1 at random. FartNow plays the sound and animation only when its argument
 * matches that signal.
 */
using UnityEngine;

public class FartEasterEgg : MonoBehaviour
{
    int fartAttempt;
    int breakRecord;

    // 0 or 1 if fart has to show
    int signalNumber = -1;
    int chanceRangeMax = 5;

    void OnEnable()
    {
        GetFartAttempt();
        Debug.Log(fartAttempt);
        if (Prefs.GetMasteryLevel(Discipline.Weightlifting) >= 2 && CompetitionControllerWeightlifting.Instance.uiController.GetCurrentWeight() >= Prefs.GetBest(Discipline.Weightlifting))
        {
            // Example: stored 3 goes to 2, then 1, then 0. At 0 a signal is rolled and the counter
            // returns to 3 before it is saved.
            fartAttempt--;
            if (fartAttempt == 0)
            {
                // Integer Random.Range excludes the upper bound, so this gives 0 or 1. Until it
                // runs, the signal stays -1 and FartNow never matches.
                signalNumber = Random.Range(0, 2);
                fartAttempt = 3;
            }
        }
        SaveFartAttempt();
    }

    public void FartNow(int signalNumber)
    {
        if (this.signalNumber == signalNumber)
        {
            AudioController.Instance.FartPlay();
            GetComponent<Animator>().Play("FartShow");

        }
    }

    void GetFartAttempt()
    {
        if (PlayerPrefs.HasKey("FartAttempt"))
        {
            fartAttempt = PlayerPrefs.GetInt("FartAttempt");
        }
        else
        {
            // With no saved key the countdown starts at 3.
            fartAttempt = 3;
        }
    }
    void SaveFartAttempt()
    {
        PlayerPrefs.SetInt("FartAttempt", fartAttempt);
        PlayerPrefs.Save();
    }
}
