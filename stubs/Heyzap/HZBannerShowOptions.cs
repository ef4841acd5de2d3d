// Stand-in for the Heyzap ads SDK (an outside service, not available here): where a banner goes.
namespace Heyzap
{
    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";

        public string Position = POSITION_BOTTOM;
    }
}
