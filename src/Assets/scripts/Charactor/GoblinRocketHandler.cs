/*
 * Handles a goblin rocket. When hit without fire, it attaches to the bullet, tilts the bullet to
 * 45 degrees and sets the bullet status to ROCKET. Once the attach tween completes, Up and Down
 * steer the bullet by one degree per call. Steering moves the bullet vertically and can raise
 * scroll speed. The ride ends when the angle leaves the allowed range (EndByForce) or after
 * GlobalData.itemDuration (EndEffect). Both paths reset the bullet, play the explosion and destroy
 * the rocket.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GoblinRocketHandler : CharactorHandler
{

	public Animator animator;
	public Transform body;
	public ParticleSystem rocketParticle, rocketParticle2, rocketParticleSmall, explosionParticle;
	public int type;

	// status 
	Coroutine endEffectRoutine;
	private bool isActiveEvent = false;

	// Use this for initialization
	void Start()
	{
		animator.speed = speed.x * 3f + 0.5f;
	}


	public void hitBullet(bool isWithFire = false)
	{
		this.isHit = true;

		if (isWithFire)
			return;

		// In the tutorial, this near-instant fixed-update scale tween only delays the attach
		// sequence.
		if (GlobalData.tutorials.isTutorial) {
			transform.DOScale (1f, 0.001f).SetUpdate (UpdateType.Fixed).OnComplete (OnWaitForTutorial);
		} else {
			OnWaitForTutorial ();
		}
	}

	void OnWaitForTutorial(){
		float speed = .1f;

		animator.speed = 2f;
		animator.SetTrigger ("hit");
		GlobalData.gameHandler.StartSlowMotion (.2f, .2f);

		GlobalData.bullet.currentStatus = BulletStatus.ROCKET;



		// Parenting to the bullet lets the local-move tweens below place the rocket at the
		// bullet's origin, z -1.
		transform.SetParent (GlobalData.bullet.transform);


		transform.DOLocalMoveX (0f, speed).SetEase (Ease.OutBack);
		transform.DOLocalMoveY (0f, speed).SetEase (Ease.OutBack);
		transform.DOLocalMoveZ (-1f, speed);
		body.DOLocalMoveX (0.8f, speed);
		body.DOLocalMoveY (-0.94f, speed);
		transform.DORotate (new Vector3 (0f, 0f, 0f), .1f).SetEase (Ease.OutBack).SetUpdate(UpdateType.Fixed).OnComplete (OnCompleteTween);
		// The bullet starts at 45 degrees, which CalculateAngleToEvent treats as zero offset.
		GlobalData.bullet.transform.DORotate (new Vector3 (0f, 0f, 45f) , .1f).SetEase (Ease.OutBack).SetUpdate(UpdateType.Fixed);

		// The handle lets EndByForce stop the timeout so the teardown does not run twice.
		endEffectRoutine = StartCoroutine (EndEffect (GlobalData.itemDuration));

		rocketParticle.Stop ();
		rocketParticle2.Play ();

		rocketParticle.startLifetime = 0.3f;

		GlobalData.bullet.bulletSound.RocketStart ();
	}

	void OnCompleteTween(){
		isActiveEvent = true;
	}

	public void Up(){
		if (!isActiveEvent) return;

		// One degree per call; Down mirrors this.
		GlobalData.bullet.transform.eulerAngles += Vector3.forward;
		CalculateAngleToEvent ();
		GlobalData.bullet.bulletSound.SetRocketSound (true);
	}

	public void Down(){
		if (!isActiveEvent) return;

		GlobalData.bullet.transform.eulerAngles -= Vector3.forward;
		CalculateAngleToEvent ();
		GlobalData.bullet.bulletSound.SetRocketSound (false);
	}

	void CalculateAngleToEvent(){
		// The z angle maps to an offset: 0 degrees gives 0.5, 45 gives 0, and 90 gives -0.5.
		// Because eulerAngles wraps, going below 0 reads as about 359 degrees, giving an offset
		// near -3.5, which ends the ride.
		float offset = 0.5f - GlobalData.bullet.transform.eulerAngles.z / 90f;

		if (offset < -0.5f || offset > 0.5f) {
			EndByForce ();
			return;
		}

		// At 63 degrees the offset is -0.2, so the bullet rises 0.2. At 27 degrees it drops 0.2.
		GlobalData.bullet.transform.position -= Vector3.up * offset;

		// Only a climbing tilt adds speed: an offset of -0.2 adds 0.004 to scrollSpeed on each
		// call.
		if (offset < 0f)
			GlobalData.scrollSpeed += -offset / 50f;
	}

	public void PlayParticle(){
		rocketParticleSmall.startLifetime = 1f;
		rocketParticleSmall.startSize = 1f;
		rocketParticle2.emissionRate = 100f;

		// Tweens the startSize of the rocketParticle2 system up to 2 over 0.5 seconds;
		// StopParticle tweens it back to 0.8.
		DOTween.To (() => rocketParticle2.startSize , x => rocketParticle2.startSize = x, 2f, 0.5f).SetEase (Ease.OutQuart);

	}

	public void StopParticle(){
		rocketParticleSmall.startLifetime = 0.5f;
		rocketParticleSmall.startSize = 0.5f;
		rocketParticle2.emissionRate = 30f;

		DOTween.To (() => rocketParticle2.startSize , x => rocketParticle2.startSize = x, 0.8f, 0.5f).SetEase (Ease.OutQuart);
	}

	public void EndByForce(){
		// The timeout coroutine is stopped first because it would otherwise repeat this same
		// teardown on an object that no longer exists.
		StopCoroutine (endEffectRoutine);

		GlobalData.bullet.currentStatus = BulletStatus.NORMAL;
		GlobalData.bullet.TouchUp ();

		animator.SetTrigger ("end");

		GlobalData.currentStageStatus = GameStatus.FLY;

		GlobalData.bullet.bulletSound.Bomb ();
		GlobalData.bullet.bulletSound.RocketStop();
		Instantiate (explosionParticle.gameObject, this.transform.position, this.transform.rotation);

		GlobalData.bullet.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);

		Destroy (this.gameObject, 0f);
	}

	/// <summary>
	/// This waits for itemDuration of fixed time and then runs the same teardown as EndByForce.
	/// </summary>
	IEnumerator EndEffect(float time){

		float start = Time.fixedTime;

		while (Time.fixedTime < start + time) {
			yield return null;
		}

		GlobalData.bullet.currentStatus = BulletStatus.NORMAL;
		GlobalData.bullet.TouchUp ();

		animator.SetTrigger ("end");

		GlobalData.currentStageStatus = GameStatus.FLY;

		GlobalData.bullet.bulletSound.Bomb ();
		GlobalData.bullet.bulletSound.RocketStop();
		Instantiate (explosionParticle.gameObject, this.transform.position, this.transform.rotation);

		GlobalData.bullet.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);

		Destroy (this.gameObject, 0f);
	}

}
