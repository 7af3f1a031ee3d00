/*
 * Tweens the stage 3 camera's BloomOptimized filter per level. Start fetches it and enables it
 * only with graphics on. changeLevel sets the level 1 bloom over 0.3 seconds and fades intensity
 * to 0 at level 2; other indices change nothing.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Stage3CameraHandler : StageCameraHandler {

    void Start()
    {
        bloomFilter = GetComponent<BloomOptimized>();

        if (GlobalData.graphicEnabled)
            bloomFilter.enabled = true;
    }

    public override void changeLevel(int index)
    {
        if (index == 1)
        {
            DOTween.To(() => bloomFilter.intensity, x => bloomFilter.intensity = x, 0.822f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.threshold, x => bloomFilter.threshold = x, 0.389f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.blurSize, x => bloomFilter.blurSize = x, 4.02f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => bloomFilter.blurIterations, x => bloomFilter.blurIterations = x, 4, 0.3f).SetEase(Ease.Linear);
        }
        else if (index == 2)
        {
            DOTween.To(() => bloomFilter.intensity, x => bloomFilter.intensity = x, 0, 0.3f).SetEase(Ease.Linear);
        }
    }
}
