// Stand-in for Google Play Games (namespace GooglePlayGames), a sign-in and leaderboard service. Not
// the service: a local platform that signs in at once, keeps each leaderboard's best score and prints
// the lists it is asked to show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public ILocalUser localUser { get; } = new LocalUser();

        /// <summary>Makes this platform Social.Active, keeping one already active.</summary>
        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
            return (PlayGamesPlatform)Social.Active;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = best.TryGetValue(board, out var old) ? Math.Max(old, score) : score;
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboards:" + (best.Count == 0 ? " none" : ""));
            foreach (var board in best) Console.WriteLine("  " + board.Key + ": " + board.Value);
        }

        public void ShowAchievementsUI() => Console.WriteLine("achievements: none");

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback) => callback(true);
        }
    }
}
