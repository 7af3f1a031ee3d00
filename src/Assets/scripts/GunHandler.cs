/*
 * Launches the bullet. Start copies the bullet's sprite, scale and rotation onto the gun's own
 * sprite. fire plays the fire animation and schedules delayFire, which sets scrollSpeed from the
 * stored power, starts the bullet's throw and moves the bullet out from under the gun. After that
 * the gun scrolls left each frame and destroys itself past x -45.
 */
using UnityEngine;

public class GunHandler : MonoBehaviour {

	Animator _animator;
	GameObject _gun;

	public float delayFireTime;
	public float power		= 1;
	public float accuracyPower;
	public SpriteRenderer bulletSprite;

	bool _isFire;
	AudioSource throwSound;


	void Start () {
		_animator = GetComponent<Animator>();
		bulletSprite.sprite = GlobalData.bullet.bulletSprite.sprite;
		bulletSprite.transform.localScale = GlobalData.bullet.body.transform.localScale * GlobalData.bullet.transform.localScale.x;
		bulletSprite.transform.localRotation = GlobalData.bullet.body.transform.localRotation;
		// The sprite is raised by 1.5 times how far the bullet's y scale exceeds 0.7; a scale of
		// 0.9 raises it by 0.3.
		bulletSprite.transform.localPosition = new Vector3(bulletSprite.transform.localPosition.x, bulletSprite.transform.localPosition.y + (GlobalData.bullet.transform.localScale.y - 0.7f) + (GlobalData.bullet.transform.localScale.y - 0.7f) / 2, bulletSprite.transform.localPosition.z);
		throwSound = GetComponent<AudioSource>();

		if (bulletSprite.sprite.name == "stone5") {
			bulletSprite.color = new Color (0.2f, 0.2f, 0.2f);
		}
	}

	void Update() {
		if (_isFire) {
			// y and z are set to 0 each frame while the gun scrolls.
			transform.position = new Vector3(transform.position.x - GlobalData.scrollSpeed, 0, 0);

			if (transform.position.x < -45) {
				Destroy(gameObject);
			}
		}	
	}

	public void fire(float touchAccuracy) {
		// The gun fires only from an animator state tagged idle, so taps during the animation are
		// ignored.
		if (_animator.GetCurrentAnimatorStateInfo(0).IsTag("idle")) {
			_animator.SetTrigger("fire");
			Invoke("delayFire", delayFireTime);
			if (GlobalData.startItem2) {
				// touchAccuracy 2 with power 1 gives 2, or 3 with startItem2.
				accuracyPower = touchAccuracy * power * 1.5f;
			} else {
				accuracyPower = touchAccuracy * power;
			}
			throwSound.Play ();
		}
	}

	void delayFire() {
		_isFire = true;
		GlobalDataHandler.SetScrollSpeed (accuracyPower);
		GlobalData.bullet.StartThrow();
		// Moving the bullet to the gun's parent keeps it alive when Update later destroys the gun
		// together with its children.
		GlobalData.bullet.transform.parent = transform.parent;
	}
}
