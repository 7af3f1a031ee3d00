/*
 * Puts the bullet in ROCKET status for the item duration, with no tutorial deferral at start.
 * Awake starts the timer. The timer waits out a tutorial and a pause, then counts the duration on
 * Time.fixedTime. When the duration ends it resets the status to NORMAL, sets the stage back to
 * FLY and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RocketEffectHandler : BulletEffectHandler {
    public GoblinRocketHandler rocket;

	private Coroutine endEffectRoutine;

    void Awake()
    {
        SetEffectTime(GlobalData.itemDuration);

        GlobalData.bullet.currentStatus = BulletStatus.ROCKET;
    }

    public void WingsFlap()
    {
        
    }

    void OnCompleteMoveUp()
    {
    }

    public override void SetEffectTime(float time)
    {
        endEffectRoutine = StartCoroutine(EndEffect(time));
    }

    public override void EndEffectByForce()
    {
        if (!isEffect)
        {
            return;
        }
        isEffect = false;

        // A forced end only stops the timer and resets the bullet status. It leaves this object
        // and the stage status as they are.
        StopCoroutine(endEffectRoutine);

        GlobalData.bullet.currentStatus = BulletStatus.NORMAL;
    }

    IEnumerator EndEffect(float time)
    {

        while (GlobalData.tutorials.isTutorial)
        {
            yield return null;
        }
        while (GlobalData.isPause)
        {
            yield return null;
        }
        float start = Time.fixedTime;
        while (Time.fixedTime < start + time)
        {
            yield return null;
        }

        GlobalData.bullet.currentStatus = BulletStatus.NORMAL;
        isEffect = false;
        RemoveAll();
    }

    void RemoveAll()
    {
        GlobalData.currentStageStatus = GameStatus.FLY;

        Destroy(gameObject, 0f);
    }
}
