/*
 * Manages one stage's row of level entries. Awake collects every StageManuSpriteColorHandler below
 * it and spaces the levels 30 local units apart. Update hides any level whose world x leaves -50
 * to 50. ActiveLevel moves the highlight and recolors the child sprites and any assigned bridges.
 */
using UnityEngine;

public class StageMenuHandler : MonoBehaviour {
	
	public int stageNum;
	public LevelMenuHandler[] levels;
	public StageMenuBGColorHandler bridgeTop;
	public StageMenuBGColorHandler btidgeBottom;
	public bool active = true;

	private StageManuSpriteColorHandler[] willChangeColors;
	private int activeLevelNum = 0;
	private float interval = 30 ;
	private float appearDistance = 50;

	void Awake () {
		willChangeColors = this.GetComponentsInChildren<StageManuSpriteColorHandler>();
		SetMenusPosition();
	}
	
	void Update () {
		for(int i = 0 ; i < levels.Length ; i ++){
			if(levels[i].transform.position.x < -appearDistance || levels[i].transform.position.x > appearDistance){
				if(levels[i].active){
					levels[i].active = false;
					levels[i].gameObject.SetActive(false);
				}
			}else if(levels[i].transform.position.x >= -appearDistance && levels[i].transform.position.x <= appearDistance){
				if(!levels[i].active){
					levels[i].active = true;
					levels[i].gameObject.SetActive(true);
				}
			}
		}
	}
	
	void SetMenusPosition(){
		for(int i = 0 ; i < levels.Length ; i ++){
			levels[i].transform.localPosition = new Vector3(interval * i, levels[i].transform.localPosition.y, levels[i].transform.localPosition.z);
			levels[i].gameObject.SetActive(true);
		}
	}
	
	public void ActiveLevel(int targetLevel){
		// activeLevelNum starts at 0, so the first call deactivates level 0 whatever was shown
		// before. It is updated only after all recoloring, so it always names the previously
		// active level during the call.
		levels[activeLevelNum].Deactive();
		levels[targetLevel].Active();
		ChangeColors(targetLevel);
		// Bridges are optional and recolored only when assigned; they fade because isForced stays
		// false.
		if(bridgeTop){
			bridgeTop.ChangeColor(targetLevel);
		}
		if(btidgeBottom){
			btidgeBottom.ChangeColor(targetLevel);
		}
		activeLevelNum = targetLevel;
	}
	
	void ChangeColors(int targetLevel){
		for(int i = 0 ; i < willChangeColors.Length ; i ++){
			willChangeColors[i].ChangeColor(targetLevel);
		}
	}
}
