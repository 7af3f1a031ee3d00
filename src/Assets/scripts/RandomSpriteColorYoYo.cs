/*
 * On Awake, tweens a sprite's color to the set RGBA bytes and back forever, with the duration
 * shifted randomly by up to half of randomOffset.
 */
using UnityEngine;
using DG.Tweening;

public class RandomSpriteColorYoYo : MonoBehaviour
{
    public SpriteRenderer sprite;
    public byte r, g, b, a;
    public float tweenTime;
    public float randomOffset;

    void Awake()
    {
		tweenTime += Random.Range(-randomOffset / 2, randomOffset / 2);
		sprite.DOColor(new Color32(r,g,b,a), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutCubic);
	}
}
