/*
 * Holds the stage menus and their background strip. Awake spaces the menus 120 local units apart,
 * activates them, counts them and registers this container on GlobalData.menu when one exists.
 * Update hides any menu whose world x leaves -130 to 40. ChangeColor forwards a stage and level to
 * both the menu and its background, and TweenBG slides the backgrounds by a fraction of a stage.
 * SetScaleX stretches both and re-lays the backgrounds, storing the scale for later TweenBG calls.
 */
using UnityEngine;
using DG.Tweening;

public class StageMenuContainerHandler : MonoBehaviour {
	
	public StageMenuHandler[] stageMenus;
	public StageMenuBGHandler stageBG;
	public int totalStageNum;

	private float scaleX = 1;
	
	void Awake () {
		SetDefaultPosition();
		// Set from the array, overriding any value assigned in the inspector.
		totalStageNum = stageMenus.Length;
		for(int i = 0 ; i < stageMenus.Length ; i ++){
			stageMenus[i].gameObject.SetActive(true);
		}
		if(GlobalData.menu){
			GlobalData.menu.stageContainer = this;
		}
	}
	
	void Update () {
		for(int i = 0 ; i < stageMenus.Length ; i ++){
			if(stageMenus[i].transform.position.x < -130 || stageMenus[i].transform.position.x > 40){
				if(stageMenus[i].active){
					stageMenus[i].active = false;
					stageMenus[i].gameObject.SetActive(false);
				}
			}else if(stageMenus[i].transform.position.x >= -130 && stageMenus[i].transform.position.x <= 40){
				if(!stageMenus[i].active){
					stageMenus[i].active = true;
					stageMenus[i].gameObject.SetActive(true);
				}
			}
		}
	}
	
	void SetDefaultPosition(){
		for(int i = 0 ; i < stageMenus.Length ; i ++){
			stageMenus[i].transform.localPosition = new Vector3(120 * i, stageMenus[i].transform.localPosition.y, stageMenus[i].transform.localPosition.z);
		}
	}
	
	public void ChangeColor(int targetStage, int targetLevel, bool isForced = false){
		// Stages past the last one are ignored; targetStage must also not be negative.
		if(targetStage > totalStageNum - 1){
			return;
		}
		stageMenus[targetStage].ActiveLevel(targetLevel);
		stageBG.ChangeColor(targetStage, targetLevel, isForced);
	}
	
	public void TweenBG(int stage, float percent){
		if(percent < 0){
			percent = 0;
		}
		// Example: with scaleX 1 and percent 1.5, the strip moves to local x -153, one and a half
		// background spacings to the left. A negative percent is clamped to 0 first.
		stageBG.transform.localPosition = new Vector3(-(102 * scaleX * percent), stageBG.transform.localPosition.y, stageBG.transform.localPosition.z);
	}
	
	public void SetScaleX(float targetScaleX, int currentStageNum = 0){
		base.transform.localScale = new Vector3(targetScaleX, base.transform.localScale.y, base.transform.localScale.z);
		stageBG.transform.localScale = new Vector3(targetScaleX, stageBG.transform.localScale.y, stageBG.transform.localScale.z);
		stageBG.SetPositionFromScale(targetScaleX, currentStageNum);
		scaleX = targetScaleX;
		Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!scaleX : " +  targetScaleX);
	}
}
