// Stand-in for GameDataEditor.GDEDataManager (Game Data Editor runtime, not available here): item defaults from the
// JSON data file in Resources, saved values in PlayerPrefs under "<item>_<field>".
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public static class GDEDataManager
	{
		const char ListSeparator = ',';

		static Dictionary<string, object> dataDictionary = new Dictionary<string, object>();

		// Items of the data file by key; each item is a Dictionary<string, object> of its field defaults.
		public static Dictionary<string, object> DataDictionary
		{
			get { return dataDictionary; }
		}

		public static bool Init(string dataFile, bool encrypted = false)
		{
			TextAsset asset = Resources.Load<TextAsset>(dataFile);
			if (asset == null)
			{
				Debug.Log("GDEDataManager: data file not found: " + dataFile);
				return false;
			}
			using (JsonDocument doc = JsonDocument.Parse(asset.text))
				dataDictionary = (Dictionary<string, object>)FromJson(doc.RootElement);
			return true;
		}

		static object FromJson(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						dict[p.Name] = FromJson(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(FromJson(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l))
						return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		public static bool Get(string key, out Dictionary<string, object> data)
		{
			object item;
			dataDictionary.TryGetValue(key, out item);
			data = item as Dictionary<string, object>;
			return data != null;
		}

		public static void ResetToDefault(string itemName, string fieldName)
		{
			PlayerPrefs.DeleteKey(itemName + "_" + fieldName);
		}

		public static bool GetBool(string key, bool defaultVal)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : defaultVal;
		}

		public static void SetBool(string key, bool val)
		{
			PlayerPrefs.SetInt(key, val ? 1 : 0);
		}

		public static int GetInt(string key, int defaultVal)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : defaultVal;
		}

		public static void SetInt(string key, int val)
		{
			PlayerPrefs.SetInt(key, val);
		}

		public static float GetFloat(string key, float defaultVal)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : defaultVal;
		}

		public static void SetFloat(string key, float val)
		{
			PlayerPrefs.SetFloat(key, val);
		}

		public static string GetString(string key, string defaultVal)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultVal;
		}

		public static void SetString(string key, string val)
		{
			PlayerPrefs.SetString(key, val);
		}

		// Art is not rebuilt: a saved texture comes back as a blank placeholder, no texture as null.
		public static Texture2D GetTexture2D(string key, Texture2D defaultVal)
		{
			if (!PlayerPrefs.HasKey(key))
				return defaultVal;
			return PlayerPrefs.GetString(key) == "" ? null : new Texture2D(1, 1);
		}

		public static void SetTexture2D(string key, Texture2D val)
		{
			PlayerPrefs.SetString(key, val == null ? "" : "texture");
		}

		// Bool list saved as "1,0,1".
		public static List<bool> GetBoolList(string key, List<bool> defaultVal)
		{
			if (!PlayerPrefs.HasKey(key))
				return defaultVal;
			List<bool> list = new List<bool>();
			string saved = PlayerPrefs.GetString(key);
			if (saved != "")
				foreach (string s in saved.Split(ListSeparator))
					list.Add(s == "1");
			return list;
		}

		public static void SetBoolList(string key, List<bool> val)
		{
			List<string> parts = new List<string>();
			foreach (bool b in val)
				parts.Add(b ? "1" : "0");
			PlayerPrefs.SetString(key, string.Join(ListSeparator, parts));
		}

		// Custom list saved as the item keys "a,b,c"; each item's own fields are saved under its key.
		public static List<T> GetCustomList<T>(string key, List<T> defaultVal) where T : IGDEData, new()
		{
			if (!PlayerPrefs.HasKey(key))
				return defaultVal;
			List<T> list = new List<T>();
			string saved = PlayerPrefs.GetString(key);
			if (saved != "")
				foreach (string itemKey in saved.Split(ListSeparator))
					list.Add(LoadCustom<T>(itemKey));
			return list;
		}

		public static void SetCustomList<T>(string key, List<T> val) where T : IGDEData
		{
			List<string> keys = new List<string>();
			foreach (T item in val)
				keys.Add(item.Key);
			PlayerPrefs.SetString(key, string.Join(ListSeparator, keys));
		}

		// Builds the generated class for an item: defaults from the data file (if it holds the item), then saved values.
		internal static T LoadCustom<T>(string itemKey) where T : IGDEData, new()
		{
			Dictionary<string, object> dict;
			Get(itemKey, out dict);
			T data = new T();
			data.LoadFromDict(itemKey, dict);
			return data;
		}
	}
}
