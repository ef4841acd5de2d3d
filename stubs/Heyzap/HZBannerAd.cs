// Stand-in for the Heyzap ads SDK (an outside service, not available here): showing a banner only logs and tells the listener.
using UnityEngine;

namespace Heyzap
{
    public class HZBannerAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Debug.Log("Heyzap: showing a banner at " + options.Position);
            listener?.Invoke("show", "default");
        }
    }
}
