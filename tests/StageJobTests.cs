// Jobs 6 (play a stage) and 7 (result) from the player, and the rules they rest on: hits through
// BulletHandler.OnTriggerEnter2D, level walls unlocking the next stage, pause.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Shares the Engine collection with the other test classes, so none of them runs at the same time.
/// </summary>
[Collection("Engine")]
public class StageJobTests
{
    // A returning player (tutorials seen) with `gold`, in scene "stage"+stage after the menu's own taps.
    static void StartStage(int stage, int gold = 0, int progress = 0, int unplayedTutorial = -1)
    {
        // Each call restarts the player on a fresh prefs file through MenuJobTests.NewStart.
        MenuJobTests.NewStart(Path.Combine(Path.GetTempPath(), "stage-job-" + Guid.NewGuid().ToString("N") + ".prefs"));
        // Marks all 16 tutorials as played except unplayedTutorial; the default −1 matches no
        // index, so all are marked.
        for (int i = 0; i < 16; i++) if (i != unplayedTutorial) GlobalDataHandler.SetPlayedTutorial(i);
        // Gold and progress are saved before the menu taps, so the chosen stage can be opened and
        // paid for.
        GlobalDataHandler.SetTotalGold(gold);
        GlobalDataHandler.SetProgressStage(progress);
        Run("wait 3", "click IntroHandler.EndIntro", "wait 2", "click MenuHandler.OnButtonClick " + stage, "wait 1",
            "click MenuHandler.OnStartButton", "wait 5");
        Assert.Equal("stage" + stage, EngineHost.currentScene);
    }

    /// <summary>
    /// Checks each command's output on its own and only for "error:" and "Exception:" with their
    /// colons, a looser test than MenuJobTests.Do.
    /// </summary>
    static string Run(params string[] lines)
    {
        string all = "";
        foreach (string l in lines)
        {
            string o = PlayerApp.Execute(l);
            Assert.DoesNotContain("error:", o);
            Assert.DoesNotContain("Exception:", o);
            all += o;
        }
        return all;
    }

    static void Throw()
    {
        // Two fire taps a second apart must leave the stone flying.
        Run("click GameHandler.fire", "wait 1", "click GameHandler.fire", "wait 1");
        Assert.Equal(GameStatus.FLY, GlobalData.currentStageStatus);
    }

    [Fact]
    public void Job6_TheStoneFliesBouncesAndTheRunEndsWithADistance()
    {
        StartStage(0);
        Assert.Equal(GameStatus.READY, GlobalData.currentStageStatus);
        Throw();
        // After the throw the scroll speed is above 0.5 and the distance keeps growing.
        Assert.True(GlobalData.scrollSpeed > 0.5f);
        float flown = GlobalData.timer.totalDistance;
        Run("wait 2");
        Assert.True(GlobalData.timer.totalDistance > flown);
        Assert.True(GlobalData.distance > 0);
        // Thirty seconds later the run has ended: scrolling stopped, and the distance text, ending
        // in km, shown in the time panel.
        string screen = Run("wait 30", "show");
        Assert.Equal(GameStatus.FLY_END, GlobalData.currentStageStatus);
        Assert.Equal(0f, GlobalData.scrollSpeed);
        Assert.True(GlobalData.timer.totalDistance > flown);
        Assert.Contains("Canvas/Top/TimePanel/Distance: " + GlobalData.timer.timeText.text, screen);
        Assert.EndsWith("km", GlobalData.timer.timeText.text);
    }

