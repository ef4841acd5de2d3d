// Stand-in for the Heyzap ads SDK (an outside service, not available here): a fetched rewarded video is ready on a later frame and is watched to the end at once when shown.
using MovementEffects;
using UnityEngine;

namespace Heyzap
{
    public class HZIncentivizedAd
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
            Debug.Log("Heyzap: fetching a rewarded video");
            Timing.CallDelayed(0f, () => available = true);
        }

        public static bool IsAvailable()
        {
            return available;
        }

        /// <summary>
        /// The video is used up before the listener hears "show", so a fetch made there loads the next one.
        /// </summary>
        public static void Show()
        {
            if (!available)
            {
                Debug.Log("Heyzap: no rewarded video to show");
                return;
            }
            available = false;
            System.Console.WriteLine("Ad: a rewarded video plays");
            Tell("show");
            Tell("incentivized_result_complete");
            Tell("hide");
        }

        private static void Tell(string adState)
        {
            listener?.Invoke(adState, "default");
        }
    }
}
