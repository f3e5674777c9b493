// Stand-in for Google Play Games (a sign-in and leaderboard service, not rebuilt): it signs in a
// local player and keeps each leaderboard's best score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        /// <summary>Makes Play Games the Social.Active platform.</summary>
        public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        /// <summary>Keeps the best score of each leaderboard; fails unless signed in.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board) => Console.WriteLine("Leaderboard " + board + ": " + best.GetValueOrDefault(board));
    }
}