    [Fact]
    public void Job7_ResultSavesTheRecordAndGivesTheGoldOnceOrTwiceAfterTheAd()
    {
        StartStage(0, gold: 500);
        Throw();
        GlobalData.goldUI.SetCoin(GlobalData.bullet.transform.position, 2);     // a soldier's coins
        Run("wait 30");
        // The flown distance becomes stage 0's best record, in memory and under
        // stage0Data_bestRecord, while stage 1's stays 0.
        float record = GlobalData.timer.totalDistance;
        Assert.True(record > 0);
        Assert.Equal(record, StageDataHandler.stageData.bestRecord);
        Assert.Equal(record, PlayerPrefs.GetFloat("stage0Data_bestRecord"));
        Assert.Equal(0, PlayerPrefs.GetFloat("stage1Data_bestRecord"));
        int earned = GlobalData.goldUI.goldNum;
        Assert.True(earned >= 2);
        // The bar shows the progress as a percentage with two decimals: p × 100 × 100, rounded,
        // then divided by 100; for p = 0.2567 that is 2567 → 25.67%.
        Assert.Contains("Canvas/ProgressBar0/Percent: " + Mathf.Round(100 * GlobalData.progressUI.currentProgressNum * 100) / 100 + "%", Run("wait 3", "show"));
        // Declining the ad pays the earned gold once: 500 + earned, also saved under
        // GlobalData_totalGold.
        Run("click EarnGoldPanelHandler.OnNoADClick", "wait 2");
        Assert.Equal(500 + earned, GlobalData.totalGold);
        Assert.Equal(500 + earned, PlayerPrefs.GetInt("GlobalData_totalGold"));

        // Restart reloads stage 0 with no result text left over.
        Run("click StageUIHandler.Restart", "wait 4");
        Assert.Equal("stage0", EngineHost.currentScene);
        Assert.DoesNotContain("Result/Text", Run("show"));
        Throw();
        // Pausing and resuming mid-flight must not stop the run from ending and paying.
        Run("key Escape", "wait 0.5");
        Assert.True(GlobalData.isPause);
        Run("click PausePanelHandler.OnPause");
        GlobalData.goldUI.SetCoin(GlobalData.bullet.transform.position, 2);
        // Watching the ad to its end pays the second run's gold twice.
        Run("wait 30", "wait 3", "click EarnGoldPanelHandler.OnADClick", "wait 3");
        Assert.Equal(500 + earned + 2 * GlobalData.goldUI.goldNum, GlobalData.totalGold);
        int gold = GlobalData.totalGold;
        Run("click StageUIHandler.Restart", "wait 4");
        Throw();
        GlobalData.goldUI.SetCoin(GlobalData.bullet.transform.position, 2);
        FyberPlugin.Ad.closeMessage = "CLOSE_ABORTED";                            // the ad is closed before its end
        // The finally puts the finished message back so later tests see ads end normally.
        try { Run("wait 30", "wait 3", "click EarnGoldPanelHandler.OnADClick", "wait 3"); }
        finally { FyberPlugin.Ad.closeMessage = "CLOSE_FINISHED"; }
        // An ad closed early pays the gold only once.
        Assert.Equal(gold + GlobalData.goldUI.goldNum, GlobalData.totalGold);
        // BackToMenu returns to the menu scene, where stage 0 can be selected again.
        Run("click StageUIHandler.BackToMenu", "wait 4", "click MenuHandler.OnButtonClick 0", "wait 1");
        Assert.Equal("menu", EngineHost.currentScene);
        Assert.Equal(MenuStatus.SELECT, GlobalData.currentMenuStatus);
    }

    [Fact]
    public void Job17_ARunReachesSwayAsStageStartEndAndRewardEvents()
    {
        // Sway.events is kept across tests, so only events added after this count are read.
        int before = Sway.events.Count;
        StartStage(0);
        Throw();
        Run("wait 30", "wait 3", "click EarnGoldPanelHandler.OnNoADClick", "wait 2");
        // Each event reads as its kind and name, such as "event stage_beg".
        string[] tracked = Sway.events.Skip(before).Select(e => e.kind + " " + e.name).ToArray();
        Assert.Contains("event stage_beg", tracked);
        Assert.Contains("timed end stage_end", tracked);
        Assert.Contains("event stage_reward", tracked);
        // The analytics server address must contain "live".
        Assert.Contains("live", Sway.serverURL);
    }

