/*
 * Plays a one-step tutorial that freezes game time, animates a touch circle and a character image
 * to a fixed canvas point, then fades in a localized hint and a close icon. ActivateTutorial
 * positions both and starts a chain in which each tween's completion calls the next step, ending
 * in OnCompleteTutorial. Close reverses the circle's scale and unfreezes time only when that tween
 * finishes. NextStep shares the isTweening flag with the completion handlers to ignore input while
 * animating.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MenuTutorial6 : TutorialHandler {

	public RectTransform touchCircle;
	public Image targetCharactor;

	/// <summary>
	/// True from the start, so NextStep returns early until the hint has finished fading in.
	/// </summary>
	bool isTweening = true;

	void Awake(){
		// Scale 10 is the starting point for Step0_0's shrink to 1.
		touchCircle.localScale = new Vector3 (10,10);
		base.initBase ();
	}
	// Use this for initialization
	void Start () {
		// Sets tutorialTexts[0] by GlobalData.phoneLanguage; unlisted languages fall to the final
		// branch.
		if(GlobalData.phoneLanguage == SystemLanguage.Korean)
		{
			this.tutorialTexts[0].text =    "맞추면 많은 골드를 획득할 수 있습니다.";
		}else
		if(GlobalData.phoneLanguage == SystemLanguage.Japanese)
		{
			this.tutorialTexts[0].text = "倒すと、多くのゴールドを入手。";
		}else
		if(GlobalData.phoneLanguage == SystemLanguage.Spanish)
		{
			this.tutorialTexts[0].text =    "Choque el Tesoro Goblin para obtener más oro.";
		}else
		if(GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
		{
			this.tutorialTexts[0].text =    "拍打綠油金並能得到更多黃金";
		}else
		if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
		{
			this.tutorialTexts[0].text =    "拍打绿油金并能得到更多黄金";
		}else
		if(GlobalData.phoneLanguage == SystemLanguage.Russian)
		{
			this.tutorialTexts[0].text =    "Попади по Гоблину сокровищ и получи еще больше золота";
		}else
		if(GlobalData.phoneLanguage == SystemLanguage.Indonesian)
		{
			this.tutorialTexts[0].text =    "Smash Treasure Goblin untuk dapat lebih banyak emas.";
		}
		else
		{
			this.tutorialTexts[0].text =    "Smash the Treasure Goblin to get more gold.";
		}
	}

	override public void ActivateTutorial ( Vector2 startPosition  )
	{
		// Passes a zero vector to the base regardless of the argument.
		base.ActivateTutorial (new Vector2());
		
		// With a zero startPosition, no repositioning happens.
		if (startPosition != Vector2.zero) {
			touchCircle.localPosition = WorldToCanvasPosition(startPosition);
			targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
		}
		

		// Tweens use SetUpdate(true) so they keep running while timeScale is 0.
		FreezeTime ();
		Step0 ();
	}
	void Step0()
	{

		isTweening = true;
		// Offsets both 30 units up before they move to (0, 31).
		touchCircle.localPosition = new Vector2 ( touchCircle.localPosition.x ,touchCircle.localPosition.y + 30 );
		targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
		Step0_0 ();
	}
	
	void FreezeTime()
	{
		Time.timeScale = 0;
	}
	void UnfreezeTime()
	{
		Time.timeScale = 1;
	}
	
	void Step0_0()
	{
		textRect.SetActive (true);
		// From 0 to 0.5 s the circle shrinks 10 to 1; from 0.5 to 1.5 s both travel to (0, 31),
		// the character pops to scale 1, the circle reaches 1.2 at 1.0 s and 0 at 1.5 s; Step0_1
		// then runs.
		touchCircle.DOScale ( 1, 0.5f ).SetEase(Ease.InOutQuart).SetUpdate(true);
		touchCircle.DOLocalMove ( new Vector2 (0, 31),1 ).SetEase(Ease.InOutSine).SetDelay(0.5f).SetUpdate(true);
		
		targetCharactor.rectTransform.DOScale ( new Vector2 (1, 1),0.5f ).SetEase(Ease.OutBack).SetDelay(0.5f).SetUpdate(true);
		targetCharactor.rectTransform.DOLocalMove ( new Vector2 (0, 31),1 ).SetEase(Ease.InOutSine).SetDelay(0.5f).SetUpdate(true).OnComplete(Step0_1);
		
		touchCircle.DOScale ( 1.2f, 0.5f ).SetEase(Ease.InOutSine).SetUpdate(true).SetDelay(0.5f);
		touchCircle.DOScale ( 0, 0.5f ).SetEase(Ease.InQuart).SetUpdate(true).SetDelay(1);
	}
	void Step0_1()
	{
		// Starts after a 0.5 s delay, alongside the hint fading in.
		touchCircle.DOScale ( 0, 0.5f ).SetEase(Ease.InBack).SetDelay(0.5f).SetUpdate(true);
		tutorialTexts[0].DOFade ( 1, 0.5f ).SetUpdate(true).OnComplete(OnCompleteTutorial);
	}
	
	void OnCompleteToNextTutorial()
	{
		isTweening = false;
		nextIcon.DOFade ( 1, 0.5f ).SetEase(Ease.OutQuart).SetUpdate(true);
	}
	void OnCompleteTutorial()
	{
		// Re-enables NextStep and flags the tutorial finished.
		isTweening = false;
		isComplete = true;
		closeIcon.DOFade ( 1, 0.5f ).SetEase(Ease.OutQuart).SetUpdate(true);
	}
	
	override public void Close(){
		
		closeIcon.DOFade ( 0, 0.5f ).SetUpdate(true);
		// Index Length - 1 is 0 when there is a single text.
		tutorialTexts[tutorialTexts.Length - 1].DOFade ( 0, 0.5f ).SetUpdate(true);
		
		// UnfreezeTime waits for this 0.5 s grow back to scale 10.
		touchCircle.DOScale ( 10, 0.5f ).SetEase(Ease.InOutQuart).SetUpdate(true).OnComplete(UnfreezeTime);
		targetCharactor.DOFade ( 0, 0.5f ).SetUpdate(true);
		
	}
	
	override public void NextStep ()
	{
		// Only step 0 advances, to 1; isTweening remains true, so later calls do nothing.
		if (isTweening) {
			return;
		}
		isTweening = true;
		if (currentStep == 0) {
			currentStep++;
		}
	}
}
