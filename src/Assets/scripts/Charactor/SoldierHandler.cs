/*
 * A soldier character that, when hit, spawns a small or big blood particle and plays its hit
 * animation. It then destroys itself once the animator reaches a state tagged "end". Its running
 * animation rate follows speed.x, with a floor.
 */
using UnityEngine;
using System.Collections;

public class SoldierHandler : CharactorHandler {
	public Animator animator;
	public GameObject bloodParticleSmall;
	public GameObject bloodParticleBig;

	void Start () {
		// Replaces any inspector-assigned animator with the first Animator found on this object or
		// its children.
		animator = gameObject.GetComponentInChildren<Animator> ();
		animator.speed = speed.x * 2 + 0.2f;
		// For example, speed.x 0.05 gives 0.3, which is raised to 0.4.
		if (animator.speed < 0.4f) {
			animator.speed = 0.4f;
		}
	}

	public void hitBullet (bool isBoost = false) {
		animator.speed = 1;
		animator.SetTrigger ("hit");
		isHit = true;
		GameObject go;
		if (isBoost) {
			// The particle appears 1 to 2 units above the soldier and one unit forward in z.
			// Parenting it afterwards makes it follow the soldier and be destroyed with it.
			go = Instantiate (bloodParticleBig, transform.position + Vector3.up * Random.Range (1f, 2f) + Vector3.forward, transform.rotation) as GameObject;
		} else {
			go = Instantiate (bloodParticleSmall, transform.position + Vector3.up * Random.Range (1f, 2f) + Vector3.forward, transform.rotation) as GameObject;
		}
		go.transform.SetParent (transform);
		StartCoroutine (CheckEndAnimation ());
	}

	IEnumerator CheckTag (string name) {
		// Polls animator layer 0 at the end of every frame until its current state carries the
		// "end" tag.
		while (!animator.GetCurrentAnimatorStateInfo (0).IsTag ("end")) {
			yield return new WaitForEndOfFrame ();
		}
	}

	IEnumerator CheckEndAnimation () {
		yield return StartCoroutine (CheckTag ("end"));
		Destroy (gameObject, 0);
	}
}
