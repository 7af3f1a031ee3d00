/*
 * Handles a bomber character. Start ties its animation speed to the horizontal speed chosen by the
 * base class, and hitBullet marks it hit, spawns smoke and a particle effect, and hides its
 * sprite.
 */
using UnityEngine;
using DG.Tweening;

public class BomberHandler : CharactorHandler
{

	public Animator animator;
	public GameObject particle, smoke;

	private SpriteRenderer sprite;

	void Start()
	{
		animator = this.gameObject.GetComponentInChildren<Animator>();
		sprite = this.gameObject.GetComponentInChildren<SpriteRenderer>();
		animator.speed = speed.x * 3f + 0.4f;

	}

	public void hitBullet(bool isWithFire = false)
	{
		this.isHit = true;

        if (!isWithFire)
        {
            // SetParent with worldPositionStays false makes this position a local offset, so the
            // smoke sits at z 2 relative to the bullet.
            GameObject smokes = Instantiate(smoke, new Vector3(0, 0f, 2), this.transform.rotation) as GameObject;
            smokes.transform.SetParent(GlobalData.bullet.transform, false);
        }

		GameObject particles = Instantiate(particle, new Vector3(this.transform.position.x ,this.transform.position.y, 0) , this.transform.rotation) as GameObject;
		particles.transform.SetParent(this.transform);
		sprite.enabled = false;
	}

}
