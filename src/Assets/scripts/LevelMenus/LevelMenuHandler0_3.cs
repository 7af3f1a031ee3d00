/*
 * Shows a sun and a set of particle systems for a level menu. Awake lowers the sun 5 units below
 * its scene y, Active raises it back and plays every particle system, and Deactive lowers it and
 * stops them.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler0_3 : LevelMenuHandler {
	public Transform sun;
	public ParticleSystem[] particles;

	float sunOriY;
	float targetSunY;
	private void Awake () {
		sunOriY = sun.localPosition.y;
		targetSunY = sun.localPosition.y - 5;
		sun.localPosition = new Vector3 (sun.localPosition.x, targetSunY, sun.localPosition.z);
	}

	public override void Active () {
		DOTween.Kill ("level0_3Motion");
		sun.DOLocalMoveY (sunOriY, 0.5f).SetEase (Ease.OutBack).SetId("level0_3Motion");
		for (int i = 0; i < particles.Length; i++) {
			particles [i].Play ();
		}
	}
	public override void Deactive () {
		DOTween.Kill ("level0_3Motion");
		sun.DOLocalMoveY (targetSunY, 0.3f).SetEase (Ease.OutSine).SetId("level0_3Motion");
		for (int i = 0; i < particles.Length; i++) {
			particles [i].Stop ();
		}
	}
}
