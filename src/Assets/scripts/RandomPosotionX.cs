/*
 * On start, picks a random local x between minX and maxX and keeps y and z.
 */
using UnityEngine;

public class RandomPosotionX : MonoBehaviour {
	public float minX;
	public float maxX;

	void Start () {
		this.transform.localPosition = new Vector3 (Random.Range (minX, maxX), this.transform.localPosition.y, this.transform.localPosition.z);
	}
}
