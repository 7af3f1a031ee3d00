// WARNING - THIS FILE IS AUTO-GENERATED, DO NOT EDIT
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

namespace GameDataEditor
{
	public class GDEachievementData : IGDEData
	{
		private bool _isShowen;
		private float _points;
		private string _id;
		private string _title;
		private string _achieveDescription;
		private Texture2D _image;
		
		public GDEachievementData()
		{
			_key = string.Empty;
		}
		
		public GDEachievementData( string key )
		{
			_key = key;
		}

		#region Property Keys

		private static string isShowenKey = "isShowen";
		private static string pointsKey = "points";
		private static string idKey = "id";
		private static string titleKey = "title";
		private static string achieveDescriptionKey = "achieveDescription";
		private static string imageKey = "image";

		#endregion


		#region Setters
		
		public bool isShowen
		{
			set { 
				if( _isShowen != value ) 
				{
					_isShowen = value;
					GDEDataManager.SetBool(_key + "_" + isShowenKey, _isShowen);
				}
			}
			get { return _isShowen; }
		}
		public float points
		{
			set { 
				if( _points != value ) 
				{
					_points = value;
					GDEDataManager.SetFloat(_key + "_" + pointsKey, _points);
				}
			}
			get { return _points; }
		}
		public string id
		{
			set { 
				if( _id != value ) 
				{
					_id = value;
					GDEDataManager.SetString(_key + "_" + idKey, _id);
				}
			}
			get { return _id; }
		}
		public string title
		{
			set { 
				if( _title != value ) 
				{
					_title = value;
					GDEDataManager.SetString(_key + "_" + titleKey, _title);
				}
			}
			get { return _title; }
		}
		public string achieveDescription
		{
			set { 
				if( _achieveDescription != value ) 
				{
					_achieveDescription = value;
					GDEDataManager.SetString(_key + "_" + achieveDescriptionKey, _achieveDescription);
				}
			}
			get { return _achieveDescription; }
		}
		public Texture2D image
		{
			set { 
				if( _image != value ) 
				{
					_image = value;
					GDEDataManager.SetTexture2D(_key + "_" + imageKey, _image);
				}
			}
			get { return _image; }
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
			dict.TryGetBool(isShowenKey, out _isShowen);
			dict.TryGetFloat(pointsKey, out _points);
			dict.TryGetString(idKey, out _id);
			dict.TryGetString(titleKey, out _title);
			dict.TryGetString(achieveDescriptionKey, out _achieveDescription);
			dict.TryGetTexture2D(imageKey, out _image);
			
			// This will check save data and use save data if it exists
			LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData( string dataKey )
		{
			_key = dataKey;

			_isShowen = GDEDataManager.GetBool(_key + "_" + isShowenKey, _isShowen);
			_points = GDEDataManager.GetFloat(_key + "_" + pointsKey, _points);
			_id = GDEDataManager.GetString(_key + "_" + idKey, _id);
			_title = GDEDataManager.GetString(_key + "_" + titleKey, _title);
			_achieveDescription = GDEDataManager.GetString(_key + "_" + achieveDescriptionKey, _achieveDescription);
			_image = GDEDataManager.GetTexture2D(_key + "_" + imageKey, _image);
		}

		#endregion

		#region Resets
		
		public void Reset_isShowen()
		{
			GDEDataManager.ResetToDefault(_key, isShowenKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isShowenKey, out _isShowen);
		}
		public void Reset_points()
		{
			GDEDataManager.ResetToDefault(_key, pointsKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(pointsKey, out _points);
		}
		public void Reset_id()
		{
			GDEDataManager.ResetToDefault(_key, idKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(idKey, out _id);
		}
		public void Reset_title()
		{
			GDEDataManager.ResetToDefault(_key, titleKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(titleKey, out _title);
		}
		public void Reset_achieveDescription()
		{
			GDEDataManager.ResetToDefault(_key, achieveDescriptionKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(achieveDescriptionKey, out _achieveDescription);
		}
		public void Reset_image()
		{
			GDEDataManager.ResetToDefault(_key, imageKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetTexture2D(imageKey, out _image);
		}
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, isShowenKey);
			GDEDataManager.ResetToDefault(_key, pointsKey);
			GDEDataManager.ResetToDefault(_key, idKey);
			GDEDataManager.ResetToDefault(_key, titleKey);
			GDEDataManager.ResetToDefault(_key, achieveDescriptionKey);
			GDEDataManager.ResetToDefault(_key, imageKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			LoadFromDict(_key, dict);
		}
		#endregion
	}
}
