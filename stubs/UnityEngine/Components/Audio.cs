// Stand-in for UnityEngine's AudioSource, AudioClip, AudioListener and UnityEngine.Audio.AudioMixerGroup (Unity engine,
// not available here): nothing sounds; a source plays for its clip's length of real (unscaled) time, or until Stop.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// A placeholder clip lasts one second.
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt, seek;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public int priority = 128;
		public Audio.AudioMixerGroup outputAudioMixerGroup;

		static float Now { get { return Time.realtimeSinceStartup; } }
		float Length { get { return clip != null ? clip.length : 0f; } }

		public bool isPlaying { get { return playing && (loop || Now - startedAt < Length); } }

		// Seconds into the clip; set before Play to start there, or while playing to jump.
		public float time
		{
			get
			{
				if (!isPlaying) return seek;
				float t = Now - startedAt;
				return loop && Length > 0f ? t % Length : t;
			}
			set { if (isPlaying) startedAt = Now - value; else seek = value; }
		}

		public void Play() { playing = true; startedAt = Now - seek; seek = 0f; }
		public void Stop() { playing = false; seek = 0f; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}
