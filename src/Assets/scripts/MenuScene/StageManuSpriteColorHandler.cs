/*
 * Tints every child SpriteRenderer: Awake sets them to targetColors[0] at once, and ChangeColor
 * fades them all to the indexed color over half a second.
 */
using UnityEngine;
using DG.Tweening;

public class StageManuSpriteColorHandler : MonoBehaviour {

	public Color32[] targetColors;

	private SpriteRenderer[] sprite;
	private float tweenTime = 0.5f;

	void Awake () {
		sprite = this.GetComponentsInChildren<SpriteRenderer>();
		for(int i = 0 ; i < sprite.Length ; i++){
			sprite[i].color = targetColors[0];
		}
	}
	
	public void ChangeColor(int index){
		for(int i = 0 ; i < sprite.Length ; i++){
			sprite[i].DOColor(targetColors[index], tweenTime).SetEase(Ease.OutSine);
		}
	}
}
