/*
 * Holds one item's list of upgrade items and keeps it in step with the game data store. Defaults
 * come from the item's field dictionary, and a saved list stored under the item key plus
 * "_upgradeItems" replaces them when one exists. Set_upgradeItems writes the current list back
 * under that same key. Resetting removes the saved entry and reloads the defaults.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	public class GDEupgradeItemListData : IGDEData
	{
		public List<GDEupgradeItemData> upgradeItems;
		public GDEupgradeItemListData()
		{
			_key = string.Empty;
		}
		public GDEupgradeItemListData(string key)
		{
			_key = key;
		}
		
		#region Keys
		
		static string upgradeItemsKey = "upgradeItems";
		#endregion
		
		#region Properties
		public void Set_upgradeItems()
		{
			GDEDataManager.SetCustomList<GDEupgradeItemData>( _key + "_" + upgradeItemsKey , upgradeItems);
		}
		
		#endregion
		
		#region Load
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			if (null == dict)
			{
				LoadFromSavedData(dataKey);
				return;
			}
			// Defaults are read first because LoadFromSavedData passes the current list as its
			// fallback, so the defaults stay in place when nothing is saved.
			dict.TryGetCustomList<GDEupgradeItemData>(upgradeItemsKey, out upgradeItems);
			LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Loads data from saved data if present, otherwise sets to data defaults.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			upgradeItems = GDEDataManager.GetCustomList<GDEupgradeItemData>( _key + "_" + upgradeItemsKey, upgradeItems);
		}
		#endregion
		#region Reset To Default
		public void Reset_upgradeItems()
		{
			GDEDataManager.ResetToDefault(_key, upgradeItemsKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetCustomList<GDEupgradeItemData>(upgradeItemsKey, out upgradeItems);
			upgradeItems = GDEDataManager.GetCustomList<GDEupgradeItemData>( _key + "_" + upgradeItemsKey, upgradeItems);
			// Each item is also reset, so its own saved fields fall back to their defaults as
			// well.
			upgradeItems.ForEach (x => x.ResetAll());
		}
		public void ResetAll()
		{
			
			GDEDataManager.ResetToDefault(_key, upgradeItemsKey);
			
			Reset_upgradeItems();
			
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );
			LoadFromDict(_key, dictionary);
		}
		#endregion
	}
} 
