/*
 * Handles an enemy cannon that starts at a random height and drifts left and slightly downward.
 * When hit, it spawns a particle and destroys itself.
 */
using UnityEngine;

public class EnemyCannonHandler : CharactorHandler
{

	public GameObject hitParticle; 

	// Use this for initialization
	void Start()
	{
		this.transform.position = new Vector3 (this.transform.position.x, UnityEngine.Random.Range (4.19f, 33f), this.transform.position.z);
		speed = new Vector3 (UnityEngine.Random.Range (-0.05f, -0.02f), - 0.01f, 0f);
	}



	/// <summary>
	/// The particle is spawned before the Destroy call, at the cannon's position and rotation.
	/// </summary>
	public void hitBullet()
	{
		this.isHit = true;

		Instantiate (hitParticle, this.transform.position, this.transform.rotation);
		Destroy (this.gameObject, 0f);
	}

}
