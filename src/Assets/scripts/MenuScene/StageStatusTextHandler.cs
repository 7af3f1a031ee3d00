/*
 * Shows and hides the stage status panel. Awake makes five texts fully transparent and places the
 * panel at y -40. Active raises the panel and fades the texts in over 0.3 s, and Deactive reverses
 * both.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StageStatusTextHandler : MonoBehaviour {

	public Text progress;
	public Text progressTxt;
	public Text time;
	public Text timeTxt;
	public Text score;
	public Text scoreTxt;
	private RectTransform rectTransform;
	
	void Awake () {
		progress.color = new Color(progress.color.r, progress.color.g, progress.color.b, 0);
		time.color = new Color(time.color.r, time.color.g, time.color.b, 0);
		timeTxt.color = new Color(timeTxt.color.r, timeTxt.color.g, timeTxt.color.b, 0);
		score.color = new Color(score.color.r, score.color.g, score.color.b, 0);
		scoreTxt.color = new Color(scoreTxt.color.r, scoreTxt.color.g, scoreTxt.color.b, 0);
		rectTransform = this.GetComponent<RectTransform>();
		rectTransform.anchoredPosition3D = new Vector3(0, -40, 0);
	}

	public void Active(float screenScaleY){
		// progress, time and score stop at half alpha, while timeTxt and scoreTxt reach full
		// alpha.
		float afterColor = 0.5f;
		// The target height scales with the screen: a screenScaleY of 1.5 ends the panel at local
		// y 177.
		rectTransform.DOLocalMoveY(118 * screenScaleY, 0.3f).SetEase(Ease.OutCubic);
		// Each tween keeps the text's current RGB and animates only alpha, reading and writing the
		// color through the getter and setter lambdas passed to DOTween.To.
		DOTween.To(() => progress.color, x => progress.color = x, new Color(progress.color.r, progress.color.g, progress.color.b, afterColor), 0.3f).SetEase(Ease.OutQuart);
		DOTween.To(() => time.color, x => time.color = x, new Color(time.color.r, time.color.g, time.color.b, afterColor), 0.3f).SetEase(Ease.OutQuart);
		DOTween.To(() => timeTxt.color, x => timeTxt.color = x, new Color(timeTxt.color.r, timeTxt.color.g, timeTxt.color.b, 1), 0.3f).SetEase(Ease.OutQuart);
		DOTween.To(() => score.color, x => score.color = x, new Color(score.color.r, score.color.g, score.color.b, afterColor), 0.3f).SetEase(Ease.OutQuart);
		DOTween.To(() => scoreTxt.color, x => scoreTxt.color = x, new Color(scoreTxt.color.r, scoreTxt.color.g, scoreTxt.color.b, 1), 0.3f).SetEase(Ease.OutQuart);
	}
	
	public void Deactive(){
		// Returns to y -40 without screen scaling, matching where Awake starts. It fades every
		// animated text to zero alpha, starting from whatever values any running tweens have
		// reached.
		rectTransform.DOLocalMoveY(-40, 0.3f).SetEase(Ease.OutCubic);
		DOTween.To(() => progress.color, x => progress.color = x, new Color(progress.color.r, progress.color.g, progress.color.b, 0), 0.3f).SetEase(Ease.OutQuart);
		DOTween.To(() => time.color, x => time.color = x, new Color(time.color.r, time.color.g, time.color.b, 0), 0.3f).SetEase(Ease.OutQuart);
		DOTween.To(() => timeTxt.color, x => timeTxt.color = x, new Color(timeTxt.color.r, timeTxt.color.g, timeTxt.color.b, 0), 0.3f).SetEase(Ease.OutQuart);
		DOTween.To(() => score.color, x => score.color = x, new Color(score.color.r, score.color.g, score.color.b, 0), 0.3f).SetEase(Ease.OutQuart);
		DOTween.To(() => scoreTxt.color, x => scoreTxt.color = x, new Color(scoreTxt.color.r, scoreTxt.color.g, scoreTxt.color.b, 0), 0.3f).SetEase(Ease.OutQuart);
	}
}
