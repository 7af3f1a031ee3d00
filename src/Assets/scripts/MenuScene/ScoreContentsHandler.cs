/*
 * Fills a ten-row leaderboard list from Google Play Games. LoadScores asks for the top ten
 * all-time scores from the public or the social collection. Its callback writes each row's user id
 * and formatted time and blanks unused rows, then a second request loads profiles for those ids to
 * fill in names and pictures. OnLoadLeaderboardComplete is raised only after that profile step, so
 * listeners can chain another load. ResetScores fills the local player's own row from the social
 * user and the stored best record.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class ScoreContentsHandler : MonoBehaviour
{
    public delegate void OnLoadLeaderboardCompleteEvent();


    public ScoreHandler[] ScoresArray;
    public RectTransform rect;
    public ScoreHandler myScore;
    private float scaleY;
    private ILeaderboard leaderboard;


    public event OnLoadLeaderboardCompleteEvent OnLoadLeaderboardComplete;

    private void Awake()
    {
        // The ratio of the 16:9 aspect to the screen's aspect: 1920x1080 gives 1.0, and a 4:3
        // screen gives about 1.78 / 1.33 = 1.33.
        scaleY = 1.7777778f / ((float)Camera.main.pixelWidth / (float)Camera.main.pixelHeight);
        // The list is squashed by 1/scaleY while SetPosition grows row spacing and text by scaleY,
        // so on screen the rows keep their authored spacing and text height.
        rect.localScale = new Vector3(rect.localScale.x, rect.localScale.y / scaleY, rect.localScale.z);

        SetPosition();
    }

    private void SetPosition()
    {
        for (int i = 0; i < ScoresArray.Length; i++)
        {
            // Row i moves down by 35*i*scaleY local units. For example, row 2 at scaleY 1.33 moves
            // about 93 units, which the parent's 1/scaleY scale turns into 70 on screen.
            ScoresArray[i].rectTransform.anchoredPosition = new Vector2(ScoresArray[i].rectTransform.anchoredPosition.x, ScoresArray[i].rectTransform.anchoredPosition.y + -35 * i * scaleY);
            ScoresArray[i].SetScaleY(scaleY);
            // Rank labels are 1-based, so the first row reads "1".
            ScoresArray[i].ranking.text = (i + 1).ToString();
        }
    }

    public void ResetScores()
    {
        myScore.userName.text = Social.localUser.userName;
        myScore.userPicture.texture = Social.localUser.image;
        myScore.userPicture.texture = Social.localUser.image;
        myScore.scoreTxt.text = FormatedTimeToString(StageDataHandler.stageData.bestRecord);
    }

    public void LoadScores(string leaderboardID, bool isFriends = false)
    {
        if (isFriends)
        {
            PlayGamesPlatform.Instance.LoadScores(
                leaderboardID,
                LeaderboardStart.TopScores,
                10,
                LeaderboardCollection.Social,
                LeaderboardTimeSpan.AllTime,
                LoadScoreCompleteForAndroid);
        }
        else
        {
            PlayGamesPlatform.Instance.LoadScores(
                leaderboardID,
                LeaderboardStart.TopScores,
                10,
                LeaderboardCollection.Public,
                LeaderboardTimeSpan.AllTime,
                LoadScoreCompleteForAndroid);
        }
    }

    /// <summary>
    /// The raw score value is divided by 1000 before FormatedTimeToString reads it as seconds. Rows
    /// past the returned count are cleared so entries from an earlier load do not stay.
    /// </summary>
    private void LoadScoreCompleteForAndroid(LeaderboardScoreData targetData)
    {
        string[] ids = new string[targetData.Scores.Length];
        for (int i = 0; i < 10; i++)
        {
            if (targetData.Scores.Length > i)
            {
                ScoresArray[i].userScoreID = targetData.Scores[i].userID;
                ScoresArray[i].scoreTxt.text = FormatedTimeToString(targetData.Scores[i].value / 1000.0f);
                // The collected ids feed the profile request, whose callback finishes filling the
                // rows.
                ids[i] = targetData.Scores[i].userID;
            }
            else
            {
                ScoresArray[i].userScoreID = null;
                ScoresArray[i].scoreTxt.text = string.Empty;
                ScoresArray[i].userName.text = string.Empty;
                ScoresArray[i].userPicture.texture = null;
            }
        }
        LoadPicture(ids);
    }

    /// <summary>
    /// Fills rows from the ILeaderboard field using its preformatted values. It shows the local
    /// user's rank only when that user's score is above zero.
    /// </summary>
    private void LoadScoreComplete(bool result)
    {
        string[] ids = new string[leaderboard.scores.Length];
        for (int i = 0; i < 10; i++)
        {
            if (leaderboard.scores.Length > i)
            {
                ScoresArray[i].userScoreID = leaderboard.scores[i].userID;
                ScoresArray[i].scoreTxt.text = leaderboard.scores[i].formattedValue.ToString();
                ids[i] = leaderboard.scores[i].userID;
            }
        }
        LoadPicture(ids);


        if (leaderboard.localUserScore.value > 0)
        {
            myScore.ranking.text = leaderboard.localUserScore.rank.ToString();
        }
    }

    private void LoadPicture(string[] userIds)
    {
        PlayGamesPlatform.Instance.LoadUsers(userIds, LoadUserComplete);
    }

    /// <summary>
    /// Profiles are matched to rows by id, not by position, and a profile fills every row that
    /// carries its id. The completion event is raised after this, whether or not any match was
    /// found.
    /// </summary>
    private void LoadUserComplete(IUserProfile[] profiles)
    {
        for (int i = 0; i < profiles.Length; i++)
        {
            for (int j = 0; j < ScoresArray.Length; j++)
            {
                if (profiles[i].id == ScoresArray[j].userScoreID)
                {
                    ScoresArray[j].userPicture.texture = profiles[i].image;
                    ScoresArray[j].userName.text = profiles[i].userName;
                }
            }
        }

        OnLoadLeaderboardComplete?.Invoke();
    }

    /// <summary>
    /// Example: 83.456 gives intTime 83, which is 1 minute and 23 seconds. (int)(8345.6) = 8345,
    /// and 8345 % 100 = 45, so the result is "01:23.45".
    /// </summary>
    private string FormatedTimeToString(float value)
    {
        var intTime = Mathf.FloorToInt(value);
        var minutes = intTime / 60;
        var seconds = intTime % 60;
        var fraction = (int)(value * 100);
        fraction %= 100;
        return string.Format("{0:00}:{1:00}.{2:00}", minutes, seconds, fraction);
    }
}
