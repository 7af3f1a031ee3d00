/*
 * Gives the bullet a temporary wing power-up. Wings and a wheel grow in, the bullet spins, and
 * pointer movement drives flaps that lift the bullet. FixedUpdate turns the wheel with input and
 * feeds WingsFlap, which adds up movement and lifts the bullet 1 unit once the total passes 10.
 * The effect ends through the EndEffect timer or EndEffectByForce. Both throw the wings off, and
 * the wheel tween's completion calls RemoveAll, which restores the stage status, kills the bullet
 * spin and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FeatherEffectHandler : BulletEffectHandler {
	public Transform rightWing;
	public Transform leftWing;
	public Transform wingWheel;

	public SpriteRenderer rightWingSprite;
	public SpriteRenderer leftWingSprite;
	public SpriteRenderer wingWheelSprite;

	/// <summary>
	/// Kept so a forced end can stop the timer before it runs its own exit.
	/// </summary>
	private Coroutine endEffectRoutine;
	/// <summary>
	/// Movement added up since the last lift.
	/// </summary>
	private float dragNum;
	/// <summary>
	/// False while a lift's wing animation runs, so lifts cannot stack.
	/// </summary>
	private bool isEnableUp = true;
    // Use this for initialization
    void Awake(){
		rightWing.localScale = new Vector3 (0.0f, 0.0f, 0.0f);
		leftWing.localScale = new Vector3 (0.0f, 0.0f, 0.0f);
		wingWheel.localScale = new Vector3 (0.0f, 0.0f, 0.0f);

        if (GlobalData.tutorials.isTutorial)
        {
            // During a tutorial, start is deferred until a 0.001 s tween on the fixed-update loop
            // completes.
            transform.DOScale(1, 0.001f).SetUpdate(UpdateType.Fixed).OnComplete(OnWaitForTutorial);
        }
        else
        {
            OnWaitForTutorial();
        }
    }

    private void OnWaitForTutorial()
    {
        float time = 0.3f;
        SetEffectTime(GlobalData.itemDuration);
        GlobalData.bullet.currentStatus = BulletStatus.FEATHER;

        // Wings are turned back 30 degrees so the rotate tween below swings them forward to their
        // original angle while they scale up.
        rightWing.eulerAngles = new Vector3(rightWing.eulerAngles.x, rightWing.eulerAngles.y, rightWing.eulerAngles.z - 30f);
        leftWing.eulerAngles = new Vector3(leftWing.eulerAngles.x, leftWing.eulerAngles.y, leftWing.eulerAngles.z - 30f);

        rightWing.DOScale(1f, time).SetEase(Ease.OutBack);
        leftWing.DOScale(1f, time).SetEase(Ease.OutBack);

        rightWing.DOLocalRotate(new Vector3(rightWing.eulerAngles.x, rightWing.eulerAngles.y, rightWing.eulerAngles.z + 30f), time).SetEase(Ease.OutBack);
        leftWing.DOLocalRotate(new Vector3(leftWing.eulerAngles.x, leftWing.eulerAngles.y, leftWing.eulerAngles.z + 30f), time).SetEase(Ease.OutBack);

        wingWheel.DOScale(2.2f, time).SetEase(Ease.OutBack);

        // Endless yoyo squash with different depth and period on each wing, so the two sprites do
        // not pulse in step.
        rightWingSprite.transform.DOScaleY(rightWingSprite.transform.localScale.y - 0.2f, 0.3f).SetLoops(-1, LoopType.Yoyo);
        leftWingSprite.transform.DOScaleY(leftWingSprite.transform.localScale.y - 0.3f, 0.5f).SetLoops(-1, LoopType.Yoyo);

        // The wheel shake is delayed until the 0.3 s grow-in ends.
        wingWheelSprite.transform.DOShakeScale(0.3f, 0.2f, 10, 10).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetDelay(time);

        // This spin runs on the bullet's body rather than on this object, so it is tagged with an
        // id and RemoveAll kills it by that id.
        GlobalData.bullet.body.transform.DORotate(new Vector3(0, 0, GlobalData.bullet.body.transform.eulerAngles.z - 360f), 2.0f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).SetId("featherEffectBulletTween");
    }


    void FixedUpdate () {
		// Sum of absolute axis deltas for this step. For example, X -0.4 and Y 0.3 give 0.7, and
		// the wheel then turns 3.5 degrees.
		float touchDragNum = Mathf.Abs (Input.GetAxis ("Mouse X")) + Mathf.Abs (Input.GetAxis ("Mouse Y"));

		if (isEffect) {
			wingWheel.localEulerAngles -= Vector3.forward * touchDragNum * 5.0f;
			
			// While a lift is running WingsFlap is not called, so movement during the flap does
			// not count toward the next lift.
			if (isEnableUp) {
				WingsFlap (touchDragNum);
			}
		}
	}

	void WingsFlap(float touchDragNum){
		if (!isEffect) {
			return;
		}
		
		float cycleTime = 0.1f;

		// The looping flier sound follows whether there is any input this step.
		if (touchDragNum > 0f) {
			GlobalData.bullet.bulletSound.SetFlierSound (true);
		} else {
			GlobalData.bullet.bulletSound.SetFlierSound (false);
		}

		// The check runs before this step's input is added. With steps of 0.7, fifteen calls sum
		// to 10.5, and the sixteenth call fires the lift.
		if (dragNum > 10f && isEnableUp) {
			if (isEnableUp) {
				// The lift waits 0.025 s, then rises 1 unit over 0.2 s.
				GlobalData.bullet.transform.DOMoveY (GlobalData.bullet.transform.position.y + 1.0f, cycleTime * 2.0f).SetEase (Ease.OutBack).SetDelay (cycleTime / 4.0f);
				isEnableUp = false;
			} else {
				return;
			}

			GlobalData.bullet.bulletSound.Flier ();
			// Wings flip to scale -1 over 0.1 s. The delayed tweens below bring them back over 0.2
			// s, and their completion re-enables lifting, so a lift cycle lasts 0.3 s.
			rightWing.DOScaleY (-1.0f, cycleTime).SetEase (Ease.InOutSine);
			leftWing.DOScaleY (-1.0f, cycleTime).SetEase (Ease.InOutSine);

			// Darkens each wing by 0.4 per channel and back again in two yoyo loops, 0.2 s in
			// total.
			rightWingSprite.DOColor (new Color (rightWingSprite.color.r - 0.4f, 
				rightWingSprite.color.g - 0.4f, 
				rightWingSprite.color.b - 0.4f, 
				rightWingSprite.color.a), 
				cycleTime).SetLoops (2, LoopType.Yoyo);
			leftWingSprite.DOColor (new Color (leftWingSprite.color.r - 0.4f, 
				leftWingSprite.color.g - 0.4f, 
				leftWingSprite.color.b - 0.4f, 
				leftWingSprite.color.a), 
				cycleTime).SetLoops (2, LoopType.Yoyo);

			rightWing.DOScaleY (1.0f, cycleTime * 2.0f).SetEase (Ease.InOutSine).SetDelay (cycleTime);
			leftWing.DOScaleY (1.0f, cycleTime * 2.0f).SetEase (Ease.InOutSine).SetDelay (cycleTime).OnComplete (
				() => {
					OnCompleteMoveUp ();
				});

			// Reset happens before the add below, so this step's input counts toward the next
			// lift.
			dragNum = 0;
		}

		dragNum += touchDragNum;
	}

	void OnCompleteMoveUp(){
		isEnableUp = true;
	}

	public override void SetEffectTime(float time){
		endEffectRoutine = StartCoroutine (EndEffect (time));
	}

	/// <summary>
	/// A forced end runs the same fly-off as the timer but throws the wings farther. The isEffect
	/// check makes it a no-op once either end path has run.
	/// </summary>
	public override void EndEffectByForce(){
        float time = 1.0f;

		if (!isEffect) {
			return;
		}
		isEffect = false;

		// Stopped so the timer cannot run the exit a second time.
		StopCoroutine (endEffectRoutine);

        GlobalData.bullet.currentStatus = BulletStatus.NORMAL;

		rightWing.DOMoveX (rightWing.position.x - 8f, time).SetEase (Ease.InQuad);
		leftWing.DOMoveX (leftWing.position.x - 6f, time).SetEase (Ease.InQuad);

		rightWing.DORotate (new Vector3 (0f, 0f, Random.Range(-180, 180)), time).SetEase (Ease.InQuad);
		leftWing.DORotate (new Vector3 (0f, 0f, Random.Range(-180, 180)), time).SetEase (Ease.InQuad);

		rightWing.DOScaleY (-1.0f, time).SetEase (Ease.InQuad);
		leftWing.DOScaleY (-1.0f, time).SetEase (Ease.InQuad);

		rightWingSprite.DOColor (new Color (rightWingSprite.color.r, rightWingSprite.color.g, rightWingSprite.color.b, 0f), time);
		leftWingSprite.DOColor (new Color (leftWingSprite.color.r, leftWingSprite.color.g, leftWingSprite.color.b, 0f), time);
		wingWheelSprite.DOColor (new Color (wingWheelSprite.color.r, wingWheelSprite.color.g, wingWheelSprite.color.b, 0f), time);

		wingWheel.DOMoveX (wingWheel.position.x - 5.0f, time).SetEase (Ease.InQuad).OnComplete (
			()=>{
				RemoveAll();
			});

		GlobalData.bullet.bulletSound.FlierStop ();
    }

	/// <summary>
	/// Waits out a tutorial, then a pause, and only then counts the duration on Time.fixedTime. A
	/// pause that starts after counting begins does not extend it.
	/// </summary>
	IEnumerator EndEffect(float time){
		float tweenTime = 1.0f;

		while (GlobalData.tutorials.isTutorial) {
				yield return null;
		}
		while (GlobalData.isPause){
			yield return null;
		}
		float start = Time.fixedTime;
		while(Time.fixedTime <= start + time){
			yield return null;
		}

		// Natural exit: the same 1 s fly-off as the forced end, with shorter throw distances.
		GlobalData.bullet.currentStatus = BulletStatus.NORMAL;
		isEffect = false;

		rightWing.DOMoveX (rightWing.position.x - 5f, tweenTime).SetEase (Ease.InQuad);
		leftWing.DOMoveX (leftWing.position.x - 4f, tweenTime).SetEase (Ease.InQuad);

		rightWing.DORotate (new Vector3 (0f, 0f, Random.Range(-180, 180)), tweenTime).SetEase (Ease.InQuad);
		leftWing.DORotate (new Vector3 (0f, 0f, Random.Range(-180, 180)), tweenTime).SetEase (Ease.InQuad);

		rightWing.DOScaleY (-1.0f, tweenTime).SetEase (Ease.InQuad);
		leftWing.DOScaleY (-1.0f, tweenTime).SetEase (Ease.InQuad);

		rightWingSprite.DOColor (new Color (rightWingSprite.color.r, rightWingSprite.color.g, rightWingSprite.color.b, 0f), tweenTime);
		leftWingSprite.DOColor (new Color (leftWingSprite.color.r, leftWingSprite.color.g, leftWingSprite.color.b, 0f), tweenTime);
		wingWheelSprite.DOColor (new Color (wingWheelSprite.color.r, wingWheelSprite.color.g, wingWheelSprite.color.b, 0f), tweenTime);

		wingWheel.DOMoveX (wingWheel.position.x - 3.0f, tweenTime).SetEase (Ease.InQuad).OnComplete (
			()=>{
				RemoveAll();
			});

		GlobalData.bullet.bulletSound.FlierStop ();
	}

    void RemoveAll()
    {
        // Puts the stage back to FLY as the effect leaves.
        GlobalData.currentStageStatus = GameStatus.FLY;

        DOTween.Kill("featherEffectBulletTween");
        Destroy(gameObject, 0f);
    }
}
