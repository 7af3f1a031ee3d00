// Stand-in for GameDataEditor.IGDEData (Game Data Editor runtime, not available here): base of the generated GDE*Data classes.
using System.Collections.Generic;

namespace GameDataEditor
{
	public abstract class IGDEData
	{
		protected string _key;

		public string Key
		{
			get { return _key; }
		}

		public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);

		public abstract void LoadFromSavedData(string dataKey);
	}
}
