/*
 * Level menu scene that, on Active, moves each non-wall child sprite to a random height within ±1
 * of the y recorded in Awake, and tints the sun.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler2_2 : LevelMenuHandler
{
    public SpriteRenderer sun;
    public Color32 sunColor;

    SpriteRenderer[] sprites;

    float[] oriYs;
    void Awake()
    {
        sprites = GetComponentsInChildren<SpriteRenderer>();
        oriYs = new float[sprites.Length];

        for (int i = 0; i < sprites.Length; i++)
        {
            oriYs[i] = sprites[i].transform.localPosition.y;
        }
    }
    public override void Active()
    {
        float amplidude = 1f;
        DOTween.Kill("level2_sun");
        // Stops earlier tweens, including the sun tint shared with the other level-2 handlers, so
        // the new ones don't compete.
        DOTween.Kill("level2_2Motion");
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == "wall")
            {
                continue;
            }
            // The integer Random.Range gives a duration of 1 or 2 seconds.
            sprites[i].transform.DOLocalMoveY(oriYs[i] + Random.Range(-amplidude, amplidude), Random.Range(1, 3)).SetEase(Ease.OutBack).SetId("level2_2Motion");
        }
        // Unlike the other level-2 handlers, this tint eases with InOutCubic.
        sun.DOColor(sunColor, 0.5f).SetId("level2_sun").SetEase(Ease.InOutCubic);
    }
    public override void Deactive()
    {
    }
}
