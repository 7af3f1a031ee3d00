/*
 * A supply item struck by the bullet. It plays hit animations on itself and its bottle and hides
 * its circle. A hit without fire also bursts ten clones of the circle and starts a slow motion,
 * and during tutorials that burst waits for a near-instant fixed-update tween.
 */
using UnityEngine;
using DG.Tweening;

public class SupplyHandler : CharactorHandler {
	public Animator animator;
	public Animator bottleAnimator;
	public GameObject circle;
	public int type;

	void Start () {
		animator.speed = speed.x * 3 + 0.5f;
	}

	public void hitBullet (bool isWithFire = false) {
		// A fire hit plays the animations and hides the circle only, with no clones and no slow
		// motion.
		if (isWithFire) {
			animator.speed = 3;
			animator.SetTrigger ("hit");
			bottleAnimator.speed = 2;
			bottleAnimator.SetTrigger ("hit");
			isHit = true;
			circle.SetActive (false);
			return;
		}

		if (GlobalData.tutorials.isTutorial) {
			transform.DOScale (1, 0.001f).SetUpdate (UpdateType.Fixed).OnComplete (OnWaitForTutorial);
		} else {
			OnWaitForTutorial ();
		}
		// These run at once even when the burst is deferred, so the animation does not wait for
		// the tutorial tween.
		animator.speed = 3;
		animator.SetTrigger ("hit");
		bottleAnimator.speed = 2;
		bottleAnimator.SetTrigger ("hit");
		isHit = true;
	}

	void OnWaitForTutorial () {
		// The clones are made before the template is hidden, because Instantiate copies the
		// template's active state.
		for (int i = 0; i < 10; i++) {
			createMagicCircle ();
		}
		circle.SetActive (false);
		GlobalData.gameHandler.StartSlowMotion (0.2f, 0.2f);
	}

	void createMagicCircle () {
		GameObject go = Instantiate (circle, circle.transform.position, transform.rotation) as GameObject;
		go.GetComponent<MagicBottleCircleHandler> ().Spred ();
	}
}
