/*
 * On start, places this object at a random local x and y within the inspector ranges and keeps its
 * z.
 */
using UnityEngine;

public class RandomPosotion : MonoBehaviour {
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;

	void Start () {
		this.transform.localPosition = new Vector3 (Random.Range (minX, maxX), Random.Range (minY, maxY), this.transform.localPosition.z);
	}
}
