/*
 * Handles a hammer character. hitBullet switches it to a boost animation. SlashBullet runs the
 * slash once: it breaks the bullet, updates the durability UI and starts slow motion. Once the
 * animator returns to a state tagged "run", it restores the animation speed and slows the hammer's
 * movement.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;

public class HammerHandler : CharactorHandler
{

	public Animator animator;

	private float oriSpeed;
	bool isSlash = false;

	// Use this for initialization
	void Start()
	{
		animator.speed = speed.x + 0.5f;
		oriSpeed = animator.speed;
	}

	public void hitBullet(){
		animator.speed = 1f;
		animator.SetTrigger ("boost");
		this.isHit = true;
	}


	public void SlashBullet(){
		// isSlash is set in OnWaitForTutorial, so later calls do nothing.
		if (isSlash)
			return;

		if (GlobalData.tutorials.isTutorial) {
			transform.DOScale (1f, 0.001f).SetUpdate (UpdateType.Fixed).OnComplete (OnWaitForTutorial);
		} else {
			OnWaitForTutorial ();
		}
	}

	void OnWaitForTutorial(){
		isSlash = true;

		animator.speed = 5f;
		animator.SetTrigger ("hit");

		GlobalData.bullet.BrokenByHammer ();
		GlobalData.bullet.bulletSound.Hammer ();
		GlobalData.durabilityUI.Show ();
		GlobalData.durabilityUI.SlashByHammer ();
		GlobalData.bullet.Broken ("hammer");

		GlobalData.gameHandler.StartSlowMotion (.2f, .2f);

		// The check starts 0.1 seconds later, after the "hit" trigger has had time to move the
		// animator. Polling at once could find the current run state and finish before the slash
		// plays.
		Invoke ("StartCheckEndSlash", 0.1f);
	}

	void StartCheckEndSlash(){
		StartCoroutine (CheckEndSlashAnimation ());
	}

	IEnumerator CheckTag(String name){

		while (!animator.GetCurrentAnimatorStateInfo(0).IsTag("run")) {
			yield return new WaitForEndOfFrame ();
		}


	}

	IEnumerator CheckEndSlashAnimation(){
		yield return StartCoroutine(CheckTag ("run"));
		animator.speed = oriSpeed;
		// This divides the movement vector, so a speed.x of 0.3 becomes 0.2.
		speed /= 1.5f;
	}

}
