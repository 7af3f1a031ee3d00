// Stand-in for GooglePlayGames.PlayGamesPlatform (Google Play Games plugin, an outside sign-in service): signs in a
// local player, reads the achievement list from GooglePlayGames/achievements.json beside the build, keeps reported
// progress and the best score per leaderboard in memory, and prints them for the Show*UI views. No network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                    instance = new PlayGamesPlatform();
                return instance;
            }
        }

        // achievement id -> reported progress (percent)
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        // leaderboard id -> kept scores (one per user, the best)
        readonly Dictionary<string, List<PlayGamesScore>> boards = new Dictionary<string, List<PlayGamesScore>>();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public ILocalUser localUser
        {
            get { return user; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            // The configuration is ignored in this stub, whereas the plugin builds its client from
            // it.
            if (instance == null)
                instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        // The sign-in answers on a later frame, as the service does.
        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds here, whereas the plugin can answer false when the player
            // cannot be signed in.
            EngineHost.Post(() =>
            {
                user.authenticated = true;
                callback(true);
            });
        }

        public void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "GooglePlayGames", "achievements.json");
            List<IAchievementDescription> descriptions = new List<IAchievementDescription>();
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                foreach (JsonElement e in doc.RootElement.GetProperty("achievements").EnumerateArray())
                {
                    string text = e.GetProperty("description").GetString();
                    descriptions.Add(new PlayGamesAchievementDescription
                    {
                        id = e.GetProperty("id").GetString(),
                        title = e.GetProperty("title").GetString(),
                        achievedDescription = text,
                        unachievedDescription = text,
                        points = e.GetProperty("points").GetInt32()
                    });
                }
            }
            callback(descriptions.ToArray());
        }

        public void ReportProgress(string achievementID, double progressDone, Action<bool> callback)
        {
            double kept;
            if (!progress.TryGetValue(achievementID, out kept) || progressDone > kept)
                progress[achievementID] = progressDone;
            if (callback != null)
                callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            List<PlayGamesScore> scores;
            if (!boards.TryGetValue(board, out scores))
                boards[board] = scores = new List<PlayGamesScore>();
            PlayGamesScore mine = scores.Find(s => s.userID == user.id);
            if (mine == null)
                scores.Add(new PlayGamesScore { userID = user.id, value = score });
            else if (score > mine.value)
                mine.value = score;
            if (callback != null)
                callback(true);
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            // Start, collection and time span are ignored here, so rows always come from the top
            // of the board; the plugin can also centre the rows on the player or filter them by
            // period and collection.
            callback(new LeaderboardScoreData(Ranked(leaderboardId).Take(rowCount).ToArray()));
        }

        public void LoadUsers(string[] userIds, Action<IUserProfile[]> callback)
        {
            // Any ids give back only the local user, unlike the plugin, which loads the profiles
            // that were asked for.
            callback(new IUserProfile[] { user });
        }

        public void ShowAchievementsUI()
        {
            if (progress.Count == 0)
                Console.WriteLine("[GooglePlayGames] achievements: none reported");
            foreach (KeyValuePair<string, double> p in progress)
                Console.WriteLine("[GooglePlayGames] achievement " + p.Key + ": " + p.Value + "%");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            List<PlayGamesScore> scores = Ranked(leaderboardId);
            if (scores.Count == 0)
                Console.WriteLine("[GooglePlayGames] leaderboard " + leaderboardId + ": no scores");
            foreach (PlayGamesScore s in scores)
                Console.WriteLine("[GooglePlayGames] leaderboard " + leaderboardId + ": #" + s.rank + " user " + s.userID + " " + s.value);
        }

        // The kept scores of a board, best first, with their ranks.
        List<PlayGamesScore> Ranked(string board)
        {
            List<PlayGamesScore> scores;
            if (!boards.TryGetValue(board, out scores))
                return new List<PlayGamesScore>();
            List<PlayGamesScore> ranked = scores.OrderByDescending(s => s.value).ToList();
            for (int i = 0; i < ranked.Count; i++)
                ranked[i].rank = i + 1;
            return ranked;
        }
    }
}
