/*
 * Plays a coin burst in front of the main camera, for a count the caller supplies. Awake does
 * nothing, so coins appear only once SetParticleNum is called. Each clone starts 3 units ahead of
 * the camera's local position and scatters outward. It is then parented to the camera and tweened
 * to local X 0 and world Y 5. On arrival a one-shot sound plays and the clone is destroyed.
 */
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;

public class EarnCoinParticleHandler : MonoBehaviour {
	public GameObject coinObject;
	public AudioClip coinSoundClip;
	public AudioMixerGroup effectMixerGroup;

	private int coinNum;

	void Awake () {
	}

	public void SetParticleNum(int targetCoinNum){
		coinNum = targetCoinNum;

		for (int i = 0; i < coinNum; i++) {
			GameObject coin = Instantiate (coinObject, new Vector3 (Camera.main.transform.localPosition.x, 
				Camera.main.transform.localPosition.y, 
				Camera.main.transform.localPosition.z + 3f), Camera.main.transform.rotation) as GameObject;
			SpreadCoin (coin);
		}
	}

	void SpreadCoin(GameObject coin){
		float time = Random.Range (0.2f, 0.5f);
		// Integer division: coinNum 30 gives 30 / 20 = 1, so the radius is 5.
		float effectSize = 4f + (float)(coinNum / 20);

		Vector2 offset = Random.insideUnitCircle * effectSize;

		coin.transform.DOMoveX (coin.transform.position.x + offset.x, time).SetEase (Ease.OutQuart);
		coin.transform.DOMoveY (coin.transform.position.y + offset.y, time).SetEase (Ease.OutQuart).OnComplete(
			()=>{
				FollowBullet(coin);
			});

	}

	void FollowBullet(GameObject coin){
		float time = Random.Range (0.2f, 0.5f);

		coin.transform.SetParent (Camera.main.transform);

		coin.transform.DOLocalMoveX (0, time).SetEase (Ease.InBack);
		// Y goes to world 5 while X goes to the camera-local 0, so coins exit upward rather than
		// to the camera centre.
		coin.transform.DOMoveY (5, time).SetEase (Ease.InBack).OnComplete (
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
