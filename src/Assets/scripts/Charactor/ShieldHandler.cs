/*
 * A shield character that plays a hit animation when struck, starts a slow motion and later
 * restores its speed-based animation rate. During tutorials the hit reaction is deferred through a
 * near-instant tween that completes on a fixed update.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ShieldHandler : CharactorHandler {
	public Animator animator;

	void Start () {
		// For example, speed.x 0.5 gives an animator speed of 1.2.
		animator.speed = speed.x * 2 + 0.2f;
	}

	public void hitBullet () {
		if (GlobalData.tutorials.isTutorial) {
			transform.DOScale (1, 0.001f).OnComplete (OnWaitForTutorial).SetUpdate (UpdateType.Fixed);
		} else {
			OnWaitForTutorial ();
		}
	}

	void OnWaitForTutorial () {
		float time = 0.2f;
		animator.speed = 3;
		animator.SetTrigger ("hit");
		isHit = true;
		GlobalData.gameHandler.StartSlowMotion (0.2f, time);
		// Waits twice the slow-motion length, 0.4 seconds of fixed time, before the speed-based
		// rate comes back.
		StartCoroutine (SlowTimeEnd (time * 2));
	}

	IEnumerator SlowTimeEnd (float slowTime) {
		float start = Time.fixedTime;
		while (Time.fixedTime < start + slowTime) {
			yield return null;
		}
		animator.speed = speed.x * 2 + 0.2f;
	}
}
