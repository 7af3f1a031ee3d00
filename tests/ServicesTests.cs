using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using FyberPlugin;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

[Collection("Engine")]
public class ServicesTests
{
    static LeaderboardScoreData Load(string board)
    {
        LeaderboardScoreData data = null;
        PlayGamesPlatform.Instance.LoadScores(board, LeaderboardStart.TopScores, 10, LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime, d => data = d);
        return data;
    }

    [Fact]
    public void ReportedScoreReachesItsBoardAndTheBestIsKept()
    {
        PlayGamesPlatform p = PlayGamesPlatform.Instance;
        p.ReportScore(5000, "test-board-a", null);
        p.ReportScore(3000, "test-board-a", null);
        p.ReportScore(9000, "test-board-b", null);

        IScore[] scores = Load("test-board-a").Scores;
        Assert.Single(scores);
        Assert.Equal(5000, scores[0].value);
        Assert.Equal(1, scores[0].rank);
        Assert.Equal(p.localUser.id, scores[0].userID);
        Assert.Empty(Load("test-board-none").Scores);

        p.ReportScore(7000, "test-board-a", null);
        Assert.Equal(7000, Load("test-board-a").Scores[0].value);
    }

    [Fact]
    public void SignInAnswersOnALaterFrame()
    {
        // MenuHandler.Awake signs in before AchievementHandler.Init sets GlobalData.achievement, which the answer uses.
        EngineHost.Reset();
        bool answered = false;
        PlayGamesPlatform.Instance.Authenticate(ok => answered = ok);
        Assert.False(answered);
        EngineHost.Frame();
        Assert.True(answered);
        Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
    }

    static string SourceDir([CallerFilePath] string path = null)
    {
        return Path.GetDirectoryName(path);
    }

    [Fact]
    public void AchievementsListEveryReportedIdAndKeepProgress()
    {
        IAchievementDescription[] descriptions = null;
        PlayGamesPlatform.Instance.LoadAchievementDescriptions(d => descriptions = d);
        // AchievementHandler stores points as progress: 100 or more would count as done on the first sign-in.
        Assert.All(descriptions, d => Assert.True(d.points < 100 && d.title.Length > 0, d.id));

        // Every id that src/ reports must be listed, or AchievementHandler.ReportAchievement drops it.
        HashSet<string> listed = new HashSet<string>(descriptions.Select(d => d.id));
        foreach (string file in Directory.GetFiles(Path.Combine(SourceDir(), "..", "src"), "*.cs", SearchOption.AllDirectories))
            foreach (Match m in Regex.Matches(File.ReadAllText(file), "ReportAchievement\\s*\\(\\s*\"(\\w+)\""))
                Assert.Contains(m.Groups[1].Value, listed);

        PlayGamesPlatform.Activate();
        PlayGamesPlatform.Instance.ReportProgress("ACHIEVEMENT_ID_STAGE_1", 100, null);
        TextWriter was = Console.Out;
        StringWriter shown = new StringWriter();
        Console.SetOut(shown);
        try { Social.ShowAchievementsUI(); }
        finally { Console.SetOut(was); }
        Assert.Contains("ACHIEVEMENT_ID_STAGE_1: 100%", shown.ToString());
    }

    [Fact]
    public void RewardedVideoIsAvailableAfterARequestAndFinishesWatched()
    {
        EngineHost.Reset();
        Ad ad = null;
        AdResult result = null;
        Action<Ad> available = a => ad = a;
        Action<AdResult> finished = r => result = r;
        FyberCallback.AdAvailable += available;
        FyberCallback.AdFinished += finished;
        try
        {
            RewardedVideoRequester.Create().Request();
            EngineHost.Frame();
            Assert.Equal(AdFormat.REWARDED_VIDEO, ad.AdFormat);

            // ADHandler.ShowRewardAd clears its ad and sets isGameEndAD after Start(): the end must come later.
            ad.Start();
            Assert.Null(result);
            EngineHost.Frame();
            Assert.Equal("CLOSE_FINISHED", result.Message);
            Assert.Equal(AdStatus.OK, result.Status);
            Assert.Equal(AdFormat.REWARDED_VIDEO, result.AdFormat);
        }
        finally
        {
            FyberCallback.AdAvailable -= available;
            FyberCallback.AdFinished -= finished;
        }
    }
}
