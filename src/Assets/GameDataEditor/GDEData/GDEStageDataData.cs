/*
 * Holds one stage's record: a completion flag, three int counters and three float bests.
 * Write-through properties send changed values to GDEDataManager under "<_key>_<field key>".
 * Loading reads a definition dictionary into the fields and then lets stored values override them,
 * with each field's current value given as the fallback. Per-field Reset_ methods and ResetAll
 * reset keys and then re-read the record so the in-memory fields follow. Because every storage key
 * starts with _key, the record key passed in separates one stage's values from another's:
 * "stage0Data_bestSpeed" versus "stage2Data_bestSpeed".
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	public class GDEStageDataData : IGDEData
	{
		private bool _isComplete;
		private int _bestEarned;
		private int _bestSmashed;
		private int _playNum;
		private float _bestProgress;
		private float _bestSpeed;
		private float _bestRecord;
		/// <summary>
		/// With an empty _key, a setter called before loading would store under keys such as
		/// "_playNum".
		/// </summary>
		public GDEStageDataData()
		{
			_key = string.Empty;
		}
		public GDEStageDataData(string key)
		{
			_key = key;
		}
		
		#region Keys
		
		/// <summary>
		/// Each name is appended to _key to form a storage key; with _key "stage0Data",
		/// bestRecordKey gives "stage0Data_bestRecord".
		/// </summary>
		static string isCompleteKey = "isComplete";
		static string bestEarnedKey = "bestEarned";
		static string bestSmashedKey = "bestSmashed";
		static string playNumKey = "playNum";
		static string bestProgressKey = "bestProgress";
		static string bestSpeedKey = "bestSpeed";
		static string bestRecordKey = "bestRecord";
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Setters write only on change, so setting isComplete to true twice calls SetBool once.
		/// The int and float properties below use SetInt and SetFloat the same way, with exact
		/// float comparison.
		/// </summary>
		public bool isComplete
		{
			get
			{
				return _isComplete;
			}
			set
			{
				if (_isComplete != value)
				{
					_isComplete = value;
					GDEDataManager.SetBool( _key + "_" + isCompleteKey , _isComplete);
				}
			}
		}
		public int bestEarned
		{
			get
			{
				return _bestEarned;
			}
			set
			{
				if (_bestEarned != value)
				{
					_bestEarned = value;
					GDEDataManager.SetInt( _key + "_" + bestEarnedKey , _bestEarned);
				}
			}
		}
		public int bestSmashed
		{
			get
			{
				return _bestSmashed;
			}
			set
			{
				if (_bestSmashed != value)
				{
					_bestSmashed = value;
					GDEDataManager.SetInt( _key + "_" + bestSmashedKey , _bestSmashed);
				}
			}
		}
		/// <summary>
		/// There is no increment helper: a caller reads playNum, adds to it and assigns the result,
		/// which issues one SetInt for each changed value.
		/// </summary>
		public int playNum
		{
			get
			{
				return _playNum;
			}
			set
			{
				if (_playNum != value)
				{
					_playNum = value;
					GDEDataManager.SetInt( _key + "_" + playNumKey , _playNum);
				}
			}
		}
		public float bestProgress
		{
			get
			{
				return _bestProgress;
			}
			set
			{
				if (_bestProgress != value)
				{
					_bestProgress = value;
					GDEDataManager.SetFloat( _key + "_" + bestProgressKey , _bestProgress);
				}
			}
		}
		public float bestSpeed
		{
			get
			{
				return _bestSpeed;
			}
			set
			{
				if (_bestSpeed != value)
				{
					_bestSpeed = value;
					GDEDataManager.SetFloat( _key + "_" + bestSpeedKey , _bestSpeed);
				}
			}
		}
		public float bestRecord
		{
			get
			{
				return _bestRecord;
			}
			set
			{
				if (_bestRecord != value)
				{
					_bestRecord = value;
					GDEDataManager.SetFloat( _key + "_" + bestRecordKey , _bestRecord);
				}
			}
		}
		#endregion
		
		#region Load
		/// <summary>
		/// Fields are filled directly from the dictionary without setters, so nothing is written,
		/// and LoadFromSavedData then overlays stored values. A null dict goes straight to stored
		/// values, using the current fields as fallbacks.
		/// </summary>
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			if (null == dict)
			{
				LoadFromSavedData(dataKey);
				return;
			}
			dict.TryGetBool(isCompleteKey, out _isComplete);
			dict.TryGetInt(bestEarnedKey, out _bestEarned);
			dict.TryGetInt(bestSmashedKey, out _bestSmashed);
			dict.TryGetInt(playNumKey, out _playNum);
			dict.TryGetFloat(bestProgressKey, out _bestProgress);
			dict.TryGetFloat(bestSpeedKey, out _bestSpeed);
			dict.TryGetFloat(bestRecordKey, out _bestRecord);
			LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Loads data from saved data if present, otherwise sets to data defaults.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			_isComplete = GDEDataManager.GetBool( _key + "_" + isCompleteKey, _isComplete);
			_bestEarned = GDEDataManager.GetInt( _key + "_" + bestEarnedKey, _bestEarned);
			_bestSmashed = GDEDataManager.GetInt( _key + "_" + bestSmashedKey, _bestSmashed);
			_playNum = GDEDataManager.GetInt( _key + "_" + playNumKey, _playNum);
			_bestProgress = GDEDataManager.GetFloat( _key + "_" + bestProgressKey, _bestProgress);
			_bestSpeed = GDEDataManager.GetFloat( _key + "_" + bestSpeedKey, _bestSpeed);
			_bestRecord = GDEDataManager.GetFloat( _key + "_" + bestRecordKey, _bestRecord);
		}
		#endregion
		#region Reset To Default
		/// <summary>
		/// ResetToDefault comes before Get so the value copied into _isComplete is read after the
		/// reset. The other Reset_ methods differ only in key and TryGet type.
		/// </summary>
		public void Reset_isComplete()
		{
			GDEDataManager.ResetToDefault(_key, isCompleteKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBool(isCompleteKey, out _isComplete);
		}
		
		public void Reset_bestEarned()
		{
			GDEDataManager.ResetToDefault(_key, bestEarnedKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(bestEarnedKey, out _bestEarned);
		}
		
		public void Reset_bestSmashed()
		{
			GDEDataManager.ResetToDefault(_key, bestSmashedKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(bestSmashedKey, out _bestSmashed);
		}
		
		public void Reset_playNum()
		{
			GDEDataManager.ResetToDefault(_key, playNumKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(playNumKey, out _playNum);
		}
		
		public void Reset_bestProgress()
		{
			GDEDataManager.ResetToDefault(_key, bestProgressKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetFloat(bestProgressKey, out _bestProgress);
		}
		
		public void Reset_bestSpeed()
		{
			GDEDataManager.ResetToDefault(_key, bestSpeedKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetFloat(bestSpeedKey, out _bestSpeed);
		}
		
		public void Reset_bestRecord()
		{
			GDEDataManager.ResetToDefault(_key, bestRecordKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetFloat(bestRecordKey, out _bestRecord);
		}
		/// <summary>
		/// Resets all seven field keys and then reloads; LoadFromDict refreshes every field, so no
		/// per-field Reset_ call is needed afterwards.
		/// </summary>
		public void ResetAll()
		{
			
			GDEDataManager.ResetToDefault(_key, bestProgressKey);
			GDEDataManager.ResetToDefault(_key, bestEarnedKey);
			GDEDataManager.ResetToDefault(_key, bestSmashedKey);
			GDEDataManager.ResetToDefault(_key, bestSpeedKey);
			GDEDataManager.ResetToDefault(_key, isCompleteKey);
			GDEDataManager.ResetToDefault(_key, bestRecordKey);
			GDEDataManager.ResetToDefault(_key, playNumKey);
			
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );
			LoadFromDict(_key, dictionary);
		}
		#endregion
	}
} 
