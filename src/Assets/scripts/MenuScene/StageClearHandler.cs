/*
 * Shows a stage-clear banner. Awake flattens the background to zero height and moves both texts
 * off screen, after first saving their resting x. Clear then runs one timed set of DOTween tweens
 * and plays the sound. The tweens open the bar, slide the texts into place and drift them 50 units
 * apart. They then send each text out the opposite side and close the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StageClearHandler : MonoBehaviour {

	public Image bg;
	public Text stageNumTxt;
	public Text clearTxt;
	public AudioSource clearSound;

	/// <summary>
	/// These resting x values are read before Awake moves the texts, so Clear depends on Awake
	/// having run first.
	/// </summary>
	private float stageNumOriX;
	private float clearOriX;
	
	void Awake () {
		bg.rectTransform.localScale = new Vector3(1, 0, 1);
		stageNumOriX = stageNumTxt.rectTransform.localPosition.x;
		clearOriX = clearTxt.rectTransform.localPosition.x;
		
		stageNumTxt.rectTransform.anchoredPosition = new Vector2(-600, stageNumTxt.rectTransform.anchoredPosition.y);
		clearTxt.rectTransform.anchoredPosition = new Vector2(600, clearTxt.rectTransform.anchoredPosition.y);

	}

	public void ChangeColor(Color32 targetColor){
		bg.color = targetColor;
	}
	
	public void Clear(){
		float tweenTime1 = 0.2f;
		float switchTime = 1f;

		bg.rectTransform.DOScale(new Vector3(1, 1, 1), tweenTime1).SetEase(Ease.OutQuart);
		
		stageNumTxt.rectTransform.DOLocalMoveX(stageNumOriX, tweenTime1).SetEase(Ease.OutQuart).SetDelay(0.2f);
		clearTxt.rectTransform.DOLocalMoveX(clearOriX, tweenTime1).SetEase(Ease.OutQuart).SetDelay(0.3f);
		
		// Timeline with tweenTime1 0.2 and switchTime 1: the stage number arrives at 0.4 s, drifts
		// until 1.4 s and exits to x 600 by 1.6 s. The clear text follows 0.1 s later on each
		// step, and the bar closes from 1.6 s to 1.8 s.
		stageNumTxt.rectTransform.DOLocalMoveX(stageNumOriX + 50, switchTime).SetEase(Ease.Linear).SetDelay(tweenTime1 + 0.2f);
		clearTxt.rectTransform.DOLocalMoveX(clearOriX - 50, switchTime).SetEase(Ease.Linear).SetDelay(tweenTime1 + 0.3f);
		
		stageNumTxt.rectTransform.DOLocalMoveX(600, tweenTime1).SetEase(Ease.InQuart).SetDelay(tweenTime1 + 0.2f + switchTime);
		clearTxt.rectTransform.DOLocalMoveX(-600, tweenTime1).SetEase(Ease.InQuart).SetDelay(tweenTime1 + 0.3f + switchTime);
		
		bg.rectTransform.DOScale(new Vector3(1, 0, 1), tweenTime1).SetEase(Ease.InBack).SetDelay(tweenTime1 + 0.4f + switchTime);

		clearSound.Play();
	}
}
