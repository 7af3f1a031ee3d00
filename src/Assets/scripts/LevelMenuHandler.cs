/*
 * Base component with empty virtual Active and Deactive hooks and an active flag that starts true.
 */
using UnityEngine;

public class LevelMenuHandler : MonoBehaviour {

	public bool active = true;

	void Awake () {
	}
	
	public virtual void Active () {
	}

	public virtual void Deactive () {
	}
}
