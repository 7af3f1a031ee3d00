// Stand-in for UnityEngine.Application (Unity engine, not available here): quit, URLs, language, platform and scene loading.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static SystemLanguage systemLanguage = Enum.TryParse(Environment.GetEnvironmentVariable("CATAPULT_LANGUAGE"), out SystemLanguage l) ? l : SystemLanguage.English;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; }

		public static void Quit() { EngineHost.quitRequested = true; }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.LoadSceneAsync(name); }
	}
}
