/*
 * Handles a goblin bird. A non-fire hit speeds up its animation, triggers "hit" and starts slow
 * motion. In the tutorial, these steps wait for a brief fixed-update tween first.
 */
using UnityEngine;
using DG.Tweening;

public class GoblinBirdHandler : CharactorHandler
{

	public Animator animator;
	public int type;

	// Use this for initialization
	void Start()
	{
		animator.speed = speed.x * 2f + 0.5f;
	}

	public void hitBullet(bool isWithFire = false)
	{
		this.isHit = true;

		// A fire hit only marks the bird as hit, with no animation or slow motion.
		if (isWithFire)
			return;

		if (GlobalData.tutorials.isTutorial) {
			transform.DOScale (1f, 0.001f).SetUpdate (UpdateType.Fixed).OnComplete (OnWaitForTutorial);
		} else {
			OnWaitForTutorial ();
		}
	}

	void OnWaitForTutorial(){
		animator.speed = 3f;
		animator.SetTrigger ("hit");

		GlobalData.gameHandler.StartSlowMotion (.2f, .2f);
	}
}
