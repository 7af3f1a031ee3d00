/*
 * On Active, stops earlier "level3_sun" and "level3_moon" tweens, then moves the sun to y -3 and
 * the moon to y 38.1 in 0.5 s; level-3 handlers share these ids.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler3_1 : LevelMenuHandler
{
    public Transform sun;
    public Transform moon;
    void Awake()
    {

    }

    public override void Active()
    {
        DOTween.Kill("level3_sun");
        DOTween.Kill("level3_moon");
        sun.DOLocalMoveY(-3f, 0.5f).SetId("level3_sun");
        moon.DOLocalMoveY(38.1f, 0.5f).SetId("level3_moon");
    }
    public override void Deactive()
    {

    }
}
