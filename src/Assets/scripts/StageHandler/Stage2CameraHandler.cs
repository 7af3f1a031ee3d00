/*
 * Drives the BloomOptimized filter on the stage 2 camera as levels change. Start fetches the
 * filter and enables it only when graphics are enabled. changeLevel, called by the stage handler
 * with the level being entered, tweens intensity, threshold, blur size and blur iterations toward
 * fixed targets for that level.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Stage2CameraHandler : StageCameraHandler {

    void Start()
    {
        bloomFilter = GetComponent<BloomOptimized>();

        if (GlobalData.graphicEnabled)
            bloomFilter.enabled = true;
    }

    public override void changeLevel(int index)
    {
        // Indices outside 1–6 leave the bloom untouched. The tweens change the fields whether or
        // not the filter is enabled.
        if (index == 1)
        {
            DOTween.To(() => bloomFilter.intensity, x => bloomFilter.intensity = x, 0.822f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.threshold, x => bloomFilter.threshold = x, 0.389f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.blurSize, x => bloomFilter.blurSize = x, 4.02f, 0.3f).SetEase(Ease.Linear);
            // blurIterations is an int, so this tween steps through whole numbers.
            DOTween.To(() => bloomFilter.blurIterations, x => bloomFilter.blurIterations = x, 4, 0.3f).SetEase(Ease.Linear);
        }
        else if (index == 2)
        {
            DOTween.To(() => bloomFilter.intensity, x => bloomFilter.intensity = x, 1.456f, 1).SetEase(Ease.Linear);
        }
        else if(index == 3)
        {
            // Level 3 waits two seconds, then ramps over one second to the strongest bloom of this
            // handler.
            DOTween.To(() => bloomFilter.intensity, x => bloomFilter.intensity = x, 2.5f, 1f).SetEase(Ease.Linear).SetDelay(2);
            DOTween.To(() => bloomFilter.threshold, x => bloomFilter.threshold = x, 0.084f, 1f).SetEase(Ease.Linear).SetDelay(2);
            DOTween.To(() => bloomFilter.blurSize, x => bloomFilter.blurSize = x, 5.5f, 1f).SetEase(Ease.Linear).SetDelay(2);
            DOTween.To(() => bloomFilter.blurIterations, x => bloomFilter.blurIterations = x, 4, 1f).SetEase(Ease.Linear).SetDelay(2);
        }
        else if(index == 4)
        {
            // Level 4 drops intensity to 0 and loosens the blur. Level 5 restores the level 1
            // values, and level 6 fades intensity to 0 again.
            DOTween.To(() => bloomFilter.intensity, x => bloomFilter.intensity = x, 0, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.threshold, x => bloomFilter.threshold = x, 0.299f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.blurSize, x => bloomFilter.blurSize = x, 1.4f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.blurIterations, x => bloomFilter.blurIterations = x, 2, 0.3f).SetEase(Ease.Linear);
        }
        else if (index == 5)
        {
            DOTween.To(() => bloomFilter.intensity, x => bloomFilter.intensity = x, 0.822f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.threshold, x => bloomFilter.threshold = x, 0.389f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.blurSize, x => bloomFilter.blurSize = x, 4.02f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.blurIterations, x => bloomFilter.blurIterations = x, 4, 0.3f).SetEase(Ease.Linear);
        }
        else if (index == 6)
        {
            DOTween.To(() => bloomFilter.intensity, x => bloomFilter.intensity = x, 0, 0.3f).SetEase(Ease.Linear);
        }
    }
}
