// The menu jobs of JOBS.md (1-5, 8-16) played through the player's commands, as a user would.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using GameDataEditor;
using UnityEngine;
using Xunit;

/// <summary>
/// The test classes that drive the player join this collection, so xUnit runs them one after
/// another; EngineHost, Time and GlobalData are static and would clash in parallel.
/// </summary>
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

[Collection("Engine")]
public class MenuJobTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each Fact, so each test gets its own prefs file and sees no
    /// gold, upgrades or tutorials saved by another.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "menu-job-" + Guid.NewGuid().ToString("N") + ".prefs");

    /// <summary>
    /// Each test begins on a player just started in the menu scene, before any command.
    /// </summary>
    public MenuJobTests() { Restart(); }

    /// <summary>
    /// Removes the test's prefs file; File.Delete does nothing if it is absent.
    /// </summary>
    public void Dispose() { File.Delete(prefs); }

    // A new start of the player on the same saved prefs: the data loaders' "done once" flags are cleared as in a new
    // process, so they read the saved data again and sign in again (the ad service stays set up: it is process-wide here);
    // a run left paused by a test is not paused in the new process.
    void Restart() { NewStart(prefs); }

    /// <summary>
    /// Also used by StageJobTests. The order matters: the engine is reset before the prefs path is
    /// set, the flags are cleared before PlayerApp.Start, so the start reads the given file. Each
    /// of the four handlers must keep a non-public static field named isInit, or GetField gives
    /// null and the call throws.
    /// </summary>
    internal static void NewStart(string prefsFile)
    {
        EngineHost.Reset();
        GlobalData.isPause = false;
        EngineHost.prefsFile = prefsFile;
        foreach (Type t in new[] { typeof(GlobalDataHandler), typeof(StageDataHandler), typeof(UpgradeDataHandler), typeof(SocialHandler) })
            t.GetField("isInit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        PlayerApp.Start();
    }

    /// <summary>
    /// Runs the commands in order and joins their outputs; any joined output holding "Exception" or
    /// "rror" (Error or error) fails the test, so every step is also a check. The joined text is
    /// returned for screen checks.
    /// </summary>
    static string Do(params string[] lines)
    {
        StringBuilder b = new StringBuilder();
        foreach (string l in lines) b.Append(PlayerApp.Execute(l));
        Assert.DoesNotContain("Exception", b.ToString());
        Assert.DoesNotContain("rror", b.ToString());
        return b.ToString();
    }

    /// <summary>
    /// Waits out the intro, taps its end and lets the menu settle; most menu tests begin here.
    /// </summary>
    static void Intro() { Do("wait 2", "click IntroHandler.EndIntro", "wait 2"); }

    // A drag to the left across the stage map ends on a later level, whose name the stage title shows.
    static void DragToALaterLevel()
    {
        // The mouse x falls 500 → 300 → 100 between drag start and end, a leftward drag of 400;
        // the last wait lets the map settle before the level is read.
        Do("mouse 500 0", "click MenuHandler.OnDragStart", "mouse 300 0", "mouse 100 0", "wait 0.2", "click MenuHandler.OnDragEnd", "wait 2");
        Assert.True(GlobalData.menu.currentSelectLevelNum >= 1);
        // The level number is zero-based while the title is one-based: index 1 shows as "Level 2".
        Assert.Contains("Level " + (GlobalData.menu.currentSelectLevelNum + 1), Do("show"));
    }

    /// <summary>
    /// Opens the first stage's selection, the SELECT status that Escape and Back leave again.
    /// </summary>
    static void SelectStage0() { Do("click MenuHandler.OnButtonClick 0", "wait 1"); }

    /// <summary>
    /// Goes through FindObjectOfType, which skips objects not active in the hierarchy, so null
    /// means the object is gone or inactive.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    [Fact]
    public void Job1_StartAndIntro_InitialisesTheGameAndShowsTutorial0()
    {
        // State straight after start: menu scene, menu and loading screen set, the registered
        // achievement handler is the one in the scene, and the starting gold is 500.
        Assert.Equal("menu", EngineHost.currentScene);
        Assert.NotNull(GlobalData.menu);
        Assert.NotNull(GlobalData.loadingScreen);
        Assert.Same(GlobalData.achievement, Find<AchievementHandler>());
        Assert.Equal(500, GlobalData.totalGold);
        Intro();
        Assert.Null(Find<IntroHandler>());
        Assert.True(GlobalData.tutorials.isTutorial);
        // Two seconds after the intro the first stage's title and tutorial 0's hint appear in the
        // screen dump.
        string screen = Do("wait 2", "show");
        Assert.Contains("STAGE 1", screen);
        Assert.Contains("Select the stage by tapping on it.", screen);
    }

    [Fact]
    public void Job2_StageMap_DragMovesToTheNextLevelAndShowsStatus()
    {
        Intro();
        StageTitlePanelHandler titles = GlobalData.menu.stageTitlePanel;
        Assert.True(titles.titles[0].playButton.gameObject.activeSelf);      // in progress
        Assert.True(titles.titles[1].lockIcon.enabled);                      // locked
        DragToALaterLevel();
        // The drag has moved the stage container left by more than 15 units.
        Assert.True(GlobalData.menu.stageContainer.transform.position.x < -15);
        // Saves record 10 and progress 0.25; once stage 0 is opened its bar reads 0.25 × 100 =
        // 25%.
        StageDataHandler.SetBestProgressAndRecord(10f, 0.25f);
        Do("click MenuHandler.OnButtonClick 0", "wait 2");
        Assert.Contains("Canvas/ProgressBar0/Percent: 25%", Do("show"));
    }

    [Fact]
    public void Job3_SelectAndStart_RefusedWhenGoldShortThenLoadsTheStage()
    {
        Intro();
        // Stage 1 is chosen with only 500 gold: starting it is refused with the unable sound, no
        // gold is taken and the selection stays open.
        Do("click MenuHandler.OnButtonClick 1", "wait 1", "click MenuHandler.OnStartButton");
        Assert.True(GlobalData.menu.unableSound.isPlaying);
        Assert.Equal(500, GlobalData.totalGold);
        Assert.Equal(MenuStatus.SELECT, GlobalData.currentMenuStatus);
        Do("click MenuHandler.OnBackButton", "wait 1");
        Assert.Equal(MenuStatus.DEFAULT, GlobalData.currentMenuStatus);
        Do("click MenuHandler.OnButtonClick 0", "wait 0.2", "click MenuHandler.OnBackButton", "wait 1");
        Assert.True(GlobalData.menu.menuBGM0.menuBgm.volume > 0);               // back at once: the menu music is heard again
        // Stage 0 starts with the 500 gold; after five seconds of loading the stage scene is
        // current and the menu handler found is still the same object, so it outlives the scene
        // change.
        Do("click MenuHandler.OnButtonClick 0", "wait 1", "click MenuHandler.OnStartButton", "wait 5");
        Assert.Equal("stage0", EngineHost.currentScene);
        Assert.Equal(MenuStatus.IN_GAME, GlobalData.currentMenuStatus);
        Assert.Same(GlobalData.menu, Find<MenuHandler>());
    }

    [Fact]
    public void Job4_Upgrade_SpendsSavesDoublesAndRefusesWhenShort()
    {
        Intro();
        SelectStage0();
        // The first item starts at price 100: one upgrade leaves 500 − 100 = 400 gold, level 1,
        // next price 200.
        Do("click UIPanelHandler.GotoUpgradePanel", "wait 1", "click UpgradeItemsHandler.UpgradeItem", "wait 1");
        UpgradeItemsHandler items = Find<UpgradeItemsHandler>();
        Assert.Equal(400, GlobalData.totalGold);
        Assert.Equal(1, items.currentSelectItem.level);
        Assert.Equal(200, items.currentSelectItem.currentPrice);
        Assert.True(GlobalDataHandler.GetIsRating());                          // the first upgrade asks for a rating
        Assert.Equal(MenuStatus.STAR, GlobalData.currentMenuStatus);
        Assert.Contains("Catapult", Do("show"));
        Do("key Escape", "wait 1");                                              // Escape closes the rating popup
        Assert.Equal(MenuStatus.SELECT, GlobalData.currentMenuStatus);
        // The price has doubled to 200; after this pair the next price would be 400.
        Do("click UpgradeItemsHandler.UpgradeItem", "click UpgradeItemsHandler.UpgradeItem");
        Assert.Equal(200, GlobalData.totalGold);                                 // 100 + 200 spent, 400 refused
        Assert.Equal(2, items.currentSelectItem.level);
        // ResetGameData brings gold back to 500 but keeps level 2 and its price 400, so the next
        // tap buys level 3 and leaves 100, which the restart reads back.
        Do("click MenuHandler.ResetGameData", "click UpgradeItemsHandler.UpgradeItem", "wait 1", "click StarPanelHandelr.OnCancel", "wait 1");
        Assert.Equal(MenuStatus.SELECT, GlobalData.currentMenuStatus);           // asked again after the reset, the popup takes taps
        // The restart reads from the saved prefs, so level and gold were written, not only held in
        // memory.
        Restart();
        Assert.Equal(3, UpgradeDataHandler.GetUpgradeItemData(0).level);
        Assert.Equal(100, GlobalData.totalGold);                                 // 500 after the reset, 400 spent
    }

    [Fact]
    public void Job5_StartItem_BoughtAndSaved()
    {
        Intro();
        SelectStage0();
        // Start item 2 costs 300 (500 → 200); the restart shows both the item and the lower gold
        // were saved.
        Do("click StartItemHandler[2].SelectItem");
        Assert.True(GlobalData.startItem2);
        Assert.Equal(200, GlobalData.totalGold);
        Restart();
        Assert.True(GlobalDataHandler.GetStartItem(2));
        Assert.Equal(200, GlobalData.totalGold);
    }

    [Fact]
    public void Job8_Escape_FollowsTheMenuState()
    {
        Intro();
        // On the plain menu Escape opens the quit popup and a second Escape closes it; within a
        // stage's selection Escape goes back to the default state instead.
        Do("key Escape");
        Assert.True(GlobalData.menu.gameOutPopup.isShowing);
        Do("key Escape", "wait 1");
        Assert.False(GlobalData.menu.gameOutPopup.isShowing);
        SelectStage0();
        Do("key Escape", "wait 1");
        Assert.Equal(MenuStatus.DEFAULT, GlobalData.currentMenuStatus);
    }

    [Fact]
    public void Job9_RewardAd_OpensTheBoxWhichGivesAnItemOrGold()
    {
        Intro();
        SelectStage0();
        // Watches the reward ad from the item info panel; once it ends, time runs at normal speed
        // again.
        Do("click UIPanelHandler.GotoUpgradePanel", "wait 2", "click ItemInfoPanelHandler.ShowRewardAD", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Do("click RandomBoxPanelHandler.OnClickBox", "wait 5");
        // The box gives one of the three start items or gold; the gold case lands at exactly 2500,
        // 500 + 2000, as nothing else is spent here.
        Assert.True(GlobalData.startItem0 || GlobalData.startItem1 || GlobalData.startItem2 || GlobalData.totalGold == 2500);
        Assert.Null(Find<RandomBoxPanelHandler>());                             // closed again
    }

    [Fact]
    public void Job10_Achievements_LoadedAfterSignInAndReported()
    {
        // A second after start, sign-in is done and the achievement texts can be read from the
        // data manager by key.
        Do("wait 1");
        Assert.Contains("Fast learner", GDEDataManager.GetString("achievement_ACHIEVEMENT_ID_LEARN_FIRST_GAME_title", ""));
        Intro();
        SelectStage0();
        Do("click UIPanelHandler.GotoUpgradePanel", "wait 1", "click UpgradeItemsHandler.UpgradeItem");
        // Showing achievements lists each reported id with its progress; one upgrade brings the
        // upgrade achievement to 100%.
        Assert.Contains("YOUR_ACHIEVEMENT_ID_UPGRADE: 100%", Do("click SocialIconHandler.ShowAchievement"));
    }

    [Fact]
    public void Job11_ScorePanel_ListsTheReportedScores()
    {
        Intro();
        SocialHandler.ReportGameCenter(0, 12.5f);                               // a stage 0 record, as GameHandler.SetResult reports it
        SelectStage0();
        Do("click UIPanelHandler.GotoScorePanel", "wait 1");
        // 12.5 seconds is shown as minutes, seconds and hundredths: 00:12.50.
        Assert.Contains("00:12.50", Do("show"));
        // Back to the map, then stage button 3, the fourth stage, and its score panel.
        Do("click MenuHandler.OnBackButton", "wait 1", "click MenuHandler.OnButtonClick 3", "wait 1", "click UIPanelHandler.GotoScorePanel", "wait 1");
        Assert.DoesNotContain("00:12.50", Do("show"));                           // stage 4 has no scores: stage 1's rows are gone
        Assert.Contains("leaderboard", Do("click SocialIconHandler.ShowLeaderboard"));
    }

    [Fact]
    public void Job12_InfoPanel_ShowsTheBestRecord()
    {
        Intro();
        StageDataHandler.SetBestProgressAndRecord(42.5f, 0.5f);
        SelectStage0();
        // Upgrade panel first, then the info panel, which is panel index 1; the saved record 42.5
        // shows on the first info row.
        Do("click UIPanelHandler.GotoUpgradePanel", "wait 1", "click UIPanelHandler.GotoInfoPanel", "wait 1");
        Assert.Equal(1, Find<UIPanelHandler>().currentIndex);
        Assert.Contains("Info0/Number: 42.5", Do("show"));
    }

    [Fact]
    public void Job13_Settings_SoundAndGraphicSavedAndDataReset()
    {
        Intro();
        // Sound off mutes the listener, graphics off disables the main camera's bloom, and the
        // switch label reads low.
        Do("click SettingPanelHandler.Show", "wait 1", "click SoundControlHandler.OnClick", "click GraphicControlHandler.OnClick", "wait 1");
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(Camera.main.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled);
        Assert.Contains("LowHigh: low", Do("show"));
        Do("click SettingPanelHandler.Hide", "wait 1");
        // Both settings come back off from the prefs after the restart, and the listener is muted
        // again from the start.
        Restart();
        Assert.False(GlobalDataHandler.GetSoundEnable());
        Assert.False(GlobalDataHandler.GetGraphicEnable());
        Assert.Equal(0f, AudioListener.volume);
        // Gold set to 7 is put back to 500 by the reset; the next restart proves the reset was
        // saved and that it also turns sound back on.
        GlobalDataHandler.SetTotalGold(7);
        Do("click MenuHandler.ResetGameData");
        Assert.Equal(500, GlobalData.totalGold);
        Restart();
        Assert.Equal(500, GlobalData.totalGold);
        Assert.True(GlobalDataHandler.GetSoundEnable());
    }

    [Fact]
    public void Job14_Tutorial_StepsClosesAndIsSavedAsPlayed()
    {
        Intro();
        // Two taps on Next, with waits for the steps to show, finish tutorial 0: it is saved as
        // played and closed.
        Do("wait 2", "click TutorialsHandler.NextTutorial", "wait 4", "click TutorialsHandler.NextTutorial", "wait 1");
        Assert.True(GlobalDataHandler.GetPlayedTutorial(0));
        Assert.False(GlobalData.tutorials.isTutorial);
        SelectStage0();
        // Selecting a stage then opens tutorial 1.
        Assert.True(GlobalData.tutorials.isTutorial);                           // tutorial 1 at the stage's selection
        // After the restart on the same prefs the intro no longer starts tutorial 0.
        Restart();
        Intro();
        Assert.False(GlobalData.tutorials.isTutorial);
    }

    [Fact]
    public void Job15_QuitPopup_CancelClosesOkQuits()
    {
        Intro();
        Do("key Escape", "click GameOutPopupHandler.OnCancelButton", "wait 1");
        Assert.False(GlobalData.menu.gameOutPopup.isShowing);
        // OK only sets the engine's quit request; the test process keeps running.
        Do("key Escape", "click GameOutPopupHandler.OnOkButton");
        Assert.True(EngineHost.quitRequested);
    }

    [Fact]
    public void Job16_Store_LoadsTheStoreSceneWithTheStageMapOpensUpgradesAndCloses()
    {
        Intro();
        // StartGame loads the store scene, which also holds the stage map, since the drag and
        // stage selection below work there.
        Do("click MainHandler.StartGame", "wait 4");
        Assert.Equal("store", EngineHost.currentScene);
        Assert.NotNull(Find<MainScreen>());
        DragToALaterLevel();
        SelectStage0();
        // The store button opens the store; one upgrade raises the item to level 1 and the info
        // tap keeps the status at STORE.
        Do("click MenuHandler.OnStoreButton", "wait 1", "click ItemHandler.OnClickUpgrade", "click ItemHandler.OnClickItemInfo");
        Assert.Equal(MenuStatus.STORE, GlobalData.currentMenuStatus);
        Assert.Equal(1, Find<ItemHandler>().level);
        // A second tap on the store button closes the store.
        Do("click MenuHandler.OnStoreButton", "wait 1");
        Assert.Null(Find<StoreMenuHandler>());
        // Start then loads stage 0 from the store scene, as from the menu.
        Do("click MenuHandler.OnStartButton", "wait 5");
        Assert.Equal("stage0", EngineHost.currentScene);
    }
}
