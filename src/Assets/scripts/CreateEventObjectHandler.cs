/*
 * Spawns the charactor prefab under this object each time the accumulated scroll distance passes a
 * randomized threshold. A spawn only happens while the stage is in FLY or FLY_EVENT.
 */
using UnityEngine;

public class CreateEventObjectHandler : MonoBehaviour {
	public GameObject charactor;
	public float createDistance;
	public float distanceRandomOffset;
	GameObject targetObject;

	float currentDistanceNum;
	public float randomDistance;
	Color32 color;

	void Awake () {
		// Requires an ObjectCreator component on the same object.
		color = GetComponent<ObjectCreator> ().color;
		randomDistance = createDistance + Random.Range (-distanceRandomOffset, distanceRandomOffset);
		if (randomDistance < 0)
			randomDistance = 0;
	}

	void Update () {
		// Accumulates once per rendered frame, scaled by timeScale, so nothing builds up at
		// timeScale 0.
		currentDistanceNum += GlobalData.scrollSpeed * Time.timeScale;
		if (currentDistanceNum >= randomDistance) {
			Create ();
			// Any overshoot is discarded. The threshold is redrawn even when Create returned
			// early.
			currentDistanceNum = 0;
			// For example, createDistance 10 and offset 3 give a threshold from 7 to 13. After the
			// first spawn the threshold never drops below 2.
			randomDistance = createDistance + Random.Range (-distanceRandomOffset, distanceRandomOffset);
			if (randomDistance < 2)
				randomDistance = 2;
		}
	}

	void Create () {
		if (GlobalData.currentStageStatus != GameStatus.FLY && GlobalData.currentStageStatus != GameStatus.FLY_EVENT)
			return;

		targetObject = Instantiate (charactor, charactor.transform.position, transform.rotation) as GameObject;
		// With worldPositionStays false, the prefab's own position becomes the clone's local
		// offset under this object.
		targetObject.transform.SetParent (transform, false);

	}
}
