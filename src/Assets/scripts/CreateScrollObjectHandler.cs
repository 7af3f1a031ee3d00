/*
 * While active, clones targetScrollObject as scroll distance accumulates each fixed step. Each
 * clone is shifted left by how far the distance overshot its threshold, so spacing stays even, and
 * a large overshoot adds catch-up clones. Outside FLY and FLY_EVENT the clones are skipped, but
 * the distance bookkeeping continues.
 */
using UnityEngine;

public class CreateScrollObjectHandler : MonoBehaviour {

	public GameObject targetScrollObject;
	public float scrollInterval;
	public float scrollOffset = 1;
	public float randonOffset;
	float distans;
	float randomScrollInterval;
	bool isActive;

	void Awake () {
		distans = 0;
		randomScrollInterval = scrollInterval;
		randomScrollInterval += Random.Range (-randonOffset / 2, randonOffset / 2);
	}

	void FixedUpdate () {
		if (!isActive)
			return;

		distans += GlobalData.scrollSpeed * scrollOffset * Time.timeScale;
		if (distans >= randomScrollInterval) {
			// For example, with threshold 5 and distance 5.3, the clone sits 0.3 left and 0.3
			// carries over.
			float currentGap = distans - randomScrollInterval;
			create (currentGap);
			distans = currentGap;
			// Catch-up uses the old interval, since the new one is drawn afterwards. Trace:
			// threshold 5 and distance 17 give gap 12. One clone is placed 12 left, then
			// CheckGapCreate(7) adds one more 7 left and sets the distance to 5 + 2 = 7.
			CheckGapCreate (currentGap - randomScrollInterval);
			randomScrollInterval = scrollInterval + Random.Range (-randonOffset / 2, randonOffset / 2);
		}
	}

	void CheckGapCreate (float targetGap) {
		int num = Mathf.FloorToInt (targetGap / randomScrollInterval);
		// In the usual case the target is negative: 0.3 - 5 = -4.7, which floors to -1 and
		// returns.
		if (num <= 0)
			return;
		for (int i = 0; i < num; i++) {
			create (targetGap + randomScrollInterval * i);
		}
		distans = randomScrollInterval + targetGap % randomScrollInterval;
	}

	void create (float xGap) {
		if (GlobalData.currentStageStatus != GameStatus.FLY && GlobalData.currentStageStatus != GameStatus.FLY_EVENT)
			return;

		GameObject go = Instantiate (targetScrollObject, targetScrollObject.transform.position, transform.rotation) as GameObject;
		go.transform.position = new Vector3 (go.transform.position.x - xGap, go.transform.position.y, go.transform.position.z);
		go.transform.SetParent (transform);
		// When scrollOffset is nonzero, the prefab must carry a ScrollObjectHandler.
		if (scrollOffset != 0)
			go.GetComponent<ScrollObjectHandler> ().scrollOffset = scrollOffset;
	}

	public void StartCreate () {
		isActive = true;
	}

	public void StopCreate () {
		isActive = false;
	}
}
