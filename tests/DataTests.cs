/*
 * Loads the shipped game data through GDEDataManager and checks it against what the game reads:
 * the upgrade list must hold exactly eighteen named items in order, each with a positive level
 * cap, a positive cost step and a Korean name, the four stage records must load, and the tutorial
 * record must hold sixteen flags.
 */
using System.Collections.Generic;
using System.IO;
using GameDataEditor;
using UnityEngine;
using Xunit;

// The shipped data file holds every item the game reads.
[Collection("Engine")]
public class DataTests
{
	/// <summary>
	/// Asserts that the key exists, so every Load call is also a check and fails the test on a
	/// missing item.
	/// </summary>
	static T Load<T>(string key) where T : IGDEData, new()
	{
		T data;
		Assert.True(GDEDataManager.DataDictionary.TryGetCustom(key, out data));
		return data;
	}

	[Fact]
	public void ShippedDataHoldsEveryItemTheGameReads()
	{
		EngineHost.Reset();
		// A prefs file deleted first, so nothing saved by an earlier run is read.
		EngineHost.prefsFile = Path.Combine(Path.GetTempPath(), "catapult-datatests.prefs");
		File.Delete(EngineHost.prefsFile);
		Assert.True(GDEDataManager.Init("gde_data", false));
		// Names are compared character for character, so the mixed dashes and doubled spaces are
		// part of what is checked.
		string[] names = { "Catapult", "stone - Speed", "smash", "Stone – Size up", "Stone – Slam Bouncing",
			"Stone – Friction", "Stone – Health", "Stone  - Smashing shield", "Stone  - Siege power", "orc",
			"Treasure goblin", "Bomber", "Woodcopter", "Rocket goblin", "Cranker", "potion porter– fire",
			"potion porter– wind", "potion porter– Barrier" };
		List<GDEupgradeItemData> items = Load<GDEupgradeItemListData>(GDEItemKeys.upgradeItemList_upgradeItemList).upgradeItems;
		Assert.Equal(names, items.ConvertAll(x => x.name).ToArray());
		Assert.All(items, x => { Assert.True(x.maxLevel > 0 && x.costInterval > 0); Assert.NotEmpty(x.koreanName); });
		for (int i = 0; i < 4; i++)
			Load<GDEStageDataData>("stage" + i + "Data");
		Assert.Equal(16, Load<GDEplayedTutorialsData>(GDEItemKeys.playedTutorials_playedTutorials).isPlayedTutorials.Count);
	}
}
