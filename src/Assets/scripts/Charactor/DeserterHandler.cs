/*
 * Handles a deserter character that runs at about scroll speed, ±0.2. When hit it plays its hit
 * animation and spawns a treasure. CheckEndAnimation waits for an animator state tagged "end" and
 * then destroys the object.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class DeserterHandler : CharactorHandler
{
	public Animator animator;
	public GameObject treasure;

	void Start()
	{
		// This overwrites the speed picked in the base Awake with a range centred on the current
		// scroll speed.
		speed = new Vector3 (UnityEngine.Random.Range (GlobalData.scrollSpeed * 1f - 0.2f, GlobalData.scrollSpeed * 1f + 0.2f), 0f, 0f);
		animator = this.gameObject.GetComponentInChildren<Animator>();
		animator.speed = speed.x * 3f + 0.5f;
	}

	public void hitBullet()
	{
		animator.speed = 1f;
		animator.SetTrigger ("hit");
		this.isHit = true;

		// The treasure appears 2 units above the deserter, at z -2.
		Instantiate (treasure, new Vector3 (this.transform.position.x, this.transform.position.y + 2f , -2f ), this.transform.rotation);
	}

	IEnumerator CheckTag(String name){
		
		// The loop polls once per frame until layer 0 is in a state tagged "end".
		while (!animator.GetCurrentAnimatorStateInfo(0).IsTag("end")) {
			yield return new WaitForEndOfFrame ();
		}


	}

	IEnumerator CheckEndAnimation(){
		yield return StartCoroutine(CheckTag ("end"));
		Destroy (this.gameObject, 0f);
	}

}
