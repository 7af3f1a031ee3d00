/*
 * Treats every child sprite except ones named "wall" as a cloud, alongside a rain particle system.
 * Awake saves each cloud's local x and scale and shrinks it to 1/1.3 of that scale. Active lets
 * the clouds drift and grow back while rain plays, and Deactive returns them and stops the rain.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler0_2 : LevelMenuHandler {
	public ParticleSystem rainParticle;

	float[] cloudOriPositions;
	Vector3[] cloudOriScales;
	SpriteRenderer[] clouds;

	private void Awake () {
		clouds = GetComponentsInChildren<SpriteRenderer> ();
		cloudOriPositions = new float[clouds.Length];
		cloudOriScales = new Vector3[clouds.Length];
		for (int i = 0; i < clouds.Length; i++) {
			// The arrays stay indexed like clouds, so wall slots keep default zeros; every loop
			// repeats this name check to skip them.
			if (clouds[i].name != "wall") {
				cloudOriPositions [i] = clouds [i].transform.localPosition.x;
				cloudOriScales [i] = new Vector3 (clouds [i].transform.localScale.x, clouds [i].transform.localScale.y, clouds [i].transform.localScale.z);
				clouds [i].transform.localScale = new Vector3 (clouds [i].transform.localScale.x / 1.3f, clouds [i].transform.localScale.y / 1.3f, clouds [i].transform.localScale.z);
			}
		}
	}

	public override void Active () {
		DOTween.Kill ("level0_2Motion");
		for (int i = 0; i < clouds.Length; i++) {
			if (clouds[i].name != "wall") {
				// Integer Random.Range(1, 5) yields 1 to 4 seconds, and the x target falls within
				// 2 units of the saved x.
				clouds [i].transform.DOLocalMoveX (Random.Range (cloudOriPositions [i] - 2, cloudOriPositions [i] + 2), Random.Range (1, 5)).SetEase (
					Ease.InOutSine).SetLoops (-1, LoopType.Yoyo).SetId ("level0_2Motion");
				clouds [i].transform.DOScale (cloudOriScales [i], 1).SetEase (Ease.OutElastic).SetId ("level0_2Motion");
			}
		}
		rainParticle.Play ();
	}
	public override void Deactive () {
		DOTween.Kill ("level0_2Motion");
		for (int i = 0; i < clouds.Length; i++) {
			if (clouds[i].name != "wall") {
				clouds [i].transform.DOLocalMoveX (cloudOriPositions [i], 0.3f).SetEase (Ease.InOutSine).SetId ("level0_2Motion");
				clouds [i].transform.DOScale (cloudOriScales [i] / 1.3f, 1).SetEase (Ease.InOutSine).SetId ("level0_2Motion");
			}
		}
		rainParticle.Stop ();
	}
}
