/*
 * Destroys its own object once its ParticleSystem's duration has passed after Start.
 */
using UnityEngine;

public class ButtonClickParticleHandler : MonoBehaviour {	
	void Start () {
		Destroy(gameObject, GetComponent<ParticleSystem>().duration);
	}
}
