using UnityEngine;

public class CheckOnBecameInVisibleHandler : MonoBehaviour {
	public GameObject parent;

	void OnBecameInvisible() {
		gameObject.SetActive (false);
	}

	void OnBecameVisible() {
		gameObject.SetActive (true);
	}
}
