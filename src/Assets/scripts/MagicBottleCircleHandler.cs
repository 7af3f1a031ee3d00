/*
 * A particle that bursts outward and then homes in on the bullet. Spred tweens it to a random
 * nearby offset. FixedUpdate then pulls it toward the bullet each step by a divisor that keeps
 * shrinking. Once the divisor drops below 1, the particle shrinks away and is destroyed.
 */
using UnityEngine;
using DG.Tweening;

public class MagicBottleCircleHandler : MonoBehaviour {
	private float speed			= 50f;
	private float spreadOffset	= 10f;

	private float randomSpeedOffset;
	private bool isSpred;
	private TrailRenderer trail;
	private float targetSpeed;
	private bool isDisappear;

	void Awake () {
		randomSpeedOffset = Random.Range (10f, 20f);
		trail = GetComponent<TrailRenderer> ();
	}
	
	public void Spred() {
		float spreadTime = Random.Range(0.05f, 0.2f);
		Vector2 spreadPos = Random.insideUnitCircle * spreadOffset;

		// The x target subtracts scrollSpeed to keep up with the scrolling world.
		transform.DOMoveX (transform.position.x + spreadPos.x - GlobalData.scrollSpeed, spreadTime).SetUpdate (UpdateType.Fixed);
		transform.DOMoveY (transform.position.y + spreadPos.y, spreadTime).SetUpdate (UpdateType.Fixed);
		transform.DOScale (0.1f + Random.Range (0f, 0.2f), spreadTime).SetUpdate (UpdateType.Fixed).OnComplete(SpreadComplete);
		trail.enabled = true;
	}

	void SpreadComplete () {
		isSpred = true;
	}

	void Disappear() {
		float disTime = 0.2f;

		isSpred = false;
		trail.DOTime (0f, disTime).SetEase (Ease.OutQuart);
		transform.DOScale (0f, disTime).SetUpdate (UpdateType.Fixed);
		Destroy(gameObject, disTime);
	}

	void FixedUpdate() {
		if (!isSpred) {
			return;
		}

		// speed decays toward its floor of 0.1 by a random fraction each step. With an offset of
		// 10, 50 becomes 50 - 4.99 = 45.01.
		speed -= (speed - 0.1f) / randomSpeedOffset;
		if (speed <= 0.1f) {
			speed = 0.1f;
		}

		// Each step covers 1/speed of the gap to a point one unit past the bullet on z, so the
		// pull grows stronger as speed falls.
		transform.position -= (transform.position - (GlobalData.bullet.transform.position + Vector3.forward)) / speed;

		// isDisappear makes Disappear run only once.
		if (speed < 1f && !isDisappear) {
			isDisappear = true;
			Disappear ();
		}
	}
}
