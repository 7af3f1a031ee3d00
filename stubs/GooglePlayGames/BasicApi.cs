// Stand-in for GooglePlayGames.BasicApi (Google Play Games plugin, an outside sign-in service): configuration and leaderboard types.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            /// <summary>
            /// The plugin's builder takes options; this one has none and builds an empty
            /// configuration.
            /// </summary>
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }

    public enum LeaderboardStart
    {
        TopScores
    }

    public enum LeaderboardCollection
    {
        Public,
        Social
    }

    public enum LeaderboardTimeSpan
    {
        AllTime
    }

    public class LeaderboardScoreData
    {
        public IScore[] Scores { get; private set; }

        public LeaderboardScoreData(IScore[] scores)
        {
            Scores = scores;
        }
    }
}
