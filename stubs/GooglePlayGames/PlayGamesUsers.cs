// Stand-in for the Google Play Games plugin's user, score and achievement objects (an outside sign-in service).
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        /// <summary>
        /// The name and id are fixed in this stub; the plugin gives the signed-in player's own.
        /// </summary>
        public string userName { get { return "Player"; } }
        public string id { get { return "local_player"; } }
        public Texture2D image { get { return null; } }
        public bool authenticated { get; internal set; }
    }

    public class PlayGamesScore : IScore
    {
        public long value { get; internal set; }
        public string userID { get; internal set; }
        public int rank { get; internal set; }
        public string formattedValue { get { return value.ToString(); } }
    }

    public class PlayGamesAchievementDescription : IAchievementDescription
    {
        public string id { get; internal set; }
        public string title { get; internal set; }
        public Texture2D image { get { return null; } }
        public string achievedDescription { get; internal set; }
        public string unachievedDescription { get; internal set; }
        public int points { get; internal set; }
    }
}
