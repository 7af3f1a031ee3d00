/*
 * On start, picks a random local y between minY and maxY and keeps x and z.
 */
using UnityEngine;

public class RandomPosotionY : MonoBehaviour {
	public float minY;
	public float maxY;

	void Start () {
		this.transform.localPosition = new Vector3 (this.transform.localPosition.x, Random.Range (minY, maxY), this.transform.localPosition.z);
	}
}
