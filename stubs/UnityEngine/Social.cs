// Stand-in for Unity's UnityEngine.Social and UnityEngine.SocialPlatforms.ILocalUser: the platform
// sign-in service. The local user signs in when asked; scores and achievement progress are logged,
// kept in Reports and answered with success; the leaderboard screen is only logged.
using System;
using System.Collections.Generic;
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
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social: local user signed in");
            if (callback != null) callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; private set; } = new LocalUser();
        public static List<string> Reports { get; } = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback) { Report("ReportScore(" + score + ", " + board + ")", callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report("ReportProgress(" + achievementID + ", " + progress + ")", callback); }
        public static void ShowLeaderboardUI() { Debug.Log("Social.ShowLeaderboardUI"); }

        static void Report(string call, Action<bool> callback)
        {
            Reports.Add(call);
            Debug.Log("Social: " + call);
            if (callback != null) callback(true);
        }

        internal static void Reset()
        {
            localUser = new LocalUser();
            Reports.Clear();
        }
    }
}
