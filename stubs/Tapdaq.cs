// Stand-in for the Tapdaq ads SDK, old API of static events (an outside service, not available here): once started it reports a ready interstitial on a later frame; showing plays it at once.
using System;
using MovementEffects;
using UnityEngine;

public class Tapdaq
{
    private static Action<string> availableListeners;
    private static bool ready;

    /// <summary>
    /// The SDK starts when the first listener comes; on a later frame it tells every listener
    /// that an interstitial is ready, with the screen orientation ("0" portrait, "1" landscape).
    /// </summary>
    public static event Action<string> hasInterstitialsAvailableForOrientation
    {
        add
        {
            availableListeners += value;
            Announce();
        }
        remove
        {
            availableListeners -= value;
        }
    }

    public static event Action didCloseInterstitial;

    public static void ShowInterstitial()
    {
        if (!ready)
        {
            Debug.Log("Tapdaq: no interstitial to show");
            return;
        }
        ready = false;
        System.Console.WriteLine("Ad: an interstitial plays");
        didCloseInterstitial?.Invoke();
        // The next interstitial loads and is reported on a later frame.
        Announce();
    }

    private static void Announce()
    {
        Timing.CallDelayed(0f, () =>
        {
            ready = true;
            availableListeners?.Invoke(Screen.width < Screen.height ? "0" : "1");
        });
    }
}
