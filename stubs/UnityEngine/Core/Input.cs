// Stand-in for UnityEngine.Input (Unity engine, not available here): keys, touch point and axes set by the player for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Queued keys and axes show for one frame only. An unknown axis reads 0, where Unity throws
	/// for an axis not set up.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> pendingAxes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 mousePos;

		public static Vector3 mousePosition { get { return mousePos; } }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		internal static void BeginFrame()
		{
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
			foreach (KeyValuePair<string, float> a in pendingAxes) axes[a.Key] = a.Value;
			pendingAxes.Clear();
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			axes.Clear();
		}

		internal static void ResetAll()
		{
			pendingKeys.Clear(); pendingAxes.Clear(); keysDown.Clear(); axes.Clear();
			mousePos = Vector3.zero;
		}
	}
}
