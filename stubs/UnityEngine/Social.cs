// Stand-in for Unity's Social API: it forwards to the active platform. Before one is set, it
// answers as a platform whose user never signs in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? (active = new SignedOut()); }
            set { active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        class SignedOut : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
            public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
            public void ShowLeaderboardUI() { Debug.Log("No social platform is active."); }
        }
    }
}
