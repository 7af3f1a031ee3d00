// Stand-in for UnityEngine.Debug (Unity engine, not available here): log lines on standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		// The player stands in for a release build.
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
