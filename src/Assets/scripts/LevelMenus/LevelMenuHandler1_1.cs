/*
 * Level menu variant whose Active and Deactive only stop tweens tagged "level0_0Motion".
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler1_1 : LevelMenuHandler
{
    void Awake()
    {
    }

    public override void Active()
    {
        DOTween.Kill("level0_0Motion");
    }
    public override void Deactive()
    {
        DOTween.Kill("level0_0Motion");
    }
}
