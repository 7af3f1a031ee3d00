/*
 * Animates clouds and a sun for a level menu. Awake saves each cloud's local x and the sun's y,
 * then drops the sun 5 units. Active loops the clouds around their saved x and raises the sun, and
 * Deactive eases both back. All tweens share one id, so each call first kills the other's tweens.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler0_1 : LevelMenuHandler {
	public Transform[] clouds;
	public Transform sun;
	float[] cloudOriPositions;
	float sunOriY;
	float targetSunY;
	private void Awake () {
		cloudOriPositions = new float[clouds.Length];
		for (int i = 0; i < clouds.Length; i++) {
			cloudOriPositions [i] = clouds [i].localPosition.x;
		}
		sunOriY = sun.localPosition.y;
		targetSunY = sun.localPosition.y - 5;
		sun.localPosition = new Vector3 (sun.localPosition.x, targetSunY, sun.localPosition.z);
	}

	public override void Active () {
		DOTween.Kill ("level0_1Motion");
		for (int i = 0; i < clouds.Length; i++) {
			clouds [i].DOLocalMoveX (Random.Range (cloudOriPositions[i] - 5, cloudOriPositions[i] + 5), Random.Range (4, 6)).SetEase (Ease.InOutSine).SetLoops(-1,LoopType.Yoyo).SetId("level0_1Motion");
		}
		// OutBack overshoots the saved y briefly before settling on it.
		sun.DOLocalMoveY (sunOriY, 0.5f).SetEase (Ease.OutBack).SetId("level0_1Motion");
	}
	public override void Deactive () {
		DOTween.Kill ("level0_1Motion");
		for (int i = 0; i < clouds.Length; i++) {
			clouds [i].DOLocalMoveX (cloudOriPositions[i] , 0.3f).SetEase (Ease.InOutSine).SetId("level0_1Motion");
		}
		sun.DOLocalMoveY (targetSunY, 0.3f).SetEase (Ease.OutSine).SetId("level0_1Motion");
	}
}
