/*
 * Drives two shader colors, _Color from bottomColors and _Color2 from topColors, on each listed
 * mesh. Both arrays are indexed by level, so each needs an entry for every level passed in.
 */
using UnityEngine;
using DG.Tweening;

public class StageMenuBGColorHandler : MonoBehaviour {

	public MeshRenderer[] meshs;
	public Color32[] topColors;
	public Color32[] bottomColors;
	/// <summary>
	/// Read and written by StageMenuBGHandler so that SetActive is called only when visibility
	/// actually changes.
	/// </summary>
	public bool active = true;

	private float tweenTime = 0.5f;
	
	void Awake () {
		for(int i = 0 ; i < meshs.Length ; i++){
			meshs[i].material.DOColor(bottomColors[0], "_Color", 0);
			meshs[i].material.DOColor(topColors[0], "_Color2", 0);
		}
	}
	
	public void ChangeColor(int targetLevel, bool isForced = false){
		// A forced change uses zero-duration tweens, which jump straight to the colors as Awake
		// does for level 0; otherwise the colors fade over 0.5 s.
		if(isForced){
			for(int i = 0 ; i < meshs.Length ; i++){
				meshs[i].material.DOColor(bottomColors[targetLevel], "_Color", 0);
				meshs[i].material.DOColor(topColors[targetLevel], "_Color2", 0);
			}
		}else{
			for(int i = 0 ; i < meshs.Length ; i++){
				meshs[i].material.DOColor(bottomColors[targetLevel], "_Color", tweenTime).SetEase(Ease.OutSine);
				meshs[i].material.DOColor(topColors[targetLevel], "_Color2", tweenTime).SetEase(Ease.OutSine);
			}
		}
	}
}
