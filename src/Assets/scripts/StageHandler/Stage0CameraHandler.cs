/*
 * Tweens the bloom effect on this object with DOTween, following level changes and lightning
 * flashes. Start stores the component in the inherited bloomFilter field, so changeLevel and
 * lightning need Start to have run first. Each tween starts from the effect's current value.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Stage0CameraHandler : StageCameraHandler
{
    private void Start()
    {
        this.bloomFilter = base.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
        // With graphics off, the component keeps its existing enabled state, but the tweens below
        // still change its values.
        if (GlobalData.graphicEnabled)
        {
            this.bloomFilter.enabled = true;
        }
    }

    /// <summary>
    /// Each matched index starts its tweens and returns. Indices 5 and 7, zero, negatives and
    /// anything above 14 change nothing.
    /// </summary>
    public override void changeLevel(int index)
    {
        if (index == 1)
        {
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 1f, 0.5f).SetDelay(1f).SetEase(Ease.Linear);
            return;
        }
        // Indices 2, 6 and 10 all move intensity to 1.456 over one second with no delay.
        if (index == 2)
        {
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 1.456f, 1f).SetEase(Ease.Linear);
            return;
        }
        if (index == 3)
        {
            // Intensity and threshold share the same delay and duration, so they change together.
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 2.5f, 1f).SetEase(Ease.Linear).SetDelay(1f);
            DOTween.To(() => this.bloomFilter.threshold, delegate (float x)
            {
                this.bloomFilter.threshold = x;
            }, 0.168f, 1f).SetEase(Ease.Linear).SetDelay(1f);
            return;
        }
        if (index == 4)
        {
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 0f, 1f).SetEase(Ease.Linear);
            DOTween.To(() => this.bloomFilter.threshold, delegate (float x)
            {
                this.bloomFilter.threshold = x;
            }, 0.2999f, 1f).SetEase(Ease.Linear);
            return;
        }
        if (index == 6)
        {
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 1.456f, 1f).SetEase(Ease.Linear);
            return;
        }
        // The pair 8 and 12 shares the same targets, as does the pair 9 and 13 below. All of these
        // are reached in 0.3 seconds.
        if (index == 8 || index == 12)
        {
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 0f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => this.bloomFilter.threshold, delegate (float x)
            {
                this.bloomFilter.threshold = x;
            }, 0.299f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => this.bloomFilter.blurSize, delegate (float x)
            {
                this.bloomFilter.blurSize = x;
            }, 1.4f, 0.3f).SetEase(Ease.Linear);
            // blurIterations is an int, so the int overload is used and only whole values appear
            // on the way; going from 4 to 2 passes through 3.
            DOTween.To(() => this.bloomFilter.blurIterations, delegate (int x)
            {
                this.bloomFilter.blurIterations = x;
            }, 2, 0.3f).SetEase(Ease.Linear);
            return;
        }
        if (index == 9 || index == 13)
        {
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 0.822f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => this.bloomFilter.threshold, delegate (float x)
            {
                this.bloomFilter.threshold = x;
            }, 0.389f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => this.bloomFilter.blurSize, delegate (float x)
            {
                this.bloomFilter.blurSize = x;
            }, 4.02f, 0.3f).SetEase(Ease.Linear);
            DOTween.To(() => this.bloomFilter.blurIterations, delegate (int x)
            {
                this.bloomFilter.blurIterations = x;
            }, 4, 0.3f).SetEase(Ease.Linear);
            return;
        }
        if (index == 10)
        {
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 1.456f, 1f).SetEase(Ease.Linear);
            return;
        }
        if (index == 11)
        {
            // All four tweens wait two seconds and then run together over one second.
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 2.5f, 1f).SetEase(Ease.Linear).SetDelay(2f);
            DOTween.To(() => this.bloomFilter.threshold, delegate (float x)
            {
                this.bloomFilter.threshold = x;
            }, 0.084f, 1f).SetEase(Ease.Linear).SetDelay(2f);
            DOTween.To(() => this.bloomFilter.blurSize, delegate (float x)
            {
                this.bloomFilter.blurSize = x;
            }, 5.5f, 1f).SetEase(Ease.Linear).SetDelay(2f);
            DOTween.To(() => this.bloomFilter.blurIterations, delegate (int x)
            {
                this.bloomFilter.blurIterations = x;
            }, 4, 1f).SetEase(Ease.Linear).SetDelay(2f);
            return;
        }
        if (index == 14)
        {
            // Only intensity moves here, and the threshold and blur keep the values earlier levels
            // left.
            DOTween.To(() => this.bloomFilter.intensity, delegate (float x)
            {
                this.bloomFilter.intensity = x;
            }, 0f, 0.3f).SetEase(Ease.Linear);
            return;
        }
    }

    /// <summary>
    /// Drops the threshold to zero in 0.1 seconds, then brings it back to 0.483 after that delay.
    /// Random.Range with int arguments gives 0 to 9, so only 8 or 9, a 2 in 10 chance, takes the
    /// quick branch that flashes again.
    /// </summary>
    public void lightning()
    {
        DOTween.To(() => this.bloomFilter.threshold, delegate (float x)
        {
            this.bloomFilter.threshold = x;
        }, 0f, 0.1f).SetEase(Ease.Linear);
        if (UnityEngine.Random.Range(0, 10) > 7)
        {
            DOTween.To(() => this.bloomFilter.threshold, delegate (float x)
            {
                // No ease is set, so DOTween's default applies, and the callback chains the next
                // flash.
                this.bloomFilter.threshold = x;
            }, 0.483f, 0.2f).SetDelay(0.1f).OnComplete(this.lightning);
            return;
        }
        // A roll of 7 or less ends the chain with a slower one-second restore.
        DOTween.To(() => this.bloomFilter.threshold, delegate (float x)
        {
            this.bloomFilter.threshold = x;
        }, 0.483f, 1f).SetDelay(0.1f).SetEase(Ease.OutSine);
    }
}
