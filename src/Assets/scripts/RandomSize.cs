/*
 * On start, gives this object a random x and y scale within the inspector ranges, with z fixed at
 * 1. When sameScale is True, y copies x for a uniform scale.
 */
using UnityEngine;

public class RandomSize : MonoBehaviour {
	public float minScaleX;
	public float maxScaleX;
	public float minScaleY;
	public float maxScaleY;
	public State sameScale;

	public enum State {
		True,
		False,
	}

	void Start () {
		float scaleX = Random.Range (minScaleX, maxScaleX);
		float scaleY = Random.Range (minScaleY, maxScaleY);
		if (sameScale.ToString () == "True")
			scaleY = scaleX;
		this.transform.localScale = new Vector3 (scaleX, scaleY, 1);
	}
}
