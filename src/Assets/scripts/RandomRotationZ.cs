/*
 * On start, sets a random local z rotation between min and max and keeps the x and y angles.
 */
using UnityEngine;

public class RandomRotationZ : MonoBehaviour {
	public float min;
	public float max;

	void Start () {
		this.transform.localEulerAngles = new Vector3 (this.transform.localEulerAngles.x, this.transform.localEulerAngles.y, Random.Range (min, max));
	}
}
