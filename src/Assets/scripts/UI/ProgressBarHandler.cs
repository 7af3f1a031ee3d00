/*
 * Slides a progress panel in and out with DOTween, then fills its bar and percentage label toward
 * progressNum. The bar moves horizontally from x = -800 (empty) toward 0 (full). The label follows
 * a tweened float that is read back on each update. The show methods slide the panel in first and
 * start the fill after a delay. The hide and reset methods send both back to x = -800. Most tweens
 * share the id "progressBarTween", so each call kills the running ones before starting.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarHandler : MonoBehaviour
{
    public RectTransform progressBar;
    public RectTransform rectTransform;
    public Text txt;

    /// <summary>
    /// Read as a fill fraction. For example, 0.25 moves the bar to -800 + 800 * 0.25 = -600 and
    /// counts the label to 25%.
    /// </summary>
    public float progressNum = 0f;
    private float oriY;
    private float percentTxtNum;

    private void Awake()
    {
        progressBar.anchoredPosition = new Vector2(-800, progressBar.anchoredPosition.y);
        oriY = -181.28f;
        rectTransform.anchoredPosition = new Vector2(-800, -45.9f);
    }

    public void ShowProgressBar(float tweenTime)
    {
        percentTxtNum = 0f;
        txt.text = "0%";
        DOTween.Kill("progressBarTween");
        rectTransform.DOAnchorPos(new Vector2(0, oriY), tweenTime).SetEase(Ease.InOutQuart).SetId("progressBarTween");
        // Delaying by tweenTime lets the fill start once the panel has arrived. The fill then runs
        // three times as long as the slide.
        progressBar.DOAnchorPos(new Vector2(-800 +800 *progressNum, progressBar.anchoredPosition.y), tweenTime * 3).SetEase(Ease.InOutQuart).SetDelay(tweenTime).SetId("progressBarTween");
        DOTween.To(() => percentTxtNum, x => percentTxtNum = x, 100*progressNum, tweenTime * 3).SetEase(Ease.InOutSine).SetDelay(tweenTime).OnUpdate(ProgressPercentText).SetId("progressBarTween");
    }

    public void HideProgressBar(float tweenTime)
    {
        DOTween.Kill("progressBarTween");
        DOTween.To(() => rectTransform.anchoredPosition, x => rectTransform.anchoredPosition = x, new Vector2(-800, -45.9f), tweenTime).SetEase(Ease.InOutExpo).SetId("progressBarTween");
        DOTween.To(() => progressBar.anchoredPosition, x => progressBar.anchoredPosition = x, new Vector2(-800, progressBar.anchoredPosition.y), tweenTime).SetEase(Ease.InOutQuart).SetId("progressBarTween");
    }

    public void SetPositionForInGame()
    {
        // Places the panel 200 units below its shown height, so ShowProgressBarInGame slides it up
        // from there.
        DOTween.To(() => rectTransform.anchoredPosition, x => rectTransform.anchoredPosition = x, new Vector2(0, oriY - 200f), 0);
    }

    public void ShowProgressBarInGame()
    {
        float tempTime = .5f;
        DOTween.Kill("progressBarTween");
        // This tween has no id, so Kill("progressBarTween") does not stop it.
        DOTween.To(() => rectTransform.anchoredPosition, x => rectTransform.anchoredPosition = x, new Vector2(0, oriY), tempTime);
        DOTween.To(() => progressBar.anchoredPosition, x => progressBar.anchoredPosition = x, new Vector2(-800 + 800 * progressNum, progressBar.anchoredPosition.y), tempTime * 3).SetEase(Ease.InOutSine).SetDelay(tempTime).SetId("progressBarTween");
        DOTween.To(() => percentTxtNum, x => percentTxtNum = x, 100 * progressNum, tempTime * 3).SetEase(Ease.InOutSine).SetDelay(tempTime).OnUpdate(ProgressPercentText).SetId("progressBarTween");
    }

    public void SetDefaultPosition()
    {
        percentTxtNum = 0f;
        txt.text = "0%";
        DOTween.To(() => rectTransform.anchoredPosition, x => rectTransform.anchoredPosition = x, new Vector2(-800, -45.9f), 0);
        DOTween.To(() => progressBar.anchoredPosition, x => progressBar.anchoredPosition = x, new Vector2(-800, progressBar.anchoredPosition.y), 0);
    }

    private void ProgressPercentText()
    {
        // Rounds to two decimals. For example, 33.456 becomes 3345.6, then 3346, then 33.46, shown
        // as "33.46%".
        txt.text = Mathf.Round(percentTxtNum * 100) / 100 + "%";
    }
}
