// Stand-in for Unity's UnityEngine.Social and UnityEngine.SocialPlatforms.ILocalUser: the platform
// sign-in service, answering that nobody is signed in. Callbacks run at once with false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    internal class LocalUser : ILocalUser
    {
        public bool authenticated { get { return false; } }
        public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
        public static void ShowLeaderboardUI() { Debug.Log("Social.ShowLeaderboardUI: not signed in"); }
        public static void ShowAchievementsUI() { Debug.Log("Social.ShowAchievementsUI: not signed in"); }
    }
}
