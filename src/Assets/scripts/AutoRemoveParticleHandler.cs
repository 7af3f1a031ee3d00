/*
 * Destroys the particle object after duration plus startLifetime, so the last particles emitted
 * can finish.
 */
using UnityEngine;

public class AutoRemoveParticleHandler : MonoBehaviour {
	
	private ParticleSystem particle;

	private void Awake ()
	{
		particle = GetComponent<ParticleSystem>();
		Destroy(gameObject, particle.duration + particle.startLifetime);
	}

}
