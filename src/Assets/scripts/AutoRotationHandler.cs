using UnityEngine;

public class AutoRotationHandler : MonoBehaviour {

	public float speed;
	public float randomOffset;

	private void Update ()
	{
		// Jitter lies in ±randomOffset/2; for example, randomOffset 4 gives -2 to 2 degrees.
		float offset = Random.Range(-(randomOffset / 2), randomOffset / 2);
		// The rotation is applied per frame, so the spin rate depends on frame rate.
		transform.localEulerAngles += new Vector3(0, 0, speed + offset);
	}
}
