/*
 * Level menu scene that stretches each non-wall child sprite vertically on Active and tints the
 * sun. Deactive returns every sprite, wall included, to the scale y recorded in Awake over 1 s.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler2_3 : LevelMenuHandler
{
    public SpriteRenderer sun;
    public Color32 sunColor;

    SpriteRenderer[] sprites;
    float[] oriScaleY;

    void Awake()
    {
        sprites = GetComponentsInChildren<SpriteRenderer>();
        oriScaleY = new float[sprites.Length];

        for (int i = 0; i < sprites.Length; i++)
        {
            oriScaleY[i] = sprites[i].transform.localScale.y;
        }
    }
    public override void Active()
    {
        float amplitude = 2f;
        // Killing the motion id first stops a running stretch or restore, so the new tweens start
        // from the current scale.
        DOTween.Kill("level2_3Motion");
        DOTween.Kill("level2_sun");
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == "wall")
            {
                continue;
            }
            // The float Random.Range includes both ends, so a scale of 1 becomes 1.5 to 3 over 0.5
            // to 1 s.
            sprites[i].transform.DOScaleY(oriScaleY[i] + Random.Range(0.5f, amplitude), Random.Range(0.5f, 1f))
                .SetEase(Ease.OutBack).SetId("level2_3Motion");
        }
        sun.DOColor(sunColor, 0.5f).SetId("level2_sun");
    }
    public override void Deactive()
    {
        DOTween.Kill("level2_3Motion");

        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].transform.DOScaleY(oriScaleY[i], 1).SetEase(Ease.OutBack).SetId("level2_3Motion");
        }
    }
}
