// Stand-in for Unity Analytics (an outside service, not available here): what sending an event answers.
namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }
}
