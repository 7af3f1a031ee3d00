/*
 * Loads the saved upgrade list once and turns each upgrade's level into a static value that
 * gameplay reads. InitDatas fills those fields and must run again after any change to the levels,
 * as ResetData does. Most fields hold level divided by maxLevel, a fraction of the maximum;
 * slamNum and durability keep the raw level.
 */
using UnityEngine;
using GameDataEditor;

public class UpgradeDataHandler : MonoBehaviour
{
	private static GDEupgradeItemListData upgradeItemList = null;
	//index 0
	public static float throwingPower;
	//index 1
	public static float speedLimit;
	//index 2
	public static int slamNum;
	//index 3
	public static float bulletSize;
	//index 4
	public static float bouncing;
	//index 5
	public static float friction;
	//index 6
	public static int durability;

	//index 7
	public static float shieldResistance;
	//index 8
	public static float siegeSpeed;
	//index 9
	public static float soldierValue;
	//index 10
	public static float treasureValue;
	//index 11
	public static float bomberValue;
	//index 12
	public static float flierValue;
	//index 15
	public static float fireSupplyValue;
	//index 16
	public static float windSupplyValue;
	//index 17
	public static float shieldSupplyValue;
	//index 14
	public static float crankValue;
	//index 13
	public static float rocketValue;

	static bool isInit = false;

	public static void Init()
	{
		if (isInit) return;
		isInit = true;
		
		GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.upgradeItemList_upgradeItemList, out upgradeItemList);
		InitDatas();
	}

	public static GDEupgradeItemData GetUpgradeItemData(int index)
	{
		return upgradeItemList.upgradeItems[index];
	}

	public static void InitDatas()
	{
		// Each list index is tied to one field. The index comments on the fields give the mapping,
		// which does not follow declaration order for indices 13 to 17.
		throwingPower = GetUpgradeItemValue(0);
		speedLimit = GetUpgradeItemValue(1);
		slamNum = GetUpgradeItemLevel(2);
		bulletSize = GetUpgradeItemValue(3);
		bouncing = GetUpgradeItemValue(4);
		friction = GetUpgradeItemValue(5);
		durability = GetUpgradeItemLevel(6);

		shieldResistance = GetUpgradeItemValue(7);
		siegeSpeed = GetUpgradeItemValue(8);
		soldierValue = GetUpgradeItemValue(9);
		treasureValue = GetUpgradeItemValue(10);
		bomberValue = GetUpgradeItemValue(11);
		flierValue = GetUpgradeItemValue(12);
		rocketValue = GetUpgradeItemValue(13);
		crankValue = GetUpgradeItemValue(14);
		fireSupplyValue = GetUpgradeItemValue(15);
		windSupplyValue = GetUpgradeItemValue(16);
		shieldSupplyValue = GetUpgradeItemValue(17);
	}


	static float GetUpgradeItemValue(int index)
	{
		// Both casts are needed, or integer division would give 0 for any level below the maximum.
		// With them, level 3 of 10 gives 0.3. A maxLevel of 0 gives NaN or infinity.
		return (float)upgradeItemList.upgradeItems[index].level / (float)upgradeItemList.upgradeItems[index].maxLevel;
	}

	static int GetUpgradeItemLevel(int index)
	{
		return upgradeItemList.upgradeItems[index].level;
	}

	static int GetUpgradeItemMaxLevel(int index)
	{
		return upgradeItemList.upgradeItems[index].maxLevel;
	}

	public static void ResetData()
	{
		upgradeItemList.ResetAll();
		InitDatas();
	}
}
