/*
 * Handles a crank character that, when hit without fire, grabs the bullet in a tug-of-war. It
 * reparents itself to the stage and tweens itself and the bullet into place. Once those tweens
 * finish, Update pulls both each frame according to a decaying clickNum. ClickEvent raises
 * clickNum; reaching 6 calls EndByForce, which launches the bullet and raises scroll speed.
 * Falling below -3, or running out GlobalData.itemDuration, calls Fail, which halves scroll speed.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CrankHandler : CharactorHandler
{

	public Animator animator;
	public Transform armJoint, hook;
	public LineRenderer lineR;
	public ParticleSystem particle;

	// status 
	Coroutine endEffectRoutine;
	private bool isActiveEvent = false;
	private float clickNum = 0f;
	private float prevYSpeed;

	// Use this for initialization
	void Start()
	{
		animator.speed = speed.x * 3f + 0.5f;
		armJoint.gameObject.SetActive (false);
		hook.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update()
	{
		UpdateForParent ();

		if (isActiveEvent) {
			// Zero-duration tweens snap positions every frame. With clickNum 2, the bullet goes to
			// x 5.5, y 5.2 and the crank to x -4.85. The id lets DOTween.Kill(this.name) stop
			// them.
			GlobalData.bullet.transform.DOMoveX(4.5f + clickNum * 0.5f, 0f).SetId(this.name);
			GlobalData.bullet.transform.DOMoveY(5.0f + clickNum * 0.1f, 0f).SetId(this.name);
			this.transform.DOMoveX(-3.85f - clickNum * 0.5f, 0f).SetId(this.name);
			// Without clicks the value drops 0.05 per frame, so it passes -3 after about 61 frames
			// and the event fails.
			clickNum -= .05f;
			if (clickNum < -3f)
				Fail ();
		}

		SetLineRenderer ();
	}

	public void hitBullet(bool isWithFire = false)
	{
		isHit = true;
		if (isWithFire) {
			animator.SetTrigger ("hit");
			transform.DOMoveY (-8f, 0.5f).SetEase (Ease.InQuart).OnComplete (OnCompleteComplete);
		} else {
			if (GlobalData.tutorials.isTutorial) {
				// In the tutorial, this near-instant fixed-update scale tween acts only as a short
				// delay before the grab starts.
				transform.DOScale (1f, 0.001f).SetUpdate (UpdateType.Fixed).OnComplete (OnWaitForTutorial);
			} else {
				OnWaitForTutorial ();
			}
		}
		
	}

	void OnWaitForTutorial(){
		float speed = 0.5f;

		// This value is saved so OnCompleteEnd can restore the bullet's vertical speed plus 0.2
		// after a successful pull.
		prevYSpeed = GlobalData.bullet.oriYSpeed;

		transform.SetParent (GlobalData.stage.transform);

		animator.speed = 1f;
		animator.SetTrigger ("event");

		GlobalData.bullet.bulletSound.CrankStart ();

		GlobalData.gameHandler.StartSlowMotion (.2f, .2f);

		GlobalData.bullet.currentStatus = BulletStatus.CRANK;

		GlobalData.bullet.body.transform.DORotate(new Vector2(0f, 0f), speed).SetEase(Ease.OutElastic);
		GlobalData.bullet.transform.DOMoveX (4.5f, speed).SetEase (Ease.OutBack);
		GlobalData.bullet.transform.DOMoveY (5f, speed).SetEase (Ease.OutBack);
		// The per-frame pull in Update stays off until this tween completes and OnCompleteTween
		// sets isActiveEvent.
		this.transform.DOMoveX (-3.85f, speed).SetEase (Ease.OutBack).OnComplete(OnCompleteTween);

		armJoint.gameObject.SetActive (true);

		hook.gameObject.SetActive (true);
		// Parenting the hook to the bullet body makes it follow the bullet; SetLineRenderer then
		// draws the rope from the arm joint to the hook.
		hook.SetParent (GlobalData.bullet.body.transform);
		hook.transform.localPosition = new Vector3 (-1.2f, -1.14f, 0.0f);
		hook.transform.localEulerAngles = new Vector3 (0f, 0f, 130f);
		lineR.enabled = true;

		particle.Play ();

		// The handle is kept so EndByForce and Fail can stop the timeout before it calls Fail a
		// second time.
		endEffectRoutine = StartCoroutine (EndEffect (GlobalData.itemDuration));
	}

	void SetLineRenderer(){
		lineR.SetPosition (0, armJoint.position);
		lineR.SetPosition (1, hook.position);
	}

	void OnCompleteTween(){
		isActiveEvent = true;
	}

	public void ClickEvent(){
		if (!isActiveEvent)
			return;
		
		// Each click shakes the bullet with an id-tagged tween, so it is also killed when the
		// event ends.
		GlobalData.bullet.body.transform.DOShakePosition (1f, 0.3f, 20, 90f).SetId(this.name);
		clickNum += 1f;

		// Six net clicks are needed, counted after the per-frame decay has been subtracted.
		if (clickNum >= 6f) {
			EndByForce ();
		}
	}

	void CalculateAngleToEvent(){
	}

	public void EndByForce(){		
		DG.Tweening.DOTween.Kill (this.name);
		StopCoroutine (endEffectRoutine);

		isActiveEvent = false;

		Destroy (particle);

		// The crank moves to x 0 at the bullet's height while the bullet also moves to x 0. The
		// release effects wait until this tween completes.
		this.transform.DOMove(new Vector3(0f, GlobalData.bullet.transform.position.y, 0f), 0.5f).SetEase(Ease.InQuart).OnComplete (OnCompleteEnd);
		GlobalData.bullet.transform.DOMoveX (0f, 0.5f).SetEase (Ease.InQuart);
	}

	void OnCompleteEnd(){
		GlobalData.bullet.bulletSound.CrankStop ();
		GlobalData.bullet.bulletSound.Impact ();

		animator.SetTrigger ("hit");
		// The bullet is relaunched with its pre-grab vertical speed plus 0.2, and scroll speed is
		// raised by 30 percent as the reward.
		GlobalData.bullet._ySpeed = prevYSpeed + 0.2f;
		GlobalData.bullet.impact (1f, true);
		GlobalData.scrollSpeed *= 1.3f;

		hook.SetParent (this.transform);

		GlobalData.currentStageStatus = GameStatus.FLY;

		GlobalData.bullet.currentStatus = BulletStatus.NORMAL;

		GlobalData.bullet.body.transform.DOLocalMove (Vector3.zero, 0.3f);

		GlobalData.bullet.bulletSound.OgreHit ();
		GlobalData.bullet.bulletSound.Impact ();

		transform.DOMoveX (-20f, .5f).SetEase (Ease.OutSine).SetUpdate (UpdateType.Fixed);
		transform.DOMoveY (-8f, 0.5f).SetEase (Ease.InSine).SetUpdate (UpdateType.Fixed).OnComplete (OnCompleteComplete);
	}

	void OnCompleteComplete(){
		Destroy (this.gameObject, 0f);
	}

	public void Fail(){
		DG.Tweening.DOTween.Kill (this.name);
		StopCoroutine (endEffectRoutine);
		isActiveEvent = false;
		GlobalData.bullet.bulletSound.CrankStop ();
		GlobalData.bullet.currentStatus = BulletStatus.NORMAL;

		animator.SetTrigger ("hit");

		GlobalData.currentStageStatus = GameStatus.FLY;

		// On failure, scroll speed is halved instead.
		GlobalData.scrollSpeed /= 2f;

		hook.SetParent (this.transform);
		hook.transform.DOLocalMove (armJoint.transform.localPosition, 0.5f).SetEase (Ease.OutBounce).SetUpdate (UpdateType.Fixed);

		GlobalData.bullet.body.transform.DOLocalMove (Vector3.zero, 0.3f).SetUpdate (UpdateType.Fixed);

		transform.DOMoveY (-8f, 0.5f).SetEase (Ease.InQuart).SetUpdate (UpdateType.Fixed).OnComplete (OnCompleteComplete);

	}


	IEnumerator EndEffect(float time){
		// The wait uses fixed time, measured from when the grab started.
		float start = Time.fixedTime;

		while(Time.fixedTime < start + time){
			yield return null;
		}

		Fail ();
	}

}