    [Fact]
    public void HitsThroughOnTriggerEnter2DGiveTheirEffect()
    {
        StartStage(0);
        Throw();
        BulletHandler bullet = GlobalData.bullet;
        int gold = GlobalData.goldUI.goldNum;

        bullet._ySpeed = -0.1f;                                                  // falling onto a soldier
        GameObject soldier = Place("Soldier", bullet.transform.position);
        Run("wait 0.1");
        Assert.True(soldier.GetComponent<SoldierHandler>().isHit);
        // A soldier hit adds 2 coins.
        Assert.Equal(gold + 2, GlobalData.goldUI.goldNum);

        bullet._ySpeed = -0.1f;                                                  // a fire potion porter
        GameObject porter = Place("Supply_fire", bullet.transform.position);
        Run("wait 0.1");
        Assert.True(porter.GetComponent<SupplyHandler>().isHit);
        // A fire porter hit attaches a fire effect to the stone.
        Assert.NotNull(bullet.GetComponentInChildren<FireEffectHandler>());
        Assert.Equal(0.2f, Time.timeScale);                                      // the hit's slow motion, for its 0.2 s
        // 0.6 seconds later time is at normal speed again and the maximum step is back at 1/3
        // second.
        Run("wait 0.6");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f / 3f, Time.maximumDeltaTime, 4);
    }

    [Fact]
    public void Job13_PausedInAStageTheSettingsSwitchTheStageEffectsAndSound()
    {
        StartStage(0);
        Throw();
        // The stage's first graphics object is what the graphics switch turns off and on.
        GameObject glow = ((Stage0Handler)GlobalData.stage).graphics[0];
        Run("click PausePanelHandler.OnPause", "click SettingPanelHandler.Show", "wait 1", "click GraphicControlHandler.OnClick", "click SoundControlHandler.OnClick");
        Assert.False(glow.activeSelf);
        Assert.False(GlobalDataHandler.GetGraphicEnable());
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("LowHigh: low", Run("wait 1", "show"));
        // Flipping both again brings back the glow and full volume 1.
        Run("click GraphicControlHandler.OnClick", "click SoundControlHandler.OnClick");
        Assert.True(glow.activeSelf);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void Job14_AFirePotionShowsTutorial13InThePhonesLanguage()
    {
        // Russian is set before the start so the tutorial text is in that language; the finally
        // restores English for later tests.
        Application.systemLanguage = SystemLanguage.Russian;
        try
        {
            // Tutorial 13 is left unplayed so the fire potion hit shows it.
            StartStage(0, unplayedTutorial: 13);
            Throw();
            GlobalData.bullet._ySpeed = -0.1f;
            Place("Supply_fire", GlobalData.bullet.transform.position);
            Assert.Contains("Зелье огня поджигает булыжник.", Run("wait 2", "show"));
        }
        finally { Application.systemLanguage = SystemLanguage.English; }
    }

    /// <summary>
    /// Spawns an enemy prefab one unit below the given point at z = −2; the tests then let the
    /// stone fall onto it.
    /// </summary>
    static GameObject Place(string enemy, Vector3 at)
    {
        return (GameObject)UnityEngine.Object.Instantiate(Prefabs.Enemy(enemy), new Vector3(at.x, at.y - 1f, -2f), Quaternion.identity);
    }

    [Fact]
    public void PassingTheFourthWallUnlocksTheNextStageSaved()
    {
        StartStage(0);
        Throw();
        for (int level = 0; level < 4; level++)
        {
            GlobalData.scrollSpeed = 1.5f;                                       // fast enough to break the wall
            // The distance is set one below (level + 1) × 25000/16: 1561.5 for level 0, 6249 for
            // level 3.
            GlobalData.distance = 25000f / 16 * (level + 1) - 1f;                // just before the level's end
            Run("wait 0.1");
            // The wall breaks within 0.1 second and the stage change runs; three seconds later the
            // level has gone up by one.
            Assert.True(GlobalData.isChangeStage);
            Run("wait 3");
            Assert.Equal(level + 1, GlobalData.currentLevel);
        }
        // After four walls the progress stage is 1 and saved, so stage 1 is unlocked.
        Assert.Equal(1, GlobalDataHandler.GetProgressStage());
        Assert.Equal(1, PlayerPrefs.GetInt("GlobalData_progressStage"));
    }

    [Fact]
    public void TooSlowTheWallStopsTheStone()
    {
        // Stage 1 needs progress 1 and costs the whole 1000 gold given.
        StartStage(1, gold: 1000, progress: 1);
        Throw();
        // At speed 0.5, one unit before the first wall, the wall stops the stone: the level stays
        // 0 and the run ends.
        GlobalData.scrollSpeed = 0.5f;
        GlobalData.distance = 25000f / 16 - 1f;
        Run("wait 6");
        Assert.Equal(0, GlobalData.currentLevel);
        Assert.Equal(GameStatus.FLY_END, GlobalData.currentStageStatus);
        Assert.Equal(0, GlobalData.totalGold);                                   // stage 1 cost 1000
    }

    [Fact]
    public void PauseStopsTimeAndHomeGoesToTheMenu()
    {
        StartStage(0);
        Throw();
        Run("key Escape", "wait 0.5");                                         // MenuHandler.Update in game: pause
        Assert.True(GlobalData.isPause);
        // Pause sets the time scale to 0, so the distance stays frozen over two seconds.
        Assert.Equal(0f, Time.timeScale);
        float at = GlobalData.timer.totalDistance;
        Run("wait 2");
        Assert.Equal(at, GlobalData.timer.totalDistance);
        Run("click PausePanelHandler.OnPause", "wait 0.1");
        Assert.InRange(Time.timeScale, 0.0001f, 0.9f);                           // time eases back in
        Run("wait 0.9");
        Assert.Equal(1f, Time.timeScale);
        // A second after resuming, time is at normal speed and the maximum step is back at 1/3
        // second.
        Assert.Equal(1f / 3f, Time.maximumDeltaTime, 4);
        Assert.True(GlobalData.timer.totalDistance > at);
        Run("click PausePanelHandler.OnPause", "key Escape", "wait 4");       // paused: Escape is Home
        Assert.Equal("menu", EngineHost.currentScene);
    }
}
