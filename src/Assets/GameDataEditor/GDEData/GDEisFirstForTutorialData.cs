/*
 * This record type has no fields, so loading and resetting only set _key; both branches of
 * LoadFromDict end in LoadFromSavedData, which does nothing else.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	public class GDEisFirstForTutorialData : IGDEData
	{
		public GDEisFirstForTutorialData()
		{
			_key = string.Empty;
		}
		public GDEisFirstForTutorialData(string key)
		{
			_key = key;
		}
		
		#region Keys
		
		#endregion
		
		#region Properties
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
			LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Loads data from saved data if present, otherwise sets to data defaults.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
		}
		#endregion
		#region Reset To Default
		/// <summary>
		/// Fetches the record's dictionary and passes it on, but with no fields to fill, the net
		/// effect is only reassigning _key.
		/// </summary>
		public void ResetAll()
		{
			
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );
			LoadFromDict(_key, dictionary);
		}
		#endregion
	}
} 
