// Stand-in for UnityEngine.SocialPlatforms (Unity's social API interfaces, not available here): the members the game reads.
namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's interface also declares sign-in, score and achievement calls; this one keeps only
    /// these two members.
    /// </summary>
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
    }

    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; }
        string title { get; }
        Texture2D image { get; }
        string achievedDescription { get; }
        string unachievedDescription { get; }
        int points { get; }
    }

    public interface IScore
    {
        long value { get; }
        string formattedValue { get; }
        string userID { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        IScore localUserScore { get; }
        IScore[] scores { get; }
    }
}
