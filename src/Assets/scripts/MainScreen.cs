/*
 * A MonoBehaviour with empty Start and Update methods, so it does nothing.
 */
using UnityEngine;

public class MainScreen : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
	
	}
}
