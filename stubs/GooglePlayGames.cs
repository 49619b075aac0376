// Stand-in for the Google Play Games plugin (sign-in, leaderboards, achievements): a local player
// signs in, and the scores and achievement progress it reports are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            /// <summary>
            /// Sign-in always succeeds at once here; the real plugin asks Google Play services, and
            /// sign-in there can fail.
            /// </summary>
            public void Authenticate(Action<bool> callback) { authenticated = true; Log("signed in"); callback(true); }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        public static bool DebugLogEnabled;
        LocalUser user = new LocalUser();
        Dictionary<string, long> scores = new Dictionary<string, long>();
        Dictionary<string, IAchievement> achievements = new Dictionary<string, IAchievement>();

        public ILocalUser localUser { get { return user; } }

        public static PlayGamesPlatform Activate()
        {
            Log("activated");
            PlayGamesPlatform p = new PlayGamesPlatform();
            Social.Active = p;
            return p;
        }

        static void Log(string s) { if (DebugLogEnabled) Debug.Log("PlayGames: " + s); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) scores[board] = score;
            Log(board + " score " + score);
            callback(user.authenticated);
        }

        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            if (user.authenticated) achievements[id] = new Achievement { id = id, percentCompleted = progress };
            Log(id + " at " + progress + "%");
            callback(user.authenticated);
        }

        public void LoadAchievements(Action<IAchievement[]> callback) { callback(achievements.Values.ToArray()); }
        /// <summary>
        /// This only writes the kept scores to the log; the real plugin opens the Play Games
        /// leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI() { foreach (KeyValuePair<string, long> s in scores) Debug.Log("Leaderboard " + s.Key + ": " + s.Value); }
        public void ShowAchievementsUI() { foreach (IAchievement a in achievements.Values) Debug.Log("Achievement " + a.id + ": " + a.percentCompleted + "%"); }
    }
}
