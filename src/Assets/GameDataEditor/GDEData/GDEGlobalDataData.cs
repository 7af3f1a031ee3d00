/*
 * Holds one global game-data record of flags, counters and two floats in private fields. Each
 * field sits behind a property whose setter sends changed values to GDEDataManager under the key
 * "<_key>_<field key>". LoadFromDict fills the fields from a definition dictionary, then overlays
 * them through LoadFromSavedData, which passes each current field to GDEDataManager as the
 * fallback. The Reset_ methods reset one key and re-read that field from the record's dictionary;
 * ResetAll resets every key and reloads the whole record. _key is inherited from IGDEData and
 * builds every storage key, so a setter or reset must not run before it holds the record key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	public class GDEGlobalDataData : IGDEData
	{
		/// <summary>
		/// These backing fields mirror the stored values. Reading a property never calls
		/// GDEDataManager, so each getter returns whatever the last load, set or reset left here.
		/// </summary>
		private bool _noAD_purchased;
		private bool _startItem0;
		private bool _startItem1;
		private bool _startItem2;
		private bool _soundEnable;
		private bool _graphicEnable;
		private bool _isRating;
		private int _totalGold;
		private int _progressStage;
		private int _gamePlayed;
		private int _progressLevel;
		private float _speedLimit;
		private float _version;
		/// <summary>
		/// Leaves _key empty, so a setter called before any load would store under keys such as
		/// "_totalGold" until LoadFromDict or LoadFromSavedData supplies the record key.
		/// </summary>
		public GDEGlobalDataData()
		{
			_key = string.Empty;
		}
		/// <summary>
		/// Stores the record key without loading anything. Fields stay at their type defaults
		/// (false, 0, 0f) until a load method runs.
		/// </summary>
		public GDEGlobalDataData(string key)
		{
			_key = key;
		}
		
		#region Keys
		
		/// <summary>
		/// These are field names inside the record; each is appended to _key with an underscore to
		/// form the storage key. For example, _key "GlobalData" with totalGoldKey gives
		/// "GlobalData_totalGold".
		/// </summary>
		static string noAD_purchasedKey = "noAD_purchased";
		static string startItem0Key = "startItem0";
		static string startItem1Key = "startItem1";
		static string startItem2Key = "startItem2";
		static string soundEnableKey = "soundEnable";
		static string graphicEnableKey = "graphicEnable";
		static string isRatingKey = "isRating";
		static string totalGoldKey = "totalGold";
		static string progressStageKey = "progressStage";
		static string gamePlayedKey = "gamePlayed";
		static string progressLevelKey = "progressLevel";
		static string speedLimitKey = "speedLimit";
		static string versionKey = "version";
		#endregion
		
		#region Properties
		
		/// <summary>
		/// The setter writes through to GDEDataManager only when the value differs from the current
		/// field, so assigning the same value makes no call. Every property below follows this
		/// pattern, using SetBool, SetInt or SetFloat to match its type.
		/// </summary>
		public bool noAD_purchased
		{
			get
			{
				return _noAD_purchased;
			}
			set
			{
				if (_noAD_purchased != value)
				{
					_noAD_purchased = value;
					GDEDataManager.SetBool( _key + "_" + noAD_purchasedKey , _noAD_purchased);
				}
			}
		}
		public bool startItem0
		{
			get
			{
				return _startItem0;
			}
			set
			{
				if (_startItem0 != value)
				{
					_startItem0 = value;
					GDEDataManager.SetBool( _key + "_" + startItem0Key , _startItem0);
				}
			}
		}
		public bool startItem1
		{
			get
			{
				return _startItem1;
			}
			set
			{
				if (_startItem1 != value)
				{
					_startItem1 = value;
					GDEDataManager.SetBool( _key + "_" + startItem1Key , _startItem1);
				}
			}
		}
		public bool startItem2
		{
			get
			{
				return _startItem2;
			}
			set
			{
				if (_startItem2 != value)
				{
					_startItem2 = value;
					GDEDataManager.SetBool( _key + "_" + startItem2Key , _startItem2);
				}
			}
		}
		public bool soundEnable
		{
			get
			{
				return _soundEnable;
			}
			set
			{
				if (_soundEnable != value)
				{
					_soundEnable = value;
					GDEDataManager.SetBool( _key + "_" + soundEnableKey , _soundEnable);
				}
			}
		}
		public bool graphicEnable
		{
			get
			{
				return _graphicEnable;
			}
			set
			{
				if (_graphicEnable != value)
				{
					_graphicEnable = value;
					GDEDataManager.SetBool( _key + "_" + graphicEnableKey , _graphicEnable);
				}
			}
		}
		public bool isRating
		{
			get
			{
				return _isRating;
			}
			set
			{
				if (_isRating != value)
				{
					_isRating = value;
					GDEDataManager.SetBool( _key + "_" + isRatingKey , _isRating);
				}
			}
		}
		/// <summary>
		/// There is no range check, so any int, negative included, is stored as given whenever it
		/// differs from the current total.
		/// </summary>
		public int totalGold
		{
			get
			{
				return _totalGold;
			}
			set
			{
				if (_totalGold != value)
				{
					_totalGold = value;
					GDEDataManager.SetInt( _key + "_" + totalGoldKey , _totalGold);
				}
			}
		}
		public int progressStage
		{
			get
			{
				return _progressStage;
			}
			set
			{
				if (_progressStage != value)
				{
					_progressStage = value;
					GDEDataManager.SetInt( _key + "_" + progressStageKey , _progressStage);
				}
			}
		}
		public int gamePlayed
		{
			get
			{
				return _gamePlayed;
			}
			set
			{
				if (_gamePlayed != value)
				{
					_gamePlayed = value;
					GDEDataManager.SetInt( _key + "_" + gamePlayedKey , _gamePlayed);
				}
			}
		}
		public int progressLevel
		{
			get
			{
				return _progressLevel;
			}
			set
			{
				if (_progressLevel != value)
				{
					_progressLevel = value;
					GDEDataManager.SetInt( _key + "_" + progressLevelKey , _progressLevel);
				}
			}
		}
		/// <summary>
		/// The float != comparison is exact, so a value that differs only in the last bit still
		/// counts as a change and triggers SetFloat.
		/// </summary>
		public float speedLimit
		{
			get
			{
				return _speedLimit;
			}
			set
			{
				if (_speedLimit != value)
				{
					_speedLimit = value;
					GDEDataManager.SetFloat( _key + "_" + speedLimitKey , _speedLimit);
				}
			}
		}
		public float version
		{
			get
			{
				return _version;
			}
			set
			{
				if (_version != value)
				{
					_version = value;
					GDEDataManager.SetFloat( _key + "_" + versionKey , _version);
				}
			}
		}
		#endregion
		
		#region Load
		/// <summary>
		/// _key is set first because LoadFromSavedData builds its lookup keys from it. A null dict
		/// skips the dictionary pass and only overlays stored values onto the current fields.
		/// </summary>
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			if (null == dict)
			{
				LoadFromSavedData(dataKey);
				return;
			}
			// Dictionary values go straight into the backing fields and bypass the setters, so
			// nothing is written back to GDEDataManager during a load.
			dict.TryGetBool(noAD_purchasedKey, out _noAD_purchased);
			dict.TryGetBool(startItem0Key, out _startItem0);
			dict.TryGetBool(startItem1Key, out _startItem1);
			dict.TryGetBool(startItem2Key, out _startItem2);
			dict.TryGetBool(soundEnableKey, out _soundEnable);
			dict.TryGetBool(graphicEnableKey, out _graphicEnable);
			dict.TryGetBool(isRatingKey, out _isRating);
			dict.TryGetInt(totalGoldKey, out _totalGold);
			dict.TryGetInt(progressStageKey, out _progressStage);
			dict.TryGetInt(gamePlayedKey, out _gamePlayed);
			dict.TryGetInt(progressLevelKey, out _progressLevel);
			dict.TryGetFloat(speedLimitKey, out _speedLimit);
			dict.TryGetFloat(versionKey, out _version);
			// This runs after the dictionary pass so that stored values take priority; each field
			// just read becomes the fallback argument for its GetX call.
			LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Loads data from saved data if present, otherwise sets to data defaults.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			// Each GetX call receives the field's current value as its second argument, so
			// whatever the dictionary pass or an earlier load left in the field is the fallback
			// GDEDataManager is given.
			_key = dataKey;
			_noAD_purchased = GDEDataManager.GetBool( _key + "_" + noAD_purchasedKey, _noAD_purchased);
			_startItem0 = GDEDataManager.GetBool( _key + "_" + startItem0Key, _startItem0);
			_startItem1 = GDEDataManager.GetBool( _key + "_" + startItem1Key, _startItem1);
			_startItem2 = GDEDataManager.GetBool( _key + "_" + startItem2Key, _startItem2);
			_soundEnable = GDEDataManager.GetBool( _key + "_" + soundEnableKey, _soundEnable);
			_graphicEnable = GDEDataManager.GetBool( _key + "_" + graphicEnableKey, _graphicEnable);
			_isRating = GDEDataManager.GetBool( _key + "_" + isRatingKey, _isRating);
			_totalGold = GDEDataManager.GetInt( _key + "_" + totalGoldKey, _totalGold);
			_progressStage = GDEDataManager.GetInt( _key + "_" + progressStageKey, _progressStage);
			_gamePlayed = GDEDataManager.GetInt( _key + "_" + gamePlayedKey, _gamePlayed);
			_progressLevel = GDEDataManager.GetInt( _key + "_" + progressLevelKey, _progressLevel);
			_speedLimit = GDEDataManager.GetFloat( _key + "_" + speedLimitKey, _speedLimit);
			_version = GDEDataManager.GetFloat( _key + "_" + versionKey, _version);
		}
		#endregion
		#region Reset To Default
		/// <summary>
		/// ResetToDefault runs before Get, so the value copied back is read after the reset call.
		/// Only this field is refreshed; the others keep their in-memory values. Every Reset_
		/// method below repeats this with its own key and TryGet type.
		/// </summary>
		public void Reset_noAD_purchased()
		{
			GDEDataManager.ResetToDefault(_key, noAD_purchasedKey);
			Dictionary<string, object> dictionary; 
			// The value is copied from the record's dictionary straight into the backing field,
			// not through the setter, so no SetBool follows the reset.
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBool(noAD_purchasedKey, out _noAD_purchased);
		}
		
		public void Reset_startItem0()
		{
			GDEDataManager.ResetToDefault(_key, startItem0Key);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBool(startItem0Key, out _startItem0);
		}
		
		public void Reset_startItem1()
		{
			GDEDataManager.ResetToDefault(_key, startItem1Key);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBool(startItem1Key, out _startItem1);
		}
		
		public void Reset_startItem2()
		{
			GDEDataManager.ResetToDefault(_key, startItem2Key);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBool(startItem2Key, out _startItem2);
		}
		
		public void Reset_soundEnable()
		{
			GDEDataManager.ResetToDefault(_key, soundEnableKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBool(soundEnableKey, out _soundEnable);
		}
		
		public void Reset_graphicEnable()
		{
			GDEDataManager.ResetToDefault(_key, graphicEnableKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBool(graphicEnableKey, out _graphicEnable);
		}
		
		public void Reset_isRating()
		{
			GDEDataManager.ResetToDefault(_key, isRatingKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBool(isRatingKey, out _isRating);
		}
		
		public void Reset_totalGold()
		{
			GDEDataManager.ResetToDefault(_key, totalGoldKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(totalGoldKey, out _totalGold);
		}
		
		public void Reset_progressStage()
		{
			GDEDataManager.ResetToDefault(_key, progressStageKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(progressStageKey, out _progressStage);
		}
		
		public void Reset_gamePlayed()
		{
			GDEDataManager.ResetToDefault(_key, gamePlayedKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(gamePlayedKey, out _gamePlayed);
		}
		
		public void Reset_progressLevel()
		{
			GDEDataManager.ResetToDefault(_key, progressLevelKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(progressLevelKey, out _progressLevel);
		}
		
		public void Reset_speedLimit()
		{
			GDEDataManager.ResetToDefault(_key, speedLimitKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetFloat(speedLimitKey, out _speedLimit);
		}
		
		public void Reset_version()
		{
			GDEDataManager.ResetToDefault(_key, versionKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetFloat(versionKey, out _version);
		}
		/// <summary>
		/// Resets all thirteen field keys, in a different order from the declarations, and then
		/// reloads through LoadFromDict, which reads the dictionary and overlays stored values. A
		/// new field needs its own ResetToDefault line here too.
		/// </summary>
		public void ResetAll()
		{
			
			GDEDataManager.ResetToDefault(_key, totalGoldKey);
			GDEDataManager.ResetToDefault(_key, speedLimitKey);
			GDEDataManager.ResetToDefault(_key, progressStageKey);
			GDEDataManager.ResetToDefault(_key, versionKey);
			GDEDataManager.ResetToDefault(_key, gamePlayedKey);
			GDEDataManager.ResetToDefault(_key, noAD_purchasedKey);
			GDEDataManager.ResetToDefault(_key, progressLevelKey);
			GDEDataManager.ResetToDefault(_key, startItem0Key);
			GDEDataManager.ResetToDefault(_key, startItem1Key);
			GDEDataManager.ResetToDefault(_key, startItem2Key);
			GDEDataManager.ResetToDefault(_key, soundEnableKey);
			GDEDataManager.ResetToDefault(_key, graphicEnableKey);
			GDEDataManager.ResetToDefault(_key, isRatingKey);
			
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );
			// If Get leaves dictionary null, LoadFromDict's null branch reloads stored values
			// only.
			LoadFromDict(_key, dictionary);
		}
		#endregion
	}
} 
