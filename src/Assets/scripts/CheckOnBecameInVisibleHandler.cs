/*
 * Turns the parent object off and on as this renderer leaves or enters view.
 */
using UnityEngine;

public class CheckOnBecameInVisibleHandler : MonoBehaviour {
	public GameObject parent;

	void OnBecameInvisible() {
		parent.SetActive (false);
	}

	void OnBecameVisible() {
		parent.SetActive (true);
	}
}
