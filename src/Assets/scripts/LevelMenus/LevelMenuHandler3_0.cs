/*
 * Level menu variant that, on Active, moves its sun to local y 9.33 over 0.5 s after killing
 * earlier "level3_sun" tweens.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler3_0 : LevelMenuHandler
{
    public Transform sun;

    void Awake()
    {

    }

    public override void Active()
    {
        DOTween.Kill("level3_sun");
        sun.DOLocalMoveY(9.33f, 0.5f).SetId("level3_sun");
    }
    public override void Deactive()
    {

    }
}
