/*
 * Shows a pulsing shield sprite around the bullet and removes it when the duration runs out. The
 * sprite pops from zero to scale 2 over 1 s. YoYoMotion then pulses it 20 times, each pulse
 * lasting duration / 20. When the pulses complete, EndEffect grows and fades the sprite over 0.5 s
 * and destroys the object.
 */
using UnityEngine;
using DG.Tweening;

public class ShieldEffectHandler : BulletEffectHandler {
	public SpriteRenderer sprite;

	float reapeatTime;
	int reapeatNum = 20;

	// Use this for initialization
	void Awake () {
		sprite.transform.localScale = new Vector3 (0, 0, 1);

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

        GlobalData.bullet.bulletSound.Shield();
    }

    public override	void SetEffectTime(float time){
		sprite.transform.DOScale (2f, 1f).SetEase (Ease.OutElastic).OnComplete (()=>{YoYoMotion();});
		// For example, a duration of 10 s gives 0.5 s per pulse. The shield then lasts 11 s in
		// all, because of the 1 s pop-in.
		reapeatTime = time / reapeatNum;
	}


	public override	void EndEffectByForce(){
		if (!isEffect) {
			return;
		}
		if(GlobalData.startItem1){
			return;
		}

		 EndEffect ();
	}

	void YoYoMotion(){
		sprite.transform.DOScale (2.1f, reapeatTime).SetEase (Ease.InOutCubic).SetLoops (reapeatNum, LoopType.Yoyo).OnComplete (
			()=>{
				EndEffect();
			}
		);
	}

	void EndEffect(){
		float time = 0.5f;

		// While startItem1 is set, both the natural and the forced end are skipped and the shield
		// stays.
		if (GlobalData.startItem1) {
			return;
		}
				
		sprite.transform.DOScale (3.0f, time).SetEase (Ease.InBack);
		sprite.DOColor (new Color (sprite.color.r, sprite.color.g, sprite.color.b, 0f), time).SetEase (Ease.InBack);

		isEffect = false;

		Destroy (gameObject, time);
	}


}
