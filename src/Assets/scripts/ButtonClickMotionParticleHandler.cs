/*
 * Spawns the particle prefab where the pointer went down, turning the screen position into world
 * space with the main camera.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonClickMotionParticleHandler : MonoBehaviour, IPointerDownHandler {
	public GameObject particle;	

	void Start () {
	}

	public void OnPointerDown (PointerEventData eventData) {
		Vector3 pos = Camera.main.ScreenToWorldPoint(eventData.position);

		// The depth is set to a fixed 20, whatever z the camera conversion gave.
		Instantiate(particle, new Vector3(pos.x, pos.y, 20), new Quaternion());
	}
}
