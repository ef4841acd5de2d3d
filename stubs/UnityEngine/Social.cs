// Stand-in for Unity's Social class (the engine is not rebuilt here): passes every call to the active platform, which a plugin sets.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active; }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Platform.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Platform.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Platform.ReportProgress(achievementID, progress, callback);
        }

        private static ISocialPlatform Platform
        {
            get
            {
                if (active == null)
                {
                    throw new InvalidOperationException("No social platform is active");
                }
                return active;
            }
        }
    }
}
