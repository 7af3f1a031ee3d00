/*
 * Attaches to a game object but does no work; its Awake method is empty.
 */
using UnityEngine;

public class UITapButtonHandler : MonoBehaviour {

	private void Awake () {
	}
}
