/*
 * Each physics step copies the main camera's y onto this object.
 */
using UnityEngine;

public class SetWallYToCamera : MonoBehaviour
{
	void FixedUpdate(){
		transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, transform.position.z);
	}
}
