// Stand-in for Unity's social API (UnityEngine.SocialPlatforms, not available here): the player signed in to the active platform.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}
