/*
 * Drifts cloud transforms sideways while the level menu is active. Awake saves each cloud's
 * starting local x, Active loops the clouds around it, and Deactive eases them back.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler0_0 : LevelMenuHandler {
	public Transform[] clouds;
	float[] cloudOriPositions;
	private void Awake () {
		cloudOriPositions = new float[clouds.Length];
		for (int i = 0; i < clouds.Length; i++) {
			cloudOriPositions [i] = clouds [i].localPosition.x;
		}
	}

	public override void Active () {
		DOTween.Kill ("level0_0Motion");
		for (int i = 0; i < clouds.Length; i++) {
			// With int arguments, Random.Range(4, 6) returns 4 or 5 seconds; the float target lies
			// within 5 units either side of the saved x.
			clouds [i].DOLocalMoveX (Random.Range (cloudOriPositions[i] - 5, cloudOriPositions[i] + 5), Random.Range (4, 6)).SetEase (Ease.InOutSine).SetLoops(-1,LoopType.Yoyo).SetId("level0_0Motion");
		}
	}
	public override void Deactive () {
		DOTween.Kill ("level0_0Motion");
		for (int i = 0; i < clouds.Length; i++) {
			clouds [i].DOLocalMoveX (cloudOriPositions[i] , 0.3f).SetEase (Ease.InOutSine).SetId("level0_0Motion");
		}
	}
}
