// Stand-in for Unity's social API contracts (UnityEngine.SocialPlatforms): the local user who
// signs in and the achievement record that UnityEngine.Social hands back.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }
}
