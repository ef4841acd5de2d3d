// Stand-in for the Heyzap ads SDK (an outside service, not available here): starting the SDK and its debug tools only log.
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int flags)
        {
            Debug.Log("Heyzap: started for publisher " + publisherId + " with flags " + flags);
        }

        public static void ShowDebugLogs()
        {
            Debug.Log("Heyzap: debug logs on");
        }

        public static void ShowThirdPartyDebugLogs()
        {
            Debug.Log("Heyzap: third-party debug logs on");
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: the mediation test suite is not available here");
        }
    }
}
