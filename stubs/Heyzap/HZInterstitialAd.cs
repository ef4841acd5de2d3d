// Stand-in for the Heyzap ads SDK (an outside service, not available here): a fetched interstitial is ready on a later frame and plays at once when shown.
using MovementEffects;
using UnityEngine;

namespace Heyzap
{
    public class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static AdDisplayListener listener;
        private static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            Debug.Log("Heyzap: fetching an interstitial");
            Timing.CallDelayed(0f, () => available = true);
        }

        public static bool IsAvailable()
        {
            return available;
        }

        /// <summary>
        /// The ad is used up before the listener hears "show", so a fetch made there loads the next one.
        /// </summary>
        public static void Show()
        {
            if (!available)
            {
                Debug.Log("Heyzap: no interstitial to show");
                return;
            }
            available = false;
            System.Console.WriteLine("Ad: an interstitial plays");
            Tell("show");
            Tell("hide");
        }

        private static void Tell(string adState)
        {
            listener?.Invoke(adState, "default");
        }
    }
}
