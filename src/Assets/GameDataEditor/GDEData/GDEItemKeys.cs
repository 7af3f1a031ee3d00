/*
 * Static string fields name the game-data records. Each field name joins a schema name and an item
 * name with an underscore, and the value is the item name alone; for example, StageData_stage2Data
 * holds "stage2Data".
 */
namespace GameDataEditor
{
	/// <summary>
	/// There is no instance state, so the empty constructor only permits creating an instance; all
	/// the data lives in the static fields.
	/// </summary>
	public class GDEItemKeys
	{
		public GDEItemKeys()
		{
		}
		/// <summary>
		/// These are plain static fields, not const or readonly, so any code can reassign them at
		/// runtime and every later reader sees the new value.
		/// </summary>
		public static string GlobalData_GlobalData = "GlobalData";
		public static string StageData_stage0Data = "stage0Data";
		public static string StageData_stage1Data = "stage1Data";
		public static string StageData_stage2Data = "stage2Data";
		public static string StageData_stage3Data = "stage3Data";
		public static string upgradeItem_Throwing_Power = "Throwing_Power";
		public static string upgradeItem_More_gold = "More_gold";
		public static string upgradeItem_Speed_limit = "Speed_limit";
		public static string upgradeItem_slam = "slam";
		public static string upgradeItem_Bullet_size = "Bullet_size";
		public static string upgradeItem_Bouncing = "Bouncing";
		public static string upgradeItem_Friction = "Friction";
		public static string upgradeItem_durability = "durability";
		public static string upgradeItem_Shield_resistance = "Shield_resistance";
		public static string upgradeItem_Siege_speed = "Siege_speed";
		public static string upgradeItem_Siege_Power = "Siege_Power";
		public static string upgradeItem_Soldier = "Soldier";
		public static string upgradeItem_Treasure = "Treasure";
		public static string upgradeItem_Bomber = "Bomber";
		public static string upgradeItem_flier = "flier";
		public static string upgradeItem_Supplies_fire = "Supplies_fire";
		public static string upgradeItem_Supplies_wind = "Supplies_wind";
		public static string upgradeItem_Supplies_shield = "Supplies_shield";
		public static string upgradeItem_Cranker = "Cranker";
		public static string upgradeItem_Rocket = "Rocket";
		public static string upgradeItemList_upgradeItemList = "upgradeItemList";
		public static string playedTutorials_playedTutorials = "playedTutorials";
		public static string achievements_achievements = "achievements";
	}
} 
