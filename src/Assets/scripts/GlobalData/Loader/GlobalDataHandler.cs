/*
 * Keeps two saved records from GDEDataManager, game-wide progress and played tutorials, and copies
 * their values into static GlobalData fields that the rest of the game reads. Init must run first,
 * because every accessor uses the records it fetches. Most setters write both the saved record and
 * the GlobalData copy so the two stay equal. Progress level, games played and rating live only in
 * the record. Removing gold, changing stage progress and checking tutorials also refresh menu
 * panels or report achievements.
 */
using UnityEngine;
using GameDataEditor;

public class GlobalDataHandler : MonoBehaviour
{
	public static UpgradeButtonHandler upgradeButton = null;
	static GDEGlobalDataData globalDataData;
	static GDEplayedTutorialsData playedTutorials;
	static bool isInit = false;


	static float speedLimit;

	public static void Init()
	{
		// This guard makes repeat calls do nothing; ResetGlobalData clears it to force a reload.
		if (isInit) return;
		isInit = true;

		GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.GlobalData_GlobalData, out globalDataData);
		GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.playedTutorials_playedTutorials, out playedTutorials);

		GlobalData.phoneLanguage = Application.systemLanguage;
		Debug.Log("GlobalData.phoneLanguage , " + Application.systemLanguage);
		// Generic Chinese is folded into ChineseSimplified, so language lookups see one value for
		// both.
		if (GlobalData.phoneLanguage == SystemLanguage.Chinese)
			GlobalData.phoneLanguage = SystemLanguage.ChineseSimplified;
		
		GlobalData.totalGold = globalDataData.totalGold;

		GlobalData.startItem0 = globalDataData.startItem0;
		GlobalData.startItem1 = globalDataData.startItem1;
		GlobalData.startItem2 = globalDataData.startItem2;

		GlobalData.soundEnabled = globalDataData.soundEnable;
		GlobalData.graphicEnabled = globalDataData.graphicEnable;

		Debug.Log("globalDataData.progressStage : " + globalDataData.progressStage);
	}

	public static void CheckTestVersion()
	{
	}


	public static void SetScrollSpeed(float value)
	{
		GlobalData.scrollSpeed = value;
	}

	public static void SetSpeedLimit()
	{
		// UpgradeDataHandler.speedLimit is level over maxLevel; adding 1 makes the limit start at
		// 1, so a ratio of 0.5 gives 1.5.
		GlobalData.speedLimit = UpgradeDataHandler.speedLimit + 1;
	}

	public static void SetTotalGold(int value)
	{
		globalDataData.totalGold = value;
		GlobalData.totalGold = value;
	}

	public static void AddTotalGold(int value)
	{
		int resultValue = globalDataData.totalGold + value;

		globalDataData.totalGold = resultValue;

		GlobalData.totalGold = globalDataData.totalGold;
	}

	public static void SubtractTotalGold(int value)
	{
		int resultValue = globalDataData.totalGold - value;
		Debug.Log(resultValue + " , " + globalDataData.totalGold + " , " + value);
		// Goes through SetTotalGold so the record and the GlobalData copy stay equal. It then
		// refreshes the gold display and the panels whose buyable or startable state depends on
		// the balance, so GlobalData.menu and those panels must exist.
		SetTotalGold(resultValue);
		GlobalData.menu.uiPanel.totalGoldHandler.SetTotalGold();
		GlobalData.menu.uiPanel.SetItemBuyable();
		GlobalData.menu.stageTitlePanel.SetPurchaseStartable();
		GlobalData.menu.startItemsPanel.SetItemByable();
	}

	public static float GetBounce()
	{
		return UpgradeDataHandler.bouncing;
	}

	public static float GetFrictional()
	{
		// friction is level over maxLevel, and this returns the rest of it: level 2 of 5 gives
		// friction 0.4 and returns 0.6.
		return 1f - UpgradeDataHandler.friction;
	}

	public static void SetPlayedTutorial(int index)
	{
		playedTutorials.isPlayedTutorials[index] = true;
		playedTutorials.Set_isPlayedTutorials();
	}

	public static void CheckAllTutorialLearn()
	{
		// check is a float, so the ratio below is not cut by integer division: 3 of 4 played
		// reports 75. An empty list gives 0/0, which is NaN.
		float check = 0;
		for (int index = 0; index < playedTutorials.isPlayedTutorials.Count; index++)
		{
			if (playedTutorials.isPlayedTutorials[index])
				check++;
		}

		GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_LEARN_FIRST_GAME", (check / playedTutorials.isPlayedTutorials.Count) * 100);
	}

	public static bool GetPlayedTutorial(int index)
	{

		return playedTutorials.isPlayedTutorials[index];
	}

	public static int GetProgressStage()
	{
		return globalDataData.progressStage;
	}

	public static void SetProgressStage(int value)
	{
		// The stored stage only moves up: with 3 stored and a value of 2, it stays 3, yet the
		// switch still reports the stage 2 achievement. Values outside 1 to 4 report nothing.
		if(globalDataData.progressStage <= value)
			globalDataData.progressStage = value;

		switch(value)
		{
			case 1:
				GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_STAGE_1", 100f);
				break;
			case 2:
				GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_STAGE_2", 100f);
				break;
			case 3:
				GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_STAGE_3", 100f);
				break;
			case 4:
				GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_STAGE_4", 100f);
				break;
		}
	}

	public static int GetProgressLevel()
	{
		return globalDataData.progressLevel;
	}

	public static void SetProgressLevel(int value)
	{
		globalDataData.progressLevel = value;
	}

	public static int GetGamePlayed()
	{
		return globalDataData.gamePlayed;
	}

	public static void SetGamePlayed()
	{
		globalDataData.gamePlayed++;
	}

	public static void ResetGlobalData()
	{
		// The records are reset first; isInit is then cleared so that Init copies the fresh
		// defaults back into GlobalData.
		globalDataData.ResetAll();
		StageDataHandler.ResetData();
		isInit = false;
		Init();
	}

	public static void ResetTutorial()
	{
		playedTutorials.ResetAll();
	}

	public static bool GetNoADPurchased()
	{
		return globalDataData.noAD_purchased;
	}

	public static bool GetStartItem(int index)
	{
		if(index == 0)
		{
			return globalDataData.startItem0;
		}
		else if(index == 1)
		{
			return globalDataData.startItem1;
		}
		else if(index == 2)
		{
			return globalDataData.startItem2;
		}

		// Indices other than 0, 1 and 2 read as false, and SetStartItem ignores them in the same
		// way.
		return false;
	}

	public static void SetStartItem(int index, bool value)
	{
		if(index == 0)
		{
			globalDataData.startItem0 = value;
			GlobalData.startItem0 = value;
		}
		else if(index == 1)
		{
			globalDataData.startItem1 = value;
			GlobalData.startItem1 = value;
		}
		else if(index == 2)
		{
			globalDataData.startItem2 = value;
			GlobalData.startItem2 = value;
		}
	}

	public static bool GetSoundEnable()
	{
		return globalDataData.soundEnable;
	}

	public static void SetSoundEnable(bool value)
	{
		globalDataData.soundEnable = value;
		GlobalData.soundEnabled = value;
	}

	public static bool GetGraphicEnable()
	{
		return globalDataData.graphicEnable;
	}

	public static void SetGraphicEnable(bool value)
	{
		globalDataData.graphicEnable = value;
		GlobalData.graphicEnabled = value;
		
	}

	public static bool GetIsRating()
	{
		return globalDataData.isRating;
	}

	public static void SetIsRating(bool rating)
	{
		globalDataData.isRating = rating;
	}

}
