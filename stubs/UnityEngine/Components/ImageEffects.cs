// Stand-in for Standard Assets' UnityStandardAssets.ImageEffects bloom and blur (not available here): camera effects
// that keep their settings and draw nothing.
namespace UnityStandardAssets.ImageEffects
{
	using UnityEngine;

	public class BloomOptimized : MonoBehaviour
	{
		public float threshold = 0.25f;
		public float intensity = 0.75f;
		public float blurSize = 1f;
		public int blurIterations = 1;
	}

	public class BlurOptimized : MonoBehaviour
	{
		public float blurSize = 3f;
	}
}
