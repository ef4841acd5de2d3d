// Stand-in for the Google Play Games plugin (an outside service, not available here): sign-in always succeeds; scores and achievement progress are kept in social.json under persistentDataPath, and the UI calls print them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly LocalUser user = new LocalUser();

        private PlayGamesPlatform()
        {
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// The score reported last is kept: the game always reports its stored personal best, and
        /// whether lower or higher wins depends on the event, which a leaderboard id does not say.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            Records records = Load();
            records.leaderboards[board] = score;
            Save(records);
            callback?.Invoke(true);
        }

        /// <summary>
        /// Progress never goes back: the highest reported percentage is kept.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback?.Invoke(false);
                return;
            }
            Records records = Load();
            double old;
            if (!records.achievements.TryGetValue(achievementID, out old) || progress > old)
            {
                records.achievements[achievementID] = progress;
            }
            Save(records);
            callback?.Invoke(true);
        }

        /// <summary>
        /// Prints the recorded scores even when no one is signed in, unlike the plugin, which shows
        /// no leaderboard before sign-in.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            Records records = Load();
            if (records.leaderboards.Count == 0)
            {
                Console.WriteLine("Leaderboards: no scores recorded");
            }
            foreach (KeyValuePair<string, long> entry in records.leaderboards.OrderBy(e => e.Key, StringComparer.Ordinal))
            {
                Console.WriteLine("Leaderboard " + entry.Key + ": " + entry.Value);
            }
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            long score;
            if (Load().leaderboards.TryGetValue(leaderboardId, out score))
            {
                Console.WriteLine("Leaderboard " + leaderboardId + ": " + score);
            }
            else
            {
                Console.WriteLine("Leaderboard " + leaderboardId + ": no score recorded");
            }
        }

        /// <summary>
        /// Prints the recorded progress even when no one is signed in, unlike the plugin, which
        /// shows no achievements before sign-in.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Records records = Load();
            if (records.achievements.Count == 0)
            {
                Console.WriteLine("Achievements: no progress recorded");
            }
            foreach (KeyValuePair<string, double> entry in records.achievements.OrderBy(e => e.Key, StringComparer.Ordinal))
            {
                Console.WriteLine("Achievement " + entry.Key + ": " + entry.Value.ToString(CultureInfo.InvariantCulture) + "%");
            }
        }

        public void SignOut()
        {
            user.authenticated = false;
            Debug.Log("Play Games: signed out");
        }

        private static string RecordsPath
        {
            get { return Path.Combine(Application.persistentDataPath, "social.json"); }
        }

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        private static Records Load()
        {
            Records records = null;
            if (File.Exists(RecordsPath))
            {
                records = JsonSerializer.Deserialize<Records>(File.ReadAllText(RecordsPath), JsonOptions);
            }
            records = records ?? new Records();
            records.leaderboards = records.leaderboards ?? new Dictionary<string, long>();
            records.achievements = records.achievements ?? new Dictionary<string, double>();
            return records;
        }

        private static void Save(Records records)
        {
            File.WriteAllText(RecordsPath, JsonSerializer.Serialize(records, JsonOptions));
        }

        private class Records
        {
            public Dictionary<string, long> leaderboards = new Dictionary<string, long>();
            public Dictionary<string, double> achievements = new Dictionary<string, double>();
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            /// <summary>
            /// Signs in at once and answers true before returning.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Play Games: signed in");
                callback?.Invoke(true);
            }
        }
    }
}
