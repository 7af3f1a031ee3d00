/*
 * On wake, tweens the assigned sprite's color to the inspector's r, g, b, a bytes over tweenTime
 * seconds, easing out cubically.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeSpriteColor : MonoBehaviour {
	public SpriteRenderer sprite;
	public byte r;
	public byte g;
	public byte b;
	public byte a;
	public float tweenTime;
	
	void Awake () {
		sprite.DOColor (new Color32 (r, g, b, a), tweenTime).SetEase (Ease.OutCubic);
	}
}
