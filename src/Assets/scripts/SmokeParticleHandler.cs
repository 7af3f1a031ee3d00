/*
 * While a DOTween shrinks this emitter to zero over two seconds on physics updates and then
 * destroys it, each physics step spawns a smoke copy at the bullet.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SmokeParticleHandler : MonoBehaviour
{
	public GameObject smoke;
	void Awake(){
		transform.DOScale(0, 2).SetUpdate(UpdateType.Fixed).OnComplete(RemoveAll).SetEase(Ease.InCubic);
	}
    void FixedUpdate()
    {
        // No smoke is made while paused or after the flight has ended.
        if (Time.timeScale == 0)
        {
            return;
        }
        if(GlobalData.currentStageStatus == GameStatus.FLY_END)
        {
            return;
        }
        CreateSmoke();
    }
    void CreateSmoke()
	{
		GameObject smokeInstance = Instantiate(smoke, new Vector3(GlobalData.bullet.transform.position.x,GlobalData.bullet.transform.position.y,GlobalData.bullet.transform.position.z + 1), transform.rotation) as GameObject;
		// When bulletSize is 0.2 and the emitter scale is 1, the smoke is 70 by 70, and it shrinks
		// as the emitter does.
		smokeInstance.transform.localScale = (new Vector3(40, 40, 1) + new Vector3(1, 1, 1) * (150 * UpgradeDataHandler.bulletSize)) * transform.localScale.x;
	}

	void RemoveAll()
	{
		Destroy(gameObject);
	}
}
