using System.Collections.Generic;
using System.IO;
using GameDataEditor;
using UnityEngine;
using Xunit;

// The Game Data Editor stand-in with the shipped data file: defaults, saved values, resets, custom lists.
[Collection("Engine")]
public class DataTests
{
	static void Start(bool freshPrefs)
	{
		string prefs = Path.Combine(Path.GetTempPath(), "catapult-datatests.prefs");
		if (freshPrefs && File.Exists(prefs))
			File.Delete(prefs);
		EngineHost.Reset();
		EngineHost.prefsFile = prefs;
		Assert.True(GDEDataManager.Init("gde_data", false));
	}

	static T Load<T>(string key) where T : IGDEData, new()
	{
		T data;
		Assert.True(GDEDataManager.DataDictionary.TryGetCustom(key, out data));
		return data;
	}

	[Fact]
	public void ShippedDataHoldsEveryItemTheGameReads()
	{
		Start(true);
		string[] names = { "Catapult", "stone - Speed", "smash", "Stone – Size up", "Stone – Slam Bouncing",
			"Stone – Friction", "Stone – Health", "Stone  - Smashing shield", "Stone  - Siege power", "orc",
			"Treasure goblin", "Bomber", "Woodcopter", "Rocket goblin", "Cranker", "potion porter– fire",
			"potion porter– wind", "potion porter– Barrier" };
		List<GDEupgradeItemData> items = Load<GDEupgradeItemListData>(GDEItemKeys.upgradeItemList_upgradeItemList).upgradeItems;
		Assert.Equal(names, items.ConvertAll(x => x.name).ToArray());
		Assert.All(items, x => { Assert.Equal(0, x.level); Assert.True(x.maxLevel > 0 && x.costInterval > 0); Assert.NotEmpty(x.koreanName); });
		Assert.Equal(10, items[6].maxLevel);

		for (int i = 0; i < 4; i++)
			Assert.Equal(0, Load<GDEStageDataData>("stage" + i + "Data").playNum);
		GDEStageDataData missing;
		Assert.False(GDEDataManager.DataDictionary.TryGetCustom("stage0data", out missing));
		Assert.Null(missing);

		GDEGlobalDataData global = Load<GDEGlobalDataData>(GDEItemKeys.GlobalData_GlobalData);
		Assert.True(global.soundEnable && global.graphicEnable);
		Assert.Equal(16, Load<GDEplayedTutorialsData>(GDEItemKeys.playedTutorials_playedTutorials).isPlayedTutorials.Count);
		Assert.Empty(Load<GDEachievementsData>(GDEItemKeys.achievements_achievements).achievements);
	}

	[Fact]
	public void SavedValuesSurviveARestartAndResetRestoresTheDefault()
	{
		Start(true);
		GDEGlobalDataData global = Load<GDEGlobalDataData>(GDEItemKeys.GlobalData_GlobalData);
		int startGold = global.totalGold;
		global.totalGold = startGold + 1234;
		global.soundEnable = false;
		Load<GDEupgradeItemListData>(GDEItemKeys.upgradeItemList_upgradeItemList).upgradeItems[6].level = 3;
		GDEplayedTutorialsData tutorials = Load<GDEplayedTutorialsData>(GDEItemKeys.playedTutorials_playedTutorials);
		tutorials.isPlayedTutorials[2] = true;
		tutorials.Set_isPlayedTutorials();

		Start(false);
		global = Load<GDEGlobalDataData>(GDEItemKeys.GlobalData_GlobalData);
		Assert.Equal(startGold + 1234, global.totalGold);
		Assert.False(global.soundEnable);
		GDEupgradeItemListData upgrades = Load<GDEupgradeItemListData>(GDEItemKeys.upgradeItemList_upgradeItemList);
		Assert.Equal(3, upgrades.upgradeItems[6].level);
		tutorials = Load<GDEplayedTutorialsData>(GDEItemKeys.playedTutorials_playedTutorials);
		Assert.True(tutorials.isPlayedTutorials[2]);
		Assert.False(tutorials.isPlayedTutorials[3]);

		global.Reset_totalGold();
		Assert.Equal(startGold, global.totalGold);
		upgrades.ResetAll();
		tutorials.ResetAll();
		Assert.Equal(0, upgrades.upgradeItems[6].level);
		Assert.False(tutorials.isPlayedTutorials[2]);

		Start(false);
		global = Load<GDEGlobalDataData>(GDEItemKeys.GlobalData_GlobalData);
		Assert.Equal(startGold, global.totalGold);
		Assert.False(global.soundEnable);
		Assert.Equal(0, Load<GDEupgradeItemListData>(GDEItemKeys.upgradeItemList_upgradeItemList).upgradeItems[6].level);
		Assert.False(Load<GDEplayedTutorialsData>(GDEItemKeys.playedTutorials_playedTutorials).isPlayedTutorials[2]);
	}

	[Fact]
	public void AchievementListRoundTripsThroughSavedData()
	{
		Start(true);
		GDEachievementsData data = Load<GDEachievementsData>(GDEItemKeys.achievements_achievements);
		GDEachievementData a = new GDEachievementData("achievement_ACH_1");
		a.id = "ACH_1";
		a.title = "First";
		a.points = 40f;
		data.achievements.Add(a);
		data.Set_achievements();
		a.points = 100f;
		a.isShowen = true;

		Start(false);
		data = Load<GDEachievementsData>(GDEItemKeys.achievements_achievements);
		GDEachievementData back = Assert.Single(data.achievements);
		Assert.Equal("ACH_1", back.id);
		Assert.Equal("First", back.title);
		Assert.Equal(100f, back.points);
		Assert.True(back.isShowen);

		data.ResetAll();
		Assert.Empty(data.achievements);
		Start(false);
		Assert.Empty(Load<GDEachievementsData>(GDEItemKeys.achievements_achievements).achievements);
	}
}
