/*
 * Lays out the per-stage backgrounds 102 units apart, scaled by the horizontal scale. Each
 * background is switched off while its world x is outside -102 to 102 and back on when it returns.
 */
using UnityEngine;
using DG.Tweening;

public class StageMenuBGHandler : MonoBehaviour {
	
	public StageMenuBGColorHandler[] bgs;
	
	void Awake () {
		
	}
	
	void Update () {
		for(int i = 0 ; i < bgs.Length ; i ++){
			// The active flag keeps SetActive from being called every frame; an x of exactly ±102
			// counts as inside.
			if(bgs[i].transform.position.x < -102 || bgs[i].transform.position.x > 102){
				if(bgs[i].active){
					bgs[i].active = false;
					bgs[i].gameObject.SetActive(false);
				}
			}else if(bgs[i].transform.position.x >= -102 && bgs[i].transform.position.x <= 102){
				if(!bgs[i].active){
					bgs[i].active = true;
					bgs[i].gameObject.SetActive(true);
				}
			}
		}
	}
	
	public void ChangeColor(int targetStage, int targetLevel, bool isForced = false){
		if(bgs[targetStage] == null){
			return;
		}
		bgs[targetStage].ChangeColor(targetLevel, isForced);
	}
	
	public void SetPositionFromScale(float scaleX, int currentStage = 0){
		for(int i = 0 ; i < bgs.Length ; i ++){
			// The parent's world x is subtracted. Example: scaleX 1.5 and parent x 0 put
			// background 2 at world x 306.
			bgs[i].transform.position = new Vector3((102 * scaleX * (float)i) - base.transform.position.x, bgs[i].transform.position.y, bgs[i].transform.position.z);
		}
	}
}
