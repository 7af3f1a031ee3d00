/*
 * While isActive is set, either in the inspector or by StartCreate, clones a RectTransform prefab
 * under this one at randomized spacing. Each clone gets stageNum, is moved left by the overshoot
 * and is given a random scale.
 */
using UnityEngine;

public class CreateScrollObjectInRectTransformHandler : MonoBehaviour {

	public GameObject targetScrollObject;
	public float scrollInterval;
	public float randonOffset;
	public bool isActive;
	public int stageNum;
	float distans;
	float randomScrollInterval;

	void Awake () {
		distans = 0;
		randomScrollInterval = scrollInterval;
		randomScrollInterval += Random.Range (-randonOffset / 2, randonOffset / 2);
	}

	void Update () {
		if (!isActive)
			return;

		// Adds a fixed 10 units per rendered frame, independent of scroll speed and timeScale. For
		// example, interval 100 and offset 40 give a threshold from 80 to 120, which is a spawn
		// every 8 to 12 frames.
		distans += 10;
		if (distans >= randomScrollInterval) {
			// For example, threshold 95 and distance 100 place the clone 5 left and carry 5 over.
			create (distans - randomScrollInterval);
			distans = distans - randomScrollInterval;
			randomScrollInterval = scrollInterval + Random.Range (-randonOffset / 2, randonOffset / 2);
		}
	}

	void create (float xGap) {
		GameObject newCreateObject = Instantiate (targetScrollObject, targetScrollObject.transform.position, transform.rotation) as GameObject;
		RectTransform rect = newCreateObject.transform as RectTransform;
		ScrollRectObjectHandler scrollObject = newCreateObject.GetComponent<ScrollRectObjectHandler> ();
		scrollObject.stageNum = stageNum;
		// z is zeroed before and after parenting so the clone stays on the canvas plane.
		rect.anchoredPosition3D = new Vector3 (rect.anchoredPosition.x, rect.anchoredPosition.y, 0);
		rect.SetParent (this.transform as RectTransform);
		rect.anchoredPosition3D = new Vector3 (rect.anchoredPosition.x - xGap, rect.anchoredPosition.y, 0);
		// Each axis is scaled independently, from 0.8 to 1.2.
		rect.localScale = new Vector3 (Random.Range (0.8f, 1.2f), Random.Range (0.8f, 1.2f), 1);
	}

	public void StartCreate () {
		isActive = true;
	}

	public void StopCreate () {
		isActive = false;
	}
}
