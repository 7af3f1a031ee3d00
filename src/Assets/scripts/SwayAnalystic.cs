/*
 * Wraps the Sway analytics SDK in static helpers that report stage, tutorial, upgrade and reward
 * events. Init starts the SDK and points it at a test server in debug builds and at a live server
 * otherwise, and a component instance forwards app pause and resume. Each event builds its own
 * string dictionary, and DefaultEvent appends the shared player fields. Stage and tutorial endings
 * are timed events: StartStage and StartTutorial open them and keep their parameter dictionaries
 * in static fields, which EndStage and EndTutorial later fill in and close. Each end call
 * therefore needs its start call first.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwayAnalystic : MonoBehaviour {

    /// <summary>
    /// Guards Init so the SDK is created and configured at most once per run.
    /// </summary>
    static bool isInit;

    static string testURL = "http://sdkiam-sb-test.swayteam.com:8590";
    static string debugURL = "http://sdkiam-sb-dev.swayteam.com:8591";
    static string releaseURL = "http://sdkiam-sb-live.swayteam.com:8595";

    /// <summary>
    /// Dictionaries shared between a start call and its end call; each start call replaces them
    /// with fresh ones.
    /// </summary>
    static Dictionary<string, string> startGameParameters;
    static Dictionary<string, string> endGameParameters;
    static Dictionary<string, string> tutorialEndGameParameters;

    public static void Init()
    {
        if (isInit)
        {
            return;
        }

        isInit = true;
        Sway.onCreate();
        Sway.setServerURL(Debug.isDebugBuild ? testURL : releaseURL);
    }

	void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus) {
			Sway.onPause();
		} else {
			Sway.onResume();
		}
	}

    /// <summary>
    /// Adds the fields every event carries: a fixed version string, user id, progress level, games
    /// played, best distance and total gold. Dictionary.Add throws on an existing key, so the
    /// dictionary passed in must not already hold any of these six keys, and calling this twice on
    /// one dictionary throws.
    /// </summary>
    public static void DefaultEvent(Dictionary<string, string> targetDictionary)
    {
        targetDictionary.Add("ver", "2.31");
        targetDictionary.Add("user_id", SocialHandler.GetUserID());
        targetDictionary.Add("lv", GlobalDataHandler.GetProgressLevel().ToString());
        targetDictionary.Add("exp", GlobalDataHandler.GetGamePlayed().ToString());
        targetDictionary.Add("top_distance", StageDataHandler.bestRecord.ToString());
        targetDictionary.Add("rs1", GlobalData.totalGold.ToString());
    }

    public static void StartStage(int startStageNum)
    {
        // stage_beg gets its own dictionary so the fields later added to the stage_end one do not
        // leak into it.
        startGameParameters = new Dictionary<string, string>();
        startGameParameters.Add("id", startStageNum.ToString());
        DefaultEvent(startGameParameters);
        Sway.trackEvent("stage_beg", startGameParameters);

        endGameParameters = new Dictionary<string, string>();
        endGameParameters.Add("id", startStageNum.ToString());
        DefaultEvent(endGameParameters);
        // The end dictionary is built here, so its default fields reflect the player's state when
        // the stage starts, not when it ends.
        Sway.trackTimedEventBegin("stage_end", endGameParameters, false);
    }

    public static void EndStage(int level, float distance, bool isNewRecord)
    {
        // Needs a StartStage first, and a second EndStage on the same dictionary would throw on
        // the duplicate level key.
        endGameParameters.Add("level", level.ToString());
        endGameParameters.Add("distance", distance.ToString());

        if (isNewRecord)
        {
            // Sent as 1 or 0 because every parameter value is a string.
            endGameParameters.Add("newRecord", "1");
        }
        else
        {
            endGameParameters.Add("newRecord", "0");
        }

        Sway.trackTimedEventEnd("stage_end", endGameParameters);
    }

    public static void UpgradeItem(int id, string name, int level)
    {
        Dictionary<string, string> upgradeParameters = new Dictionary<string, string>();
        upgradeParameters.Add("id", id.ToString());
        upgradeParameters.Add("name", name);
        upgradeParameters.Add("level", level.ToString());
        DefaultEvent(upgradeParameters);

        Sway.trackEvent("upgrade", upgradeParameters);
    }

    public static void ChangeGold(int addGoldNum)
    {
        Dictionary<string, string> changeGoldParameters = new Dictionary<string, string>();
        // Holds the gold delta; the total comes separately in rs1 from DefaultEvent.
        changeGoldParameters.Add("ch_rs1", addGoldNum.ToString());
        DefaultEvent(changeGoldParameters);

        Sway.trackEvent("ResourceChangedAttrs", changeGoldParameters);
    }

    public static void StartTutorial(int index)
    {
        Dictionary<string, string> startTutorialParamenters = new Dictionary<string, string>();
        startTutorialParamenters.Add("id", index.ToString());
        DefaultEvent(startTutorialParamenters);
        Sway.trackEvent("tut_begin", startTutorialParamenters);

        tutorialEndGameParameters = new Dictionary<string, string>();
        tutorialEndGameParameters.Add("id", index.ToString());
        // Unlike the stage version, no default fields are added here; EndTutorial adds them, so
        // they reflect the player's state when the tutorial finishes.
        Sway.trackTimedEventBegin("tut_end", tutorialEndGameParameters, false);
    }

    public static void EndTutorial(int index)
    {
        tutorialEndGameParameters.Add("action", "complete");

        DefaultEvent(tutorialEndGameParameters);
        Sway.trackTimedEventEnd("tut_end", tutorialEndGameParameters);
    }

    public static void StageReward(bool isAD, int rewardGoldNum)
    {
        // Logs the gold change as its own event before the reward event.
        ChangeGold(rewardGoldNum);

        Dictionary<string, string> rewardParameters = new Dictionary<string, string>();
        rewardParameters.Add("gm_rwd", rewardGoldNum.ToString());
        if (isAD)
        {
            rewardParameters.Add("ads_view", "1");
        }
        else
        {
            rewardParameters.Add("ads_view", "0");
        }
        DefaultEvent(rewardParameters);

        Sway.trackEvent("stage_reward", rewardParameters);
    }

    public static void GoldReward()
    {
        Dictionary<string, string> rewardParameters = new Dictionary<string, string>();
        // Carries only the default fields, so the event name alone tells gold and item rewards
        // apart.
        DefaultEvent(rewardParameters);

        Sway.trackEvent("goldReward", rewardParameters);
    }

    public static void ItemReward()
    {
        Dictionary<string, string> rewardParameters = new Dictionary<string, string>();
        DefaultEvent(rewardParameters);

        Sway.trackEvent("itemReward", rewardParameters);
    }
}
