/*
 * Holds a list of booleans in a public field. Loads fill it first from the dictionary and then
 * from GDEDataManager, and Set_isPlayedTutorials writes the whole list back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	public class GDEplayedTutorialsData : IGDEData
	{
		/// <summary>
		/// Changing elements or replacing the list sends nothing to GDEDataManager; only a call to
		/// Set_isPlayedTutorials stores it.
		/// </summary>
		public List<bool> isPlayedTutorials;
		public GDEplayedTutorialsData()
		{
			_key = string.Empty;
		}
		public GDEplayedTutorialsData(string key)
		{
			_key = key;
		}
		
		#region Keys
		
		static string isPlayedTutorialsKey = "isPlayedTutorials";
		#endregion
		
		#region Properties
		public void Set_isPlayedTutorials()
		{
			GDEDataManager.SetBoolList( _key + "_" + isPlayedTutorialsKey , isPlayedTutorials);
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
			dict.TryGetBoolList(isPlayedTutorialsKey, out isPlayedTutorials);
			LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Loads data from saved data if present, otherwise sets to data defaults.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			// The list from the dictionary pass is handed to GetBoolList as the fallback, and the
			// field then holds whatever reference GetBoolList returns.
			isPlayedTutorials = GDEDataManager.GetBoolList( _key + "_" + isPlayedTutorialsKey, isPlayedTutorials);
		}
		#endregion
		#region Reset To Default
		public void Reset_isPlayedTutorials()
		{
			GDEDataManager.ResetToDefault(_key, isPlayedTutorialsKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBoolList(isPlayedTutorialsKey, out isPlayedTutorials);
		}
		/// <summary>
		/// Resets the single key and then reloads the list through LoadFromDict.
		/// </summary>
		public void ResetAll()
		{
			
			GDEDataManager.ResetToDefault(_key, isPlayedTutorialsKey);
			
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );
			LoadFromDict(_key, dictionary);
		}
		#endregion
	}
} 
