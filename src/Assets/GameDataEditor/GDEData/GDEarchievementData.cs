/*
 * Holds one achievement record: a shown flag, a point value, three strings and a Texture2D image,
 * each behind a property that forwards changed values to GDEDataManager under "<_key>_<field
 * key>". Loading reads the definition dictionary into the fields and then overlays values stored
 * with GDEDataManager, passing each current field as the fallback. Reset_ methods and ResetAll
 * reset keys through GDEDataManager and re-read from the record's dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	public class GDEarchievementData : IGDEData
	{
		private bool _isShowen;
		private int _points;
		private string _id;
		private string _title;
		private string _achieveDescription;
		private Texture2D _image;
		/// <summary>
		/// The strings and the image stay null until a load runs, so reading title or image before
		/// loading returns null.
		/// </summary>
		public GDEarchievementData()
		{
			_key = string.Empty;
		}
		public GDEarchievementData(string key)
		{
			_key = key;
		}
		
		#region Keys
		
		static string isShowenKey = "isShowen";
		static string pointsKey = "points";
		static string idKey = "id";
		static string titleKey = "title";
		static string achieveDescriptionKey = "achieveDescription";
		static string imageKey = "image";
		#endregion
		
		#region Properties
		
		public bool isShowen
		{
			get
			{
				return _isShowen;
			}
			set
			{
				if (_isShowen != value)
				{
					_isShowen = value;
					GDEDataManager.SetBool( _key + "_" + isShowenKey , _isShowen);
				}
			}
		}
		public int points
		{
			get
			{
				return _points;
			}
			set
			{
				if (_points != value)
				{
					_points = value;
					GDEDataManager.SetInt( _key + "_" + pointsKey , _points);
				}
			}
		}
		/// <summary>
		/// String != compares contents, so assigning an equal string built elsewhere does not
		/// trigger SetString.
		/// </summary>
		public string id
		{
			get
			{
				return _id;
			}
			set
			{
				if (_id != value)
				{
					_id = value;
					GDEDataManager.SetString( _key + "_" + idKey , _id);
				}
			}
		}
		public string title
		{
			get
			{
				return _title;
			}
			set
			{
				if (_title != value)
				{
					_title = value;
					GDEDataManager.SetString( _key + "_" + titleKey , _title);
				}
			}
		}
		public string achieveDescription
		{
			get
			{
				return _achieveDescription;
			}
			set
			{
				if (_achieveDescription != value)
				{
					_achieveDescription = value;
					GDEDataManager.SetString( _key + "_" + achieveDescriptionKey , _achieveDescription);
				}
			}
		}
		/// <summary>
		/// Texture2D uses UnityEngine.Object's overloaded != operator, so a destroyed texture
		/// compares equal to null and replacing it with null is not seen as a change.
		/// </summary>
		public Texture2D image
		{
			get
			{
				return _image;
			}
			set
			{
				if (_image != value)
				{
					_image = value;
					GDEDataManager.SetTexture2D( _key + "_" + imageKey , _image);
				}
			}
		}
		#endregion
		
		#region Load
		/// <summary>
		/// Follows the same order as the other records: set the key, copy dictionary values into
		/// the fields without setters, then apply stored values on top. A null dict loads stored
		/// values only.
		/// </summary>
		public override void LoadFromDict (string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			if (null == dict)
			{
				LoadFromSavedData(dataKey);
				return;
			}
			dict.TryGetBool(isShowenKey, out _isShowen);
			dict.TryGetInt(pointsKey, out _points);
			dict.TryGetString(idKey, out _id);
			dict.TryGetString(titleKey, out _title);
			dict.TryGetString(achieveDescriptionKey, out _achieveDescription);
			dict.TryGetTexture2D(imageKey, out _image);
			LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Loads data from saved data if present, otherwise sets to data defaults.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			_isShowen = GDEDataManager.GetBool( _key + "_" + isShowenKey, _isShowen);
			_points = GDEDataManager.GetInt( _key + "_" + pointsKey, _points);
			_id = GDEDataManager.GetString( _key + "_" + idKey, _id);
			_title = GDEDataManager.GetString( _key + "_" + titleKey, _title);
			_achieveDescription = GDEDataManager.GetString( _key + "_" + achieveDescriptionKey, _achieveDescription);
			// The image goes through GetTexture2D like the scalar fields, with the current texture
			// passed as the fallback.
			_image = GDEDataManager.GetTexture2D( _key + "_" + imageKey, _image);
		}
		#endregion
		#region Reset To Default
		public void Reset_isShowen()
		{
			GDEDataManager.ResetToDefault(_key, isShowenKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetBool(isShowenKey, out _isShowen);
		}
		
		public void Reset_points()
		{
			GDEDataManager.ResetToDefault(_key, pointsKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetInt(pointsKey, out _points);
		}
		
		public void Reset_id()
		{
			GDEDataManager.ResetToDefault(_key, idKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(idKey, out _id);
		}
		
		public void Reset_title()
		{
			GDEDataManager.ResetToDefault(_key, titleKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(titleKey, out _title);
		}
		
		public void Reset_achieveDescription()
		{
			GDEDataManager.ResetToDefault(_key, achieveDescriptionKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetString(achieveDescriptionKey, out _achieveDescription);
		}
		
		public void Reset_image()
		{
			GDEDataManager.ResetToDefault(_key, imageKey);
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );			
			dictionary.TryGetTexture2D(imageKey, out _image);
		}
		/// <summary>
		/// Resets all six keys and then rebuilds every field, the texture included, through
		/// LoadFromDict.
		/// </summary>
		public void ResetAll()
		{
			
			GDEDataManager.ResetToDefault(_key, isShowenKey);
			GDEDataManager.ResetToDefault(_key, pointsKey);
			GDEDataManager.ResetToDefault(_key, idKey);
			GDEDataManager.ResetToDefault(_key, titleKey);
			GDEDataManager.ResetToDefault(_key, achieveDescriptionKey);
			GDEDataManager.ResetToDefault(_key, imageKey);
			
			Dictionary<string, object> dictionary; 
			GDEDataManager.Get(_key, out dictionary );
			LoadFromDict(_key, dictionary);
		}
		#endregion
	}
} 
