// Stand-in for UnityEngine.Time (Unity engine, not available here): simulated frame time kept by EngineHost.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static float scale = 1f, fixedDelta = 0.02f, maxDelta = 1f / 3f;
		internal static float frameDelta, unscaledDelta;
		internal static double fixedNow, now, realNow;
		internal static int frames;
		internal static bool inFixedStep;

		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		public static float deltaTime { get { return inFixedStep ? fixedDelta : frameDelta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = Math.Max(0.0001f, value); } }
		public static float fixedTime { get { return (float)fixedNow; } }
		public static float time { get { return (float)(inFixedStep ? fixedNow : now); } }
		// Unity keeps the maximum step at least one fixed step.
		public static float maximumDeltaTime { get { return Math.Max(maxDelta, fixedDelta); } set { maxDelta = value; } }
		public static float realtimeSinceStartup { get { return (float)realNow; } }
		public static int frameCount { get { return frames; } }

		internal static void ResetAll()
		{
			scale = 1f; fixedDelta = 0.02f; maxDelta = 1f / 3f;
			frameDelta = unscaledDelta = 0f;
			fixedNow = now = realNow = 0;
			// Has no Unity counterpart: it restores the default scale, fixed step and maximum step
			// and zeroes every clock and the frame count.
			frames = 0; inFixedStep = false;
		}
	}
}
