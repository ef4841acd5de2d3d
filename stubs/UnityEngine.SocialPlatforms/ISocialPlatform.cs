// Stand-in for Unity's social API (UnityEngine.SocialPlatforms, not available here): a platform that the static Social class passes its calls to.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}
