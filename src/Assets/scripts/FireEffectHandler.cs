/*
 * Attaches a fire particle effect to the bullet for the item duration. In a tutorial, start is
 * deferred by a one-step fixed tween. OnWaitForTutorial starts the timer, plays the fire sound and
 * keeps isEffect false for 0.1 s, so a forced end in that window is ignored. Both end paths stop
 * emission and destroy the object after one particle lifetime, so particles already emitted can
 * finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FireEffectHandler : BulletEffectHandler {
    public ParticleSystem particle;

	private Coroutine endEffectRoutine;

	// Use this for initialization
	void Awake () {
        if (GlobalData.tutorials.isTutorial)
        {
            transform.DOScale(1, 0.001f).SetUpdate(UpdateType.Fixed).OnComplete(OnWaitForTutorial);
        }
        else
        {
            OnWaitForTutorial();
        }
    }

    private void OnWaitForTutorial()
    {
        SetEffectTime(GlobalData.itemDuration);
        isEffect = false;

        GlobalData.bullet.bulletSound.Fire();

        StartCoroutine(StartEffect());
    }

    public override void SetEffectTime(float time){
		endEffectRoutine = StartCoroutine (EndEffect (time));
	}

	public override void EndEffectByForce(){
		if (!isEffect) {
			return;
		}
		// While startItem0 is set, a forced end is refused, and the timer also waits until it
		// clears before counting.
		if(GlobalData.startItem0){
			return;
		}

		isEffect = false;
		StopCoroutine (endEffectRoutine);

        particle.Stop();

		Destroy (gameObject, particle.startLifetime);
	}

	IEnumerator StartEffect(){
		yield return new WaitForSeconds (0.1f);
		isEffect = true;
	}

	IEnumerator EndEffect(float time){
		while(GlobalData.startItem0){
			yield return null;
		}
		while (GlobalData.tutorials.isTutorial) {
			yield return null;
		}

		while (GlobalData.isPause)
		{
			yield return null;
		}

		float start = Time.fixedTime;
		while (Time.fixedTime < start + time){
			yield return null;
		}

		isEffect = false;

        particle.Stop();

		Destroy (gameObject, particle.startLifetime);
	}
}
