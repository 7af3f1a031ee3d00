/*
 * A cannon event. A warning UI tracks the bullet's height for 1.5 seconds and then locks onto that
 * height. The cannon then crosses the screen from the right along it, and both cannon and UI are
 * removed. Each stage starts from the previous tween's OnComplete, and every tween runs on fixed
 * updates. A hit breaks the bullet, triggers an explosion and hides the cannon sprite while the
 * motion finishes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ReversCannonHandler : MonoBehaviour {
	public GameObject warnningUIObject;
	public SpriteRenderer cannonSprite;
	public bool isHit;
	public int type;
	public ParticleSystem boostParticle0;
	public ParticleSystem boostParticle1;
	public GameObject explosionParticle;

	public AudioClip[] warningSounds;
	public AudioClip cannonSound;

	bool isActiveEvent;

	WarnningUI warnningUI;
	float targetY;

	void Awake () {
		// Parks the cannon at local x 50 until the shot repositions it.
		transform.localPosition = new Vector3 (50, 0);
		StartWarnning ();
	}

	void StartWarnning () {
		// The field is overwritten with the clone, so later references reach the instance.
		// Parenting with false keeps its local values.
		warnningUIObject = Instantiate (warnningUIObject, new Vector2 (), transform.rotation) as GameObject;
		warnningUI = warnningUIObject.GetComponent<WarnningUI> ();
		warnningUI.rect.SetParent (GlobalData.stageUI.eventBasket.transform, false);
		warnningUI.dotLine.rectTransform.localPosition = new Vector2 (800, 0);
		warnningUI.warnningIcon.localPosition = new Vector2 (500, 0);
		warnningUI.dotCircle.rectTransform.localScale = Vector2.zero;
		StartAimming ();
	}

	void StartAimming () {
		float warningMotionTime = 1.5f;
		warnningUI.dotLine.rectTransform.DOLocalMoveX (400, 0.5f).SetEase (Ease.Linear).SetUpdate (UpdateType.Fixed);
		warnningUI.warnningIcon.DOLocalMoveX (40, warningMotionTime).SetEase (Ease.Linear).SetUpdate (UpdateType.Fixed).OnUpdate (OnAimming).OnComplete (OnAimmingComplete);
		warnningUI.dotCircle.rectTransform.DOScale (1, 0.5f).SetEase (Ease.OutBack).SetUpdate (UpdateType.Fixed);

		PlaySoundOneceHandler psoh = gameObject.AddComponent<PlaySoundOneceHandler> ();
		// Integer Random.Range excludes the maximum, so any index is valid as long as the array is
		// non-empty.
		psoh.Play (warningSounds [Random.Range (0, warningSounds.Length)]);
	}

	void OnAimming () {
		// Passes the bullet's local position to the canvas conversion.
		warnningUI.dotLineBasket.localPosition = WorldToCanvasPosition (GlobalData.bullet.transform.localPosition);
		// Starts a new one-second tween on every update, so the icon trails the line's height.
		warnningUI.warnningIconBasket.DOLocalMoveY(warnningUI.dotLineBasket.localPosition.y, 1).SetUpdate (UpdateType.Fixed);
	}

	void OnAimmingComplete () {
		// The height is locked here. From now on the line and the cannon follow targetY, not the
		// bullet.
		targetY = GlobalData.bullet.transform.localPosition.y;
		warnningUI.warnningIcon.DOLocalMoveX (-500, 0.5f).SetEase (Ease.InQuart).SetUpdate (UpdateType.Fixed).OnComplete(OnCannonShot).OnUpdate (UpdateDotlineFixPosition);

		warnningUI.dotCircle.DOFade (0, 0.3f).SetEase (Ease.OutSine).SetUpdate (UpdateType.Fixed);
		warnningUI.dotCircle.rectTransform.DOScale (2, 0.3f).SetEase (Ease.InBack).SetUpdate (UpdateType.Fixed);

		warnningUI.dotLine.rectTransform.DOLocalMoveX (0, 0.5f).SetEase (Ease.InOutQuart).SetUpdate (UpdateType.Fixed);
		warnningUI.dotLine.DOFade (0.2f, 0.5f).SetEase (Ease.OutQuart).SetUpdate (UpdateType.Fixed);
	}

	void OnCannonShot () {
		boostParticle0.Play ();
		// The cannon enters at x equal to twice the orthographic size, one unit behind the bullet
		// in z.
		transform.localPosition = new Vector3 (Camera.main.orthographicSize * 2, targetY, GlobalData.bullet.transform.localPosition.z + 1);
		transform.DOLocalMoveX (-60, 1).SetEase (Ease.Linear).OnUpdate (UpdateDotlineFixPosition).OnComplete (OnCompleteCannonMotion).SetUpdate (UpdateType.Fixed);
		// Ten yoyo loops of 0.1 seconds last 1 second, matching the x move. Because the count is
		// even, the cannon ends back at targetY.
		transform.DOLocalMoveY (targetY - 1, 0.1f).SetEase (Ease.InOutSine).SetLoops (10, LoopType.Yoyo).SetUpdate (UpdateType.Fixed);

		PlaySoundOneceHandler psoh = gameObject.AddComponent<PlaySoundOneceHandler> ();
		psoh.Play (cannonSound);
	}

	void UpdateDotlineFixPosition () {
		warnningUI.dotLineBasket.localPosition = WorldToCanvasPosition (new Vector2 (0, targetY));
	}

	void OnCompleteCannonMotion () {
		warnningUI.dotLine.DOFade (0, 0.5f).SetEase (Ease.InOutSine).SetUpdate (UpdateType.Fixed);
		// The cannon already sits at -60, so this tween acts as a one-second delay before
		// RemoveAll.
		transform.DOLocalMoveX (-60, 1).OnComplete (RemoveAll).SetUpdate (UpdateType.Fixed);
	}

	void OnDestroy () {
		// Covers the case where the cannon is destroyed some other way, so the warning UI is not
		// left behind.
		if (warnningUI != null) {
			Destroy (warnningUI.gameObject);
		}
	}

	void RemoveAll () {
		Destroy (warnningUI.gameObject);
		Destroy (gameObject);
	}

	public void hitBullet (bool isWithFire = false) {
		isHit = true;
		GlobalData.bullet.BrokenByHammer ();
		GlobalData.bullet.bulletSound.Hammer ();
		GlobalData.durabilityUI.Show ();
		GlobalData.durabilityUI.SlashByHammer ();
		GlobalData.bullet.Broken ("reversCannon");
		Instantiate (explosionParticle, transform.position, transform.rotation);
		GlobalData.gameHandler.StartSlowMotion (0.2f, 0.3f);
		GlobalData.bullet.bulletSound.Explosion ();
		GlobalData.stage.cameraBasket.transform.DOShakePosition (0.5f, 1.0f, 20);

		// Only the sprite is hidden. The object and its tweens keep running, so RemoveAll still
		// cleans up.
		cannonSprite.enabled = false;
	}

	/// <summary>
	/// Scales viewport coordinates by the canvas size and subtracts the pivot offset. For example,
	/// a 1920x1080 canvas with pivot 0.5 and viewport (0.75, 0.5) gives (1440, 540) - (960, 540) =
	/// (480, 0).
	/// </summary>
	Vector2 WorldToCanvasPosition (Vector3 position) {
		Vector3 ViewportPosition = Camera.main.WorldToViewportPoint (position);
		Vector2 output;
		output.x = (ViewportPosition.x * GlobalData.canvasRect.sizeDelta.x);
		output.y = (ViewportPosition.y * GlobalData.canvasRect.sizeDelta.y);
		output.x -= GlobalData.canvasRect.sizeDelta.x * GlobalData.canvasRect.pivot.x;
		output.y -= GlobalData.canvasRect.sizeDelta.y * GlobalData.canvasRect.pivot.y;
		return output;
	}
}
