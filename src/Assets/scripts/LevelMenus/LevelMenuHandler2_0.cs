/*
 * Level menu scene that moves its sun along a curve as the scene scrolls. On Active it bobs every
 * non-wall child sprite to a random height and tints the sun. Awake records each sprite's starting
 * local y so repeated activations stay within ±1 of it.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler2_0 : LevelMenuHandler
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
    void Update() {
        // The sun moves only while world x is strictly between -84 and -6.
        if (transform.position.x >= -6 || transform.position.x <= -84) {
            return;
        }
        // Maps that 78-unit range to 0..1. For example, x = -45 gives 0.5, which places the sun
        // halfway between (0.333, -0.6) and (-0.302, 0.29).
        float x = (84 + transform.position.x) / 78;
        float xVal = Mathf.SmoothStep(0.333f, -0.302f, x);
        float yVal = Mathf.SmoothStep(-0.6f, 0.29f, x);
        sun.transform.localPosition = new Vector3(xVal,yVal, sun.transform.localPosition.z);
    }
    public override void Active()
    {
        float amplidude = 1f;
        // Earlier sun and sprite tweens are stopped first so new ones don't compete; sprite tweens
        // use the GameObject name as their id.
        DOTween.Kill("level2_sun");
        DOTween.Kill(name);
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == "wall")
            {
                continue;
            }
            // The integer Random.Range gives a duration of 1 or 2 seconds.
            sprites[i].transform.DOLocalMoveY(oriYs[i] + Random.Range(-amplidude, amplidude), Random.Range(1, 3)).SetEase(Ease.OutBack)
                .SetId(name);
        }
        sun.DOColor(sunColor, 0.5f).SetId("level2_sun");
    }
    public override void Deactive()
    {
    }
}
