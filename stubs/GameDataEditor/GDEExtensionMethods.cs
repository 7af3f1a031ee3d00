// Stand-in for the Game Data Editor's dictionary helpers (Game Data Editor runtime, not available here): read a field
// default out of an item's dictionary from the data file.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameDataEditor
{
	public static class GDEExtensionMethods
	{
		public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
		{
			object o;
			bool found = dict.TryGetValue(key, out o) && o is bool;
			value = found && (bool)o;
			return found;
		}

		public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
		{
			object o;
			bool found = dict.TryGetValue(key, out o) && o != null;
			value = found ? Convert.ToInt32(o, CultureInfo.InvariantCulture) : 0;
			return found;
		}

		public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
		{
			object o;
			bool found = dict.TryGetValue(key, out o) && o != null;
			value = found ? Convert.ToSingle(o, CultureInfo.InvariantCulture) : 0f;
			return found;
		}

		public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
		{
			object o;
			dict.TryGetValue(key, out o);
			value = o as string;
			return value != null;
		}

		// A texture named in the data is art that is not rebuilt: a blank placeholder.
		public static bool TryGetTexture2D(this Dictionary<string, object> dict, string key, out Texture2D value)
		{
			string name;
			bool found = dict.TryGetString(key, out name) && name != "";
			value = found ? new Texture2D(1, 1) : null;
			return found;
		}

		public static bool TryGetBoolList(this Dictionary<string, object> dict, string key, out List<bool> value)
		{
			object o;
			dict.TryGetValue(key, out o);
			List<object> list = o as List<object>;
			value = null;
			if (list == null)
				return false;
			value = new List<bool>();
			foreach (object item in list)
				value.Add((bool)item);
			return true;
		}

		// The value is the key of another item (or, at the top of DataDictionary, the item itself).
		public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
		{
			object o;
			dict.TryGetValue(key, out o);
			string itemKey = o is string ? (string)o : key;
			value = null;
			if (o == null || !GDEDataManager.DataDictionary.ContainsKey(itemKey))
				return false;
			value = GDEDataManager.LoadCustom<T>(itemKey);
			return true;
		}

		// The value is a list of item keys.
		public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
		{
			object o;
			dict.TryGetValue(key, out o);
			List<object> list = o as List<object>;
			value = null;
			if (list == null)
				return false;
			value = new List<T>();
			foreach (object itemKey in list)
				value.Add(GDEDataManager.LoadCustom<T>((string)itemKey));
			return true;
		}
	}
}
