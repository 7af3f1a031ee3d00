/*
 * Moves the object left by scrollOffset every physics step and destroys it once x drops below
 * removeX.
 */
using UnityEngine;

public class AutoScrollObjectHandler : MonoBehaviour {

	public float scrollOffset;
	public float removeX = -40;

	void FixedUpdate ()
	{
		transform.position -= new Vector3(scrollOffset, 0, 0);

		if(transform.position.x < removeX) {
			Destroy(gameObject);
		}
	}
}
