/*
 * After StartCreate, clones targetObject under this object at randomized intervals until
 * StopCreate is called.
 */
using UnityEngine;

public class CreateObjectHandlerByTime : MonoBehaviour {
	public GameObject targetObject;
	public float createInterval;
	public float randonOffset;
	float time;
	float randomInterval;
	bool isActive;

	void Awake () {
		time = 0;
		randomInterval = createInterval;
		randomInterval += Random.Range (-randonOffset / 2, randonOffset / 2);
	}

	void FixedUpdate () {
		if (!isActive)
			return;

		// Counts fixed steps weighted by timeScale, not seconds. For example, createInterval 50
		// and randonOffset 20 mean 40 to 60 steps at timeScale 1, and twice as many at 0.5.
		time += 1 * Time.timeScale;
		if (time >= randomInterval) {
			create ();
			time = 0;
			randomInterval = createInterval + Random.Range (-randonOffset / 2, randonOffset / 2);
		}
	}

	void create () {
		GameObject go = Instantiate (targetObject, targetObject.transform.position, transform.rotation) as GameObject;
		go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y, go.transform.position.z);
		// SetParent keeps the clone's world position.
		go.transform.SetParent (transform);
	}

	public void StartCreate () {
		isActive = true;
	}

	public void StopCreate () {
		isActive = false;
	}
}
