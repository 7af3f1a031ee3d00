/*
 * On Active, stops earlier moon tweens, moves the moon to local y -12.1 in 0.5 s and starts the
 * sand particles; Deactive stops the particles.
 */
using UnityEngine;
using DG.Tweening;
public class LevelMenuHandler3_3 : LevelMenuHandler
{
    public Transform moon;
    public ParticleSystem sandParticle;

    void Awake()
    {

    }

    public override void Active()
    {
        DOTween.Kill("level3_moon");
        DOTween.Kill("level3_3Motion");
        moon.DOLocalMoveY(-12.1f, 0.5f).SetId("level3_moon");
        sandParticle.Play();
    }
    public override void Deactive()
    {
        DOTween.Kill("level3_3Motion");
        sandParticle.Stop();
    }
}
