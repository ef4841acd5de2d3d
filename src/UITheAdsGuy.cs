/*
 * Decides whether to show the rewarded-ad character v2 and handles its request popup and reward.
 * Init keeps a persisted GamesToRewarded count and shows v2 only once it reaches
 * AdsController.REWARDED_EVERY and a rewarded video is ready, then zeroes it; RewardPlayer closes
 * the popup, plays the reward animations and grants experience through the game-over UI.
 */
using TMPro;
using UnityEngine;

public class UITheAdsGuy : MonoBehaviour
{
    public static UITheAdsGuy Instance;

    public GameObject v1;
    public GameObject v2;
    public GameObject requestPopUp;
    public TextMeshProUGUI requestText;
    public string[] requestStrings;

    void Awake()
    {
        Instance = this;
        v1.SetActive(false);
        v2.SetActive(false);
    }

    public bool Init(bool isTechnical)
    {
        if (AdsController.Instance == null) return false;

        // Below level 2 it returns before counting, so those games add nothing.
        if (Prefs.GetInt("Level") < 2)
            return false;

        if (ResourcesHolder.Instance.GetDisciplineData(GameState.CurrentDiscipline).isTechnical)
        {
            // A technical discipline adds 3 to the count, any other adds 1.
            Prefs.AddInt("GamesToRewarded", 3);
        }
        else
            Prefs.AddInt("GamesToRewarded", 1);

        // The count builds up across games and is zeroed only when the character is shown.
        if (Prefs.GetInt("GamesToRewarded") < AdsController.REWARDED_EVERY)
        {
            Debug.Log("Rewarded guy will not show because you need to play more games");
            return false;
        }

        if (AdsController.Instance.IsRewardedAvailable())
        {
            v2.SetActive(true);

            v2.GetComponent<Animator>().SetTrigger("Show");
            Prefs.SetInt("GamesToRewarded", 0);
            return true;
        }
        else
        {
            v1.SetActive(false);
            v2.SetActive(false);
            // With no video ready the count stays, so the next game checks again while a video is
            // requested.
            AdsController.Instance.LoadRewardedVideo();
            Debug.Log("Rewarded guy will not show because there is no rewarded video available.");
            return false;
        }
    }

    public void ButtonAdsGuyV1()
    {
        if (AdsController.Instance == null) return;

        AdsController.Instance.ShowRewardedVideo();
    }

    public void ButtonAdsGuyV2()
    {
        if (!requestPopUp.activeSelf)
            ShowRequestPopUp();
    }

    public void ButtonWatchAdFromPopUp()
    {
        AdsController.Instance.ShowRewardedVideo();
    }

    void ShowRequestPopUp()
    {
        Debug.Log("Request to watch ad popup here");
        v2.GetComponent<Animator>().SetTrigger("PopUpShow");
        requestPopUp.SetActive(true);
        // requestStrings needs at least one entry; an empty array makes index 0 out of range.
        requestText.text = requestStrings[Random.Range(0, requestStrings.Length)];
    }

    void HideRequestPopUp()
    {
        requestPopUp.SetActive(false);
        v2.GetComponent<Animator>().SetTrigger("PopUpHide");
    }

    public void RewardPlayer(int expAmount = 0)
    {
        HideRequestPopUp();
        v1.GetComponent<Animator>().SetTrigger("Reward");
        // Clears the PopUpHide trigger HideRequestPopUp just set, leaving only Reward pending on
        // v2.
        v2.GetComponent<Animator>().ResetTrigger("PopUpHide");
        v2.GetComponent<Animator>().SetTrigger("Reward");
        // Zero, the default, means AdsController.EXPERIENCE_REWARD.
        if (expAmount == 0)
            GameOver.Instance.uiGameOver.AdGuyRewardExp(AdsController.EXPERIENCE_REWARD);
        else
            GameOver.Instance.uiGameOver.AdGuyRewardExp(expAmount);
    }

    public bool IsAdsGuyActive()
    {
        if (v1.activeSelf || v2.activeSelf)
            return true;

        return false;
    }

    public void ButtonCloseRequestPopUp()
    {
        HideRequestPopUp();
    }
}
