// WARNING - THIS FILE IS AUTO-GENERATED, DO NOT EDIT
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
	public class GDEachievementsData : IGDEData
	{
		public List<GDEachievementData> achievements;
		
		public GDEachievementsData()
		{
			_key = string.Empty;
		}
		
		public GDEachievementsData( string key )
		{
			_key = key;
		}

		#region Property Keys

		private static string achievementsKey = "achievements";

		#endregion


		#region Setters

		public void Set_achievements()
		{
			GDEDataManager.SetCustomList<GDEachievementData>(_key + "_" + achievementsKey, achievements);
		}
		#endregion

		#region Load
		
		public override void LoadFromDict( string dataKey,  Dictionary<string, object> dict )
		{
			_key = dataKey;

			// If no dict, just load from save data
			if( dict == null )
			{
				LoadFromSavedData(dataKey);
				return;
			}
			
			// Load from dict (which comes from default data that was downloaded or specified)
			dict.TryGetCustomList<GDEachievementData>(achievementsKey, out achievements);
			
			// This will check save data and use save data if it exists
			LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;

			achievements = GDEDataManager.GetCustomList<GDEachievementData>(_key + "_" + achievementsKey, achievements);
		}

		#endregion

		#region Resets
		
		public void Reset_achievements()
		{
			GDEDataManager.ResetToDefault(_key, achievementsKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList<GDEachievementData>(achievementsKey, out achievements);
			achievements = GDEDataManager.GetCustomList<GDEachievementData>(_key + "_" + achievementsKey, achievements);
			achievements.ForEach (x => x.ResetAll());
		}
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, achievementsKey);
			
			Reset_achievements();

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
		#endregion
	}
}
