/*
 * Plays a burst of coins that fly into the bullet as soon as this object wakes. Awake clones
 * coinObject coinNum times. Each clone scatters outward, then is parented under the bullet and
 * pulled to its centre. On arrival a one-shot sound is added to this object and the clone is
 * destroyed. The host destroys itself after 1.2 s, which is longer than the two tweens together,
 * at most 0.5 s + 0.5 s.
 */
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;

public class CoinParticleHandler : MonoBehaviour {
	public GameObject coinObject;
	public AudioClip coinSoundClip;
	public AudioMixerGroup effectMixerGroup;

	public int coinNum;

	// Use this for initialization
	void Awake () {
		SetParticleNum ();
	}

	void SetParticleNum(){
		for (int i = 0; i < coinNum; i++) {
			GameObject coin = Instantiate (coinObject, transform.position, transform.rotation) as GameObject;
			SpreadCoin (coin);
		}

		// The template is hidden once cloned, so only the clones are visible.
		coinObject.SetActive (false);

	    Destroy(this.gameObject, 1.2f);
	}

	void SpreadCoin(GameObject coin){
		float time = Random.Range (0.2f, 0.5f);
		// Integer division: coinNum 45 gives 45 / 20 = 2, so the radius is 4.
		float effectSize = 2f + (float)(coinNum / 20);

		Vector2 offset = Random.insideUnitCircle * effectSize;

		coin.transform.DOMoveX (coin.transform.position.x + offset.x, time).SetEase (Ease.OutQuart);
		coin.transform.DOMoveY (coin.transform.position.y + offset.y, time).SetEase (Ease.OutQuart).OnComplete(
			()=>{
				FollowBullet(coin);
			});

	}

	void FollowBullet(GameObject coin){
		float time = Random.Range (0.2f, 0.5f);

		coin.transform.SetParent (GlobalData.bullet.transform);

		coin.transform.DOLocalMoveX (0, time).SetEase (Ease.InBack);
		coin.transform.DOLocalMoveY (0, time).SetEase (Ease.InBack).OnComplete (
			()=> {
				OnCompleteMotion(coin);
			});
	}

	void OnCompleteMotion(GameObject coin){
	    var sound = this.gameObject.AddComponent<PlaySoundOneceHandler>();
		sound.Play (coinSoundClip, 0.7f, effectMixerGroup, 200, 1f);

	    DestroyImmediate(coin);
	}
}
