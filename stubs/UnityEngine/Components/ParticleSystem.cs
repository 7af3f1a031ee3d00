// Stand-in for UnityEngine.ParticleSystem (Unity engine, not available here): its settings and whether it plays; no particles.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing;

		public float duration = 5f;
		public float startLifetime = 5f;
		public float startSize = 1f;
		public Color startColor = Color.white;
		public float emissionRate = 10f;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
	}
}
