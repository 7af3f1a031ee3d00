/*
 * Holds one upgrade item's record: its level, maximum level, cost interval, and a name and info
 * text in a default and seven other languages. Every value is cached in a field and mirrored in
 * GDEDataManager's saved data under the key "<_key>_<field>", and each setter writes through only
 * when the value changes. LoadFromDict takes the record's values from a dictionary and then lets
 * LoadFromSavedData replace each with a saved value where one exists. Each Reset_ method resets
 * one field through GDEDataManager and reads its value back from the record, and ResetAll resets
 * all nineteen fields and then reloads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	public class GDEupgradeItemData : IGDEData
	{
		/// <summary>
		/// The cached values: getters return them directly, and setters update them before writing
		/// to GDEDataManager so the cache and saved data agree.
		/// </summary>
		private int _level;
		private int _maxLevel;
		private int _costInterval;
		private string _name;
		private string _infoText;
		private string _koreanName;
		private string _koreanInfoText;
		private string _japaneseName;
		private string _japaneseInfoText;
		private string _chineseTraName;
		private string _chineseTraInfoText;
		private string _chineseSimName;
		private string _chineseSimInfoText;
		private string _spanishName;
		private string _spanishInfoText;
		private string _russianName;
		private string _russianInfoText;
		private string _indonesianName;
		private string _indonesianInfoText;
		public GDEupgradeItemData()
		{
			_key = string.Empty;
		}
		/// <summary>
		/// Only the key is set; fields keep their type defaults, 0 and null, until a Load method
		/// runs.
		/// </summary>
		public GDEupgradeItemData(string key)
		{
			_key = key;
		}
		
		#region Keys
		
		/// <summary>
		/// Each name serves both as the entry name in the record's dictionary and, after
		/// "&lt;_key&gt;_", as the saved-data key: a record "item1" saves its level under
		/// "item1_level".
		/// </summary>
		static string levelKey = "level";
		static string maxLevelKey = "maxLevel";
		static string costIntervalKey = "costInterval";
		static string nameKey = "name";
		static string infoTextKey = "infoText";
		static string koreanNameKey = "koreanName";
		static string koreanInfoTextKey = "koreanInfoText";
		static string japaneseNameKey = "japaneseName";
		static string japaneseInfoTextKey = "japaneseInfoText";
		static string chineseTraNameKey = "chineseTraName";
		static string chineseTraInfoTextKey = "chineseTraInfoText";
		static string chineseSimNameKey = "chineseSimName";
		static string chineseSimInfoTextKey = "chineseSimInfoText";
		static string spanishNameKey = "spanishName";
		static string spanishInfoTextKey = "spanishInfoText";
		static string russianNameKey = "russianName";
		static string russianInfoTextKey = "russianInfoText";
		static string indonesianNameKey = "indonesianName";
		static string indonesianInfoTextKey = "indonesianInfoText";
		#endregion
		
		#region Properties
		
		/// <summary>
		/// Getting is a plain read; setting calls GDEDataManager.SetInt only when the value
		/// differs, so assigning the same level twice writes once.
		/// </summary>
		public int level
		{
			get
			{
				return _level;
			}
			set
			{
				// The field is updated first so the value passed to SetInt is the new one.
				if (_level != value)
				{
					_level = value;
					GDEDataManager.SetInt( _key + "_" + levelKey , _level);
				}
			}
		}
		public int maxLevel
		{
			get
			{
				return _maxLevel;
			}
			set
			{
				if (_maxLevel != value)
				{
					_maxLevel = value;
					GDEDataManager.SetInt( _key + "_" + maxLevelKey , _maxLevel);
				}
			}
		}
		public int costInterval
		{
			get
			{
				return _costInterval;
			}
			set
			{
				if (_costInterval != value)
				{
					_costInterval = value;
					GDEDataManager.SetInt( _key + "_" + costIntervalKey , _costInterval);
				}
			}
		}
		/// <summary>
		/// For strings != compares contents, so an equal string from elsewhere causes no write; a
		/// change to or from null does call SetString.
		/// </summary>
		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				if (_name != value)
				{
					_name = value;
					GDEDataManager.SetString( _key + "_" + nameKey , _name);
				}
			}
		}
		public string infoText
		{
			get
			{
				return _infoText;
			}
			set
			{
				if (_infoText != value)
				{
					_infoText = value;
					GDEDataManager.SetString( _key + "_" + infoTextKey , _infoText);
				}
			}
		}
		/// <summary>
		/// The seven language pairs below follow the same pattern: a name and an info text, each
		/// cached and saved under its own key.
		/// </summary>
		public string koreanName
		{
			get
			{
				return _koreanName;
			}
			set
			{
				if (_koreanName != value)
				{
					_koreanName = value;
					GDEDataManager.SetString( _key + "_" + koreanNameKey , _koreanName);
				}
			}
		}
		public string koreanInfoText
		{
			get
			{
				return _koreanInfoText;
			}
			set
			{
				if (_koreanInfoText != value)
				{
					_koreanInfoText = value;
					GDEDataManager.SetString( _key + "_" + koreanInfoTextKey , _koreanInfoText);
				}
			}
		}
		public string japaneseName
		{
			get
			{
				return _japaneseName;
			}
			set
			{
				if (_japaneseName != value)
				{
					_japaneseName = value;
					GDEDataManager.SetString( _key + "_" + japaneseNameKey , _japaneseName);
				}
			}
		}
		public string japaneseInfoText
		{
			get
			{
				return _japaneseInfoText;
			}
			set
			{
				if (_japaneseInfoText != value)
				{
					_japaneseInfoText = value;
					GDEDataManager.SetString( _key + "_" + japaneseInfoTextKey , _japaneseInfoText);
				}
			}
		}
		public string chineseTraName
		{
			get
			{
				return _chineseTraName;
			}
			set
			{
				if (_chineseTraName != value)
				{
					_chineseTraName = value;
					GDEDataManager.SetString( _key + "_" + chineseTraNameKey , _chineseTraName);
				}
			}
		}
		public string chineseTraInfoText
		{
			get
			{
				return _chineseTraInfoText;
			}
			set
			{
				if (_chineseTraInfoText != value)
				{
					_chineseTraInfoText = value;
					GDEDataManager.SetString( _key + "_" + chineseTraInfoTextKey , _chineseTraInfoText);
				}
			}
		}
		public string chineseSimName
		{
			get
			{
				return _chineseSimName;
			}
			set
			{
				if (_chineseSimName != value)
				{
					_chineseSimName = value;
					GDEDataManager.SetString( _key + "_" + chineseSimNameKey , _chineseSimName);
				}
			}
		}
		public string chineseSimInfoText
		{
			get
			{
				return _chineseSimInfoText;
			}
			set
			{
				if (_chineseSimInfoText != value)
				{
					_chineseSimInfoText = value;
					GDEDataManager.SetString( _key + "_" + chineseSimInfoTextKey , _chineseSimInfoText);
				}
			}
		}
		public string spanishName
		{
			get
			{
				return _spanishName;
			}
			set
			{
				if (_spanishName != value)
				{
					_spanishName = value;
					GDEDataManager.SetString( _key + "_" + spanishNameKey , _spanishName);
				}
			}
		}
		public string spanishInfoText
		{
			get
			{
				return _spanishInfoText;
			}
			set
			{
				if (_spanishInfoText != value)
				{
					_spanishInfoText = value;
					GDEDataManager.SetString( _key + "_" + spanishInfoTextKey , _spanishInfoText);
				}
			}
		}
		public string russianName
		{
			get
			{
				return _russianName;
			}
			set
			{
				if (_russianName != value)
				{
					_russianName = value;
					GDEDataManager.SetString( _key + "_" + russianNameKey , _russianName);
				}
			}
		}
		public string russianInfoText
		{
			get
			{
				return _russianInfoText;
			}
			set
			{
				if (_russianInfoText != value)
				{
					_russianInfoText = value;
					GDEDataManager.SetString( _key + "_" + russianInfoTextKey , _russianInfoText);
				}
			}
		}
		public string indonesianName
		{
			get
			{
				return _indonesianName;
			}
			set
			{
				if (_indonesianName != value)
				{
					_indonesianName = value;
					GDEDataManager.SetString( _key + "_" + indonesianNameKey , _indonesianName);
				}
			}
		}
		public string indonesianInfoText
		{
			get
			{
				return _indonesianInfoText;
			}
			set
			{
				if (_indonesianInfoText != value)
				{
					_indonesianInfoText = value;
					GDEDataManager.SetString( _key + "_" + indonesianInfoTextKey , _indonesianInfoText);
				}
			}
		}
		#endregion
		
		#region Load
		/// <summary>
		/// The dictionary supplies the record's values; LoadFromSavedData then lets saved data
		/// override them field by field. The key is stored first, since every saved-data key is
		/// built from it.
		/// </summary>
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			// With no dictionary only saved data is read, and each field falls back to the value
			// it already holds.
			if (null == dict)
			{
				LoadFromSavedData(dataKey);
				return;
			}
			// Filling every field before the saved-data pass makes these dictionary values the
			// fallbacks that GetInt and GetString receive.
			dict.TryGetInt(levelKey, out _level);
			dict.TryGetInt(maxLevelKey, out _maxLevel);
			dict.TryGetInt(costIntervalKey, out _costInterval);
			dict.TryGetString(nameKey, out _name);
			dict.TryGetString(infoTextKey, out _infoText);
			dict.TryGetString(koreanNameKey, out _koreanName);
			dict.TryGetString(koreanInfoTextKey, out _koreanInfoText);
			dict.TryGetString(japaneseNameKey, out _japaneseName);
			dict.TryGetString(japaneseInfoTextKey, out _japaneseInfoText);
			dict.TryGetString(chineseTraNameKey, out _chineseTraName);
			dict.TryGetString(chineseTraInfoTextKey, out _chineseTraInfoText);
			dict.TryGetString(chineseSimNameKey, out _chineseSimName);
			dict.TryGetString(chineseSimInfoTextKey, out _chineseSimInfoText);
			dict.TryGetString(spanishNameKey, out _spanishName);
			dict.TryGetString(spanishInfoTextKey, out _spanishInfoText);
			dict.TryGetString(russianNameKey, out _russianName);
			dict.TryGetString(russianInfoTextKey, out _russianInfoText);
			dict.TryGetString(indonesianNameKey, out _indonesianName);
			dict.TryGetString(indonesianInfoTextKey, out _indonesianInfoText);
			LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Loads data from saved data if present, otherwise sets to data defaults.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			// Each field passes its current value as the fallback: with level 1 from the
			// dictionary and a saved "item1_level" of 3, _level ends at 3; with nothing saved it
			// stays 1.
			_level = GDEDataManager.GetInt( _key + "_" + levelKey, _level);
			_maxLevel = GDEDataManager.GetInt( _key + "_" + maxLevelKey, _maxLevel);
			_costInterval = GDEDataManager.GetInt( _key + "_" + costIntervalKey, _costInterval);
			_name = GDEDataManager.GetString( _key + "_" + nameKey, _name);
			_infoText = GDEDataManager.GetString( _key + "_" + infoTextKey, _infoText);
			_koreanName = GDEDataManager.GetString( _key + "_" + koreanNameKey, _koreanName);
			_koreanInfoText = GDEDataManager.GetString( _key + "_" + koreanInfoTextKey, _koreanInfoText);
			_japaneseName = GDEDataManager.GetString( _key + "_" + japaneseNameKey, _japaneseName);
			_japaneseInfoText = GDEDataManager.GetString( _key + "_" + japaneseInfoTextKey, _japaneseInfoText);
			_chineseTraName = GDEDataManager.GetString( _key + "_" + chineseTraNameKey, _chineseTraName);
			_chineseTraInfoText = GDEDataManager.GetString( _key + "_" + chineseTraInfoTextKey, _chineseTraInfoText);
			_chineseSimName = GDEDataManager.GetString( _key + "_" + chineseSimNameKey, _chineseSimName);
			_chineseSimInfoText = GDEDataManager.GetString( _key + "_" + chineseSimInfoTextKey, _chineseSimInfoText);
			_spanishName = GDEDataManager.GetString( _key + "_" + spanishNameKey, _spanishName);
			_spanishInfoText = GDEDataManager.GetString( _key + "_" + spanishInfoTextKey, _spanishInfoText);
			_russianName = GDEDataManager.GetString( _key + "_" + russianNameKey, _russianName);
			_russianInfoText = GDEDataManager.GetString( _key + "_" + russianInfoTextKey, _russianInfoText);
			_indonesianName = GDEDataManager.GetString( _key + "_" + indonesianNameKey, _indonesianName);
			_indonesianInfoText = GDEDataManager.GetString( _key + "_" + indonesianInfoTextKey, _indonesianInfoText);
		}
		#endregion
		#region Reset To Default
		/// <summary>
		/// Resets the saved level, then rereads the record and takes its level entry. The field is
		/// assigned directly, not through the property, so this reload triggers no SetInt.
		/// </summary>
		public void Reset_level()
		{
			GDEDataManager.ResetToDefault(_key, levelKey);
			Dictionary<string, object> dictionary; 
			// Fetches the record's whole dictionary even though only one entry is read back.
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(levelKey, out _level);
		}
		
		public void Reset_maxLevel()
		{
			GDEDataManager.ResetToDefault(_key, maxLevelKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(maxLevelKey, out _maxLevel);
		}
		
		public void Reset_costInterval()
		{
			GDEDataManager.ResetToDefault(_key, costIntervalKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(costIntervalKey, out _costInterval);
		}
		
		/// <summary>
		/// Same steps as the int resets, read back with TryGetString for a string field.
		/// </summary>
		public void Reset_name()
		{
			GDEDataManager.ResetToDefault(_key, nameKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(nameKey, out _name);
		}
		
		public void Reset_infoText()
		{
			GDEDataManager.ResetToDefault(_key, infoTextKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(infoTextKey, out _infoText);
		}
		
		public void Reset_koreanName()
		{
			GDEDataManager.ResetToDefault(_key, koreanNameKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(koreanNameKey, out _koreanName);
		}
		
		public void Reset_koreanInfoText()
		{
			GDEDataManager.ResetToDefault(_key, koreanInfoTextKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(koreanInfoTextKey, out _koreanInfoText);
		}
		
		public void Reset_japaneseName()
		{
			GDEDataManager.ResetToDefault(_key, japaneseNameKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(japaneseNameKey, out _japaneseName);
		}
		
		public void Reset_japaneseInfoText()
		{
			GDEDataManager.ResetToDefault(_key, japaneseInfoTextKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(japaneseInfoTextKey, out _japaneseInfoText);
		}
		
		public void Reset_chineseTraName()
		{
			GDEDataManager.ResetToDefault(_key, chineseTraNameKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(chineseTraNameKey, out _chineseTraName);
		}
		
		public void Reset_chineseTraInfoText()
		{
			GDEDataManager.ResetToDefault(_key, chineseTraInfoTextKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(chineseTraInfoTextKey, out _chineseTraInfoText);
		}
		
		public void Reset_chineseSimName()
		{
			GDEDataManager.ResetToDefault(_key, chineseSimNameKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(chineseSimNameKey, out _chineseSimName);
		}
		
		public void Reset_chineseSimInfoText()
		{
			GDEDataManager.ResetToDefault(_key, chineseSimInfoTextKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(chineseSimInfoTextKey, out _chineseSimInfoText);
		}
		
		public void Reset_spanishName()
		{
			GDEDataManager.ResetToDefault(_key, spanishNameKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(spanishNameKey, out _spanishName);
		}
		
		public void Reset_spanishInfoText()
		{
			GDEDataManager.ResetToDefault(_key, spanishInfoTextKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(spanishInfoTextKey, out _spanishInfoText);
		}
		
		public void Reset_russianName()
		{
			GDEDataManager.ResetToDefault(_key, russianNameKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(russianNameKey, out _russianName);
		}
		
		public void Reset_russianInfoText()
		{
			GDEDataManager.ResetToDefault(_key, russianInfoTextKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(russianInfoTextKey, out _russianInfoText);
		}
		
		public void Reset_indonesianName()
		{
			GDEDataManager.ResetToDefault(_key, indonesianNameKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(indonesianNameKey, out _indonesianName);
		}
		
		public void Reset_indonesianInfoText()
		{
			GDEDataManager.ResetToDefault(_key, indonesianInfoTextKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(indonesianInfoTextKey, out _indonesianInfoText);
		}
		/// <summary>
		/// All nineteen saved fields are reset first, then the record is fetched once and every
		/// field reloaded, rather than nineteen separate fetches.
		/// </summary>
		public void ResetAll()
		{
			
			GDEDataManager.ResetToDefault(_key, levelKey);
			GDEDataManager.ResetToDefault(_key, maxLevelKey);
			GDEDataManager.ResetToDefault(_key, costIntervalKey);
			GDEDataManager.ResetToDefault(_key, nameKey);
			GDEDataManager.ResetToDefault(_key, infoTextKey);
			GDEDataManager.ResetToDefault(_key, koreanNameKey);
			GDEDataManager.ResetToDefault(_key, koreanInfoTextKey);
			GDEDataManager.ResetToDefault(_key, japaneseNameKey);
			GDEDataManager.ResetToDefault(_key, japaneseInfoTextKey);
			GDEDataManager.ResetToDefault(_key, chineseTraNameKey);
			GDEDataManager.ResetToDefault(_key, chineseTraInfoTextKey);
			GDEDataManager.ResetToDefault(_key, chineseSimNameKey);
			GDEDataManager.ResetToDefault(_key, chineseSimInfoTextKey);
			GDEDataManager.ResetToDefault(_key, spanishNameKey);
			GDEDataManager.ResetToDefault(_key, spanishInfoTextKey);
			GDEDataManager.ResetToDefault(_key, russianNameKey);
			GDEDataManager.ResetToDefault(_key, russianInfoTextKey);
			GDEDataManager.ResetToDefault(_key, indonesianNameKey);
			GDEDataManager.ResetToDefault(_key, indonesianInfoTextKey);
			
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );
			// LoadFromDict ends in LoadFromSavedData, so any saved value the resets left in place
			// still wins; a null dictionary makes it read saved data alone.
			LoadFromDict(_key, dictionary);
		}
		#endregion
	}
} 
