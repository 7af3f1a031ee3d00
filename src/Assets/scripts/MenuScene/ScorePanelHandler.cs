/*
 * Drives a panel with world and friends leaderboards for one stage. LoadScores maps the stage
 * index to a leaderboard id and starts the world load. Only when that load reports completion does
 * the friends load start for the same id. The panel also resets both lists' own-score rows and
 * scroll positions, and tints the ranking background of every collected row.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class ScorePanelHandler : MonoBehaviour
{
    public ScoreContentsHandler worldScores;
    public ScoreContentsHandler friendsScore;
    public ScoreHandler worldMe;
    public ScoreHandler friendsMe;
    public RectTransform rectTransform;
    public ScrollRect worldScrollRect;
    public ScrollRect friendsScrollRect;
    private ScoreHandler[] scoreHandlers;
    private string leaderboardID;


    private void Awake()
    {
        // GetComponentsInChildren runs once here and by default takes only active children, so
        // SetColor tints just the rows present and active at Awake.
        scoreHandlers = GetComponentsInChildren<ScoreHandler>();
    }


    public void LoadScores(int stageNum)
    {
        // Indexes 0 to 3 each pick their stage's leaderboard id. Any other value falls back to the
        // first stage's id.
        if(stageNum == 0)
        {
            leaderboardID = "LEADERBOARD_STAGE_1_ID";
        }
        else if(stageNum == 1)
        {
            leaderboardID = "LEADERBOARD_STAGE_2_ID";
        }
        else if(stageNum == 2)
        {
            leaderboardID = "LEADERBOARD_STAGE_3_ID";
        }
        else if(stageNum == 3)
        {
            leaderboardID = "LEADERBOARD_STAGE_4_ID";
        }
        else
        {
            leaderboardID = "LEADERBOARD_STAGE_1_ID";
        }

        // The handler unsubscribes itself on its first call, so each completed world load starts
        // one friends load.
        worldScores.OnLoadLeaderboardComplete += OnLeaderboardComplete;
        worldScores.LoadScores(leaderboardID);
    }

    public void ResetScores()
    {
        worldScores.ResetScores();
        friendsScore.ResetScores();
    }

    private void OnLeaderboardComplete()
    {
        worldScores.OnLoadLeaderboardComplete -= OnLeaderboardComplete;
        friendsScore.LoadScores(leaderboardID, true);
    }

    public void ResetScrollRects()
    {
        // A value of 1 is the top of a vertical ScrollRect.
        worldScrollRect.verticalNormalizedPosition = 1.0f;
        friendsScrollRect.verticalNormalizedPosition = 1.0f;
    }

    public void SetColor(Color32 targetColor)
    {
        for(int i = 0; i < scoreHandlers.Length; i++)
        {
            scoreHandlers[i].rankingBg.color = targetColor;
        }
    }
}
