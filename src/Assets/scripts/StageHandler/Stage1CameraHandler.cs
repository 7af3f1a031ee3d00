/*
 * Tweens the camera's BloomOptimized settings toward fixed targets for each level index passed to
 * changeLevel. Start fetches the filter into the inherited bloomFilter field, and changeLevel
 * drives it; indices without a case leave bloom unchanged.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityStandardAssets.ImageEffects;

public class Stage1CameraHandler : StageCameraHandler {
	void Start() {
		bloomFilter = GetComponent<BloomOptimized>();
		// The filter is switched on only when graphics are enabled; otherwise its enabled state is
		// left untouched.
		if(GlobalData.graphicEnabled)
			bloomFilter.enabled = true;
	}
	
	public override void changeLevel(int index){
		// Indices 2 and 6 raise intensity only, keeping the other bloom settings from the previous
		// level.
		if(index == 2) {
			DOTween.To(()=> bloomFilter.intensity, x=> bloomFilter.intensity = x, 1.456f, 1f).SetEase(Ease.Linear);
		} else if(index == 4) {
			DOTween.To(()=> bloomFilter.intensity, x=> bloomFilter.intensity = x, 0f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.threshold, x=> bloomFilter.threshold = x, 0.299f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.blurSize, x=> bloomFilter.blurSize = x, 1.4f, 0.3f).SetEase(Ease.Linear);
			// blurIterations is tweened through an int getter and setter, so it steps between
			// whole values during the 0.3 seconds.
			DOTween.To(()=> bloomFilter.blurIterations, x=> bloomFilter.blurIterations = x, 2, 0.3f).SetEase(Ease.Linear);
	
		} else if(index == 5) {
			DOTween.To(()=> bloomFilter.intensity, x=> bloomFilter.intensity = x, 0.822f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.threshold, x=> bloomFilter.threshold = x, 0.389f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.blurSize, x=> bloomFilter.blurSize = x, 4.02f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.blurIterations, x=> bloomFilter.blurIterations = x, 4, 0.3f).SetEase(Ease.Linear);
		
		} else if(index == 6) {
			
			DOTween.To(()=> bloomFilter.intensity, x=> bloomFilter.intensity = x, 1.456f, 1f).SetEase(Ease.Linear);
		
		} else if(index == 7) {
			// The 2-second delay holds the previous bloom at the start of level 7 before the
			// stronger glow fades in.
			DOTween.To(()=> bloomFilter.intensity, x=> bloomFilter.intensity = x, 2.5f, 1f).SetDelay(2f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.threshold, x=> bloomFilter.threshold = x, 0.084f, 1f).SetDelay(2f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.blurSize, x=> bloomFilter.blurSize = x, 5.5f, 1f).SetDelay(2f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.blurIterations, x=> bloomFilter.blurIterations = x, 4, 1f).SetDelay(2f).SetEase(Ease.Linear);
			
		} else if(index == 8) {
			DOTween.To(()=> bloomFilter.intensity, x=> bloomFilter.intensity = x, 0f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.threshold, x=> bloomFilter.threshold = x, 0.299f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.blurSize, x=> bloomFilter.blurSize = x, 1.4f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.blurIterations, x=> bloomFilter.blurIterations = x, 2, 0.3f).SetEase(Ease.Linear);
				
		} else if(index == 9) {
			DOTween.To(()=> bloomFilter.intensity, x=> bloomFilter.intensity = x, 0.822f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.threshold, x=> bloomFilter.threshold = x, 0.389f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.blurSize, x=> bloomFilter.blurSize = x, 4.02f, 0.3f).SetEase(Ease.Linear);
			DOTween.To(()=> bloomFilter.blurIterations, x=> bloomFilter.blurIterations = x, 4, 0.3f).SetEase(Ease.Linear);
				
		} else if(index == 10) {
			// Only intensity goes to zero; threshold, blur size and iterations keep their index-9
			// values.
			DOTween.To(()=> bloomFilter.intensity, x=> bloomFilter.intensity = x, 0f, 0.3f).SetEase(Ease.Linear);
		}
	}
}
