// Stand-in for UnityEngine.Social (Unity's social API entry, not available here): answers through the active platform
// (PlayGamesPlatform.Activate makes Google Play Games the active one).
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}
