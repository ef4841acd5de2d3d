/*
 * Debug overlay that refreshes two labels once per second, one with the stored
 * games-to-interstitial count and one with the ad controller's time to the next interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class DebugInterstitialTest : MonoBehaviour
{
    public TextMeshProUGUI gamesTo;
    public TextMeshProUGUI timeTo;
    // Start is called before the first frame update
    void Start()
    {
        // Starts with no delay and repeats every 1 s. The method is looked up by its string name.
        InvokeRepeating("UpdateTexts", 0f, 1f);
    }

    public void UpdateTexts()
    {
        gamesTo.text = Prefs.GetInt("GamesToInterstitial").ToString();
        timeTo.text = AdsController.Instance.DebugGetTimeToInter().ToString();
    }
}
