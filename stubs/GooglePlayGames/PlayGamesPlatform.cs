// Stand-in for the Google Play Games sign-in and leaderboard service: its user always signs in,
// each leaderboard keeps its best score while signed in, and the leaderboard UI is a log of the
// boards.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        bool signedIn;

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (signedIn && (!bestScores.TryGetValue(board, out best) || score > best))
            {
                bestScores[board] = score;
            }
            callback(signedIn);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards: " + (bestScores.Count == 0 ? "no scores" : string.Join(", ", bestScores)));
        }

        public void SignOut() { signedIn = false; }

        internal static void Reset() { instance = null; }
    }
}
