/*
 * Wraps Google Play Games sign-in, leaderboards and achievements in static methods. Init
 * configures and activates the platform once per run and starts sign-in; a successful sign-in
 * calls GlobalData.achievement.ParsingAchivements. The UI methods do nothing and GetUserID returns
 * a default unless the local user is signed in. Score reporting returns early in the Windows
 * editor.
 */
using UnityEngine;

public class SocialHandler : MonoBehaviour {
    /// <summary>
    /// A static flag, so repeated Init calls, for example from several scenes, configure and sign
    /// in only once.
    /// </summary>
    static bool isInit = false;

    public static void Init()
    {
        if (isInit)
            return;
        isInit = true;

        // Builds the default client configuration with no extra options.
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();

        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();

        GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(AuthenticateHandler);

    }

	public static void CheckSocialConnect()
	{
		Debug.Log("localUser.authenticated : " +GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated);
		if(!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
		{
		}
	}
 
    static void AuthenticateHandler(bool success)
    {
        Debug.Log("localUser.authenticated : " +success);
        if(success == true)
        {
            GlobalData.achievement.ParsingAchivements();
        }
    }

    public static void ShowGameCenter()
    {
        Debug.Log(GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated);
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID_RANK");
        }
    }

    public static void ShowAchievement()
    {
        Debug.Log(GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated);
        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
    }

    public static void ReportGameCenter(int stageNum, float score)
    {
        Debug.Log("report score is : "+score);
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        string leaderBoardID = "YOUR_LEADERBOARD_ID_RANK";

        // Scores are sent as score times 1000, rounded to a whole number (12.3456 becomes 12346):
        // first to the overall board, then to the stage board.
        GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(System.Convert.ToInt64(score * 1000), leaderBoardID, ReportComplete);
        // Stage boards use a 1-based number, so stageNum 0 reports to LEADERBOARD_STAGE_1_ID.
        GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(System.Convert.ToInt64(score * 1000), "LEADERBOARD_STAGE_" + (stageNum + 1) + "_ID", ReportComplete);
    }

    public static string GetUserID()
    {
        // Returned when no user is signed in.
        string userID = "notLogin";

        if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            userID = GooglePlayGames.PlayGamesPlatform.Instance.localUser.id;
        }

        return userID;
    }

    public static void ReportComplete(bool result)
    {
        Debug.Log("report complete : "+ result);
    }

    /// <summary>
    /// Converts a value to hundredths as a whole number; for example, 1.234 becomes 123.
    /// </summary>
    static long FormatedTime(float value)
    {
        return System.Convert.ToInt64(value * 100);
    }

    public static void ResetLeaderBoards()
    {
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
    }
}
