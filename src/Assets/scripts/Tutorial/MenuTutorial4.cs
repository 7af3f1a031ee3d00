/*
 * Runs a three-page tutorial overlay that the player advances by tapping. ActivateTutorial starts
 * Step0 and its sub-steps, NextStep moves on to Step1 and then Step2, and Close animates out and
 * restores game time. Each chain of steps links DOTween tweens through OnComplete callbacks. Every
 * tween is set to ignore Time.timeScale, so the overlay keeps animating while time is held at 0,
 * from the first tween's start until Close finishes. The shared isTweening flag stops NextStep
 * from advancing until a chain reaches OnCompleteToNextTutorial or OnCompleteTutorial.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuTutorial4 : TutorialHandler {

   public	RectTransform	touchCircle;
   public	RectTransform	dragRectMask;
   public	RectTransform	dragCircleL;
   public	RectTransform	dragCircleR;
   public	RectTransform	touchRing;
   public	RectTransform	touchPoint;

   /// <summary>
   /// Screen-ratio factor computed in Awake and added, times a fixed offset, to several vertical
   /// positions.
   /// </summary>
   private float scaleNum;

   private float scaleY;

   /// <summary>
   /// Starts true, so NextStep does nothing before the first chain finishes.
   /// </summary>
   private bool isTweening = true;

	/// <summary>
	/// Starts every animated part at zero scale, except dragCircleR, which starts at 11 and later
	/// shrinks to 1. The drag parts stay inactive until their steps turn them on.
	/// </summary>
	void Awake(){
		touchRing.localScale = new Vector3(0,0);
		touchPoint.localScale = new Vector3(0,0);
		dragCircleR.localScale = new Vector3(11,11);
		dragRectMask.localScale = new Vector3(1,0);
		touchCircle.localScale = new Vector3(0,0);

		dragCircleR.gameObject.SetActive(false);
		dragCircleL.gameObject.SetActive(false);
		dragRectMask.gameObject.SetActive(false);

		// Worked example: a width/height ratio of 1.7777778 gives scaleY 1 and scaleNum about 0. A
		// ratio of 1.3333334 gives scaleY about 1.3333 and scaleNum about 1, so shifts grow as the
		// screen gets narrower.
		scaleY = 1.7777778f / ((float)Camera.main.pixelWidth/(float)Camera.main.pixelHeight);
		scaleNum = (0.33333334f - (1.3333334f - scaleY))/0.33333334f;

		initBase();

		// These offsets read the current localPosition, so they add to whatever the layout set.
		// Step0_3 uses the same 90*scaleNum term so that the drag parts stay aligned with
		// dragCircleR.
		tutorialTexts[0].rectTransform.localPosition =  new Vector2(tutorialTexts[0].rectTransform.localPosition.x,tutorialTexts[0].rectTransform.localPosition.y + 80*scaleNum);
		dragCircleR.localPosition =  new Vector2(dragCircleR.localPosition.x,dragCircleR.localPosition.y + 90*scaleNum);

	}

	void Start () {
		// Picks the three page texts by device language. Any language not listed gets the English
		// texts.
		if (GlobalData.phoneLanguage == SystemLanguage.Korean) {
           tutorialTexts [0].text = "화면을 터치하면 돌로 땅을 찍습니다!";
		   tutorialTexts [1].text = "왼쪽에 보이는 충돌 게이지는 찍을 수 있는 횟수를 나타냅니다.";
		   tutorialTexts [2].text = "찍을 때마다 하나씩 줄어들지만 적을 맞추면 게이지가 조금씩 찹니다.\n한번에 여러 적을 찍어버리세요!";
       } else if (GlobalData.phoneLanguage == SystemLanguage.Japanese) {
           tutorialTexts [0].text = "画面をタップすると石を地面に衝突できます。";
		   tutorialTexts [1].text = "左に見える衝突ゲージは衝突回数を示します";
		   tutorialTexts [2].text = "衝突させる度に一つずつ減りますが敵を倒すとゲージが少しずつ回復します。\n一気に多くの敵を倒してみよう！";
       } else if (GlobalData.phoneLanguage == SystemLanguage.Spanish) {
           tutorialTexts [0].text = "Toque la pantalla para romper la piedra en el suelo.";
		   tutorialTexts [1].text = "El medidor de la rotura violenta de la izquierda indica el número de veces que se puede romper la piedra.";
		   tutorialTexts [2].text = "El calibre disminuye de uno en uno cuando la piedra rompe el suelo, pero puede ser repuesta aplastando el enemigo.\nAplasta todo los enemigos que puedas con cada piedra.\n¡Haz que cada tiro cuente!";
       }else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional) {
           tutorialTexts [0].text = "擊點螢幕即可拍打石塊";
		   tutorialTexts [1].text = "左邊的菱形代表剩下的拍打次數";
		   tutorialTexts [2].text = "石塊碰地時菱形會減少 壓扁獸族來恢復菱形\n盡量使用同一顆石塊來壓扁獸族\n有效率地使用每一顆石塊";
       }else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified) {
           tutorialTexts [0].text = "击点萤幕即可拍打石块";
		   tutorialTexts [1].text = "左边的菱形代表剩下的拍打次数";
		   tutorialTexts [2].text = "石块碰地时菱形会减少 压扁兽族来恢复菱形\n尽量使用同一颗石块来压扁兽族\n有效率地使用每一颗石块";
       }else if (GlobalData.phoneLanguage == SystemLanguage.Russian) {
           tutorialTexts [0].text = "Нажми на экран, чтобы бабахнуть булыжник об землю.";
		   tutorialTexts [1].text = "Шкала бабаха слева показывает сколько раз ты можешь бабахнуть.";
		   tutorialTexts [2].text = "Шкала уменьшается с каждым бабахом, но накапливается при крушении врагов.\nРаздави как можешь больше врагов каждым Булыжником.\nДа не пройдут бабаханья напрасно!";
	   }else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian) {
			tutorialTexts [0].text = "Tap layar untuk men-smash batu ke  tanah.";
			tutorialTexts [1].text = "Alat ukur smash di kiri menunjukan berapa kali anda bisa men-smash batu.";
			tutorialTexts [2].text = "Alat ukur akan berkurang satu-satu saat batu di-smashke tanah, namun dapat dipulihkan dengan men-smash musuh.\nSmash sebanyak mungkin musuh dengan tiap batu.\nBuat tiap tembakan berarti!";
		}else{
           tutorialTexts [0].text = "Tap the screen to smash the stone on the ground.";
		   tutorialTexts [1].text = "The smash gauge on the left indicates the number of times you can smash the stone.";
		   tutorialTexts [2].text = "The gauge decreases one by one when the stone smashes the ground, but it can be replenished by smashing the enemy.\nSmash as many enemies as you can with each stone.\nMake each shot count!";
       }
	}

	public override void ActivateTutorial (Vector2 startPosition){
		// The base call gets a zero vector; startPosition is not used in this class.
		base.ActivateTutorial(new Vector2());

		Step0();
	}

	private void Step0(){
		isTweening = true;

      	touchRing.localPosition = touchCircle.localPosition;
      	dragCircleR.gameObject.SetActive(true);
       	// The chained assignment stacks dragCircleL and the mask on dragCircleR, so the drag can
       	// grow out from a single point.
       	dragCircleL.localPosition = dragRectMask.localPosition = dragCircleR.localPosition;

		Step0_0();
	}

	private void FreezeTime(){
      Time.timeScale = 0;
   }

   private void UnfreezeTime(){

      Time.timeScale = 1;
   }

	private void Step0_0(){
		// The 0.5 s delay also ignores timeScale. Time only freezes once the shrink from 11 to 1
		// actually begins.
		dragCircleR.DOScale(1,1).SetEase(Ease.InOutQuart).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(()=>Step0_1()).OnStart(()=>FreezeTime());
	}

	private void Step0_1(){
      textRect.SetActive(true);

		tutorialTexts[0].DOFade(1,0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(()=>Step0_2());
	}

	private void Step0_2(){
		// Timeline of this step: the circle and ring grow during 0–0.5 s, the point pops in and
		// the ring swells to 1.2 during 0.5–0.8 s, and both settle during 0.8–1.1 s. The last
		// tween's completion then starts Step0_3.
		touchCircle.DOScale(new Vector3(1,1),0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart);
		touchRing.DOScale(1,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.OutQuart);

		touchPoint.DOScale(1,0.3f).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.OutQuart);
		touchRing.DOScale(1.2f,0.3f).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.OutSine);
		touchPoint.DOScale(0,0.3f).SetDelay(0.8f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InSine);
		touchRing.DOScale(1,0.3f).SetDelay(0.8f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart).OnComplete(()=>Step0_3());
	}

   private void Step0_3(){
      dragCircleL.gameObject.SetActive(true);
      dragRectMask.gameObject.SetActive(true);

		dragRectMask.DOScaleY(1,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart);
		// The end Y values carry the same 90*scaleNum shift that Awake gave dragCircleR, so the
		// stretch lines up on any screen ratio.
		dragRectMask.DOLocalMoveY(-60.3f + 90*scaleNum,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart);
		dragCircleL.DOLocalMoveY(-221.3f + 90*scaleNum,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart).OnComplete(()=>OnCompleteToNextTutorial());
   }

	private void Step1(){
		nextIcon.DOFade(0,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.OutQuart);
		tutorialTexts[0].DOFade(0,0.5f).SetUpdate(UpdateType.Normal, true);
		touchCircle.DOScale(0,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InBack);
		touchRing.DOScale(0,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InBack);

      	Step1_0();
	}

   private void Step1_0(){
		// These moves are relative to each part's current Y. All three drop 400 together before
		// Step1_1 moves them.
		dragRectMask.DOLocalMoveY(dragRectMask.localPosition.y - 400f,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InQuart);
		dragCircleR.DOLocalMoveY(dragCircleR.localPosition.y - 400f,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InQuart);
		dragCircleL.DOLocalMoveY(dragCircleL.localPosition.y - 400f,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InQuart).OnComplete(()=>Step1_1());
   }

   private void Step1_1(){
      // Places the drag parts at a fixed spot shifted by 75*scaleNum. It then resets their scales
      // to zero so they can pop back in at 0.48.
      dragCircleR.localPosition = new Vector3(-376.7f,-188.7f-75*scaleNum);
      dragCircleR.localScale = new Vector3(0,0);
      dragCircleL.localScale = new Vector3(0,0);
      dragRectMask.localScale = new Vector3(0.48f,0);
      dragCircleL.localPosition = dragRectMask.localPosition = dragCircleR.localPosition;

		dragCircleR.DOScale(0.48f,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.OutBack);
		dragCircleL.DOScale(0.48f,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.OutBack);
		// Waits 0.5 s, until the pop-in ends, before stretching the mask and moving dragCircleL.
		dragRectMask.DOScaleY(0.28f,0.5f).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart);
		dragRectMask.DOLocalMoveY(-143 - 75*scaleNum,0.5f).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart);
		dragCircleL.DOLocalMoveY(-98f - 75*scaleNum,0.5f).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart).OnComplete(()=>Step1_2());
   }

	private void Step1_2(){
		tutorialTexts[1].DOFade(1,0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(()=>OnCompleteToNextTutorial());
	}

	private void Step2(){
		nextIcon.DOFade(0,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.OutQuart);
		tutorialTexts[1].DOFade(0,0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(()=>Step2_0());
	}

   private void Step2_0(){
		// Shortens the drag shape from its Step1 size, with all Y targets carrying the same
		// 75*scaleNum shift.
		dragRectMask.DOLocalMoveY(-122.4f-75*scaleNum,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart);
		dragRectMask.DOScaleY(0.1f,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart);
		dragCircleR.DOLocalMoveY(-143.4f-75*scaleNum,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart);
		dragCircleL.DOLocalMoveY(-103.4f-75*scaleNum,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart);

      // Only this fade's completion ends the chain, so the close icon appears after the last text
      // is fully shown.
      tutorialTexts[2].DOFade(1,0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(()=>OnCompleteTutorial());
	}

   private void OnCompleteToNextTutorial(){
	   // Unblocks NextStep and shows the next icon, which Step1 and Step2 fade out again.
	   isTweening = false;
		nextIcon.DOFade(1,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.OutQuart);
   }

   private void OnCompleteTutorial(){
	   isTweening = false;
	   // Sets the base class's completion flag; the code here only fades in the close icon.
	   isComplete = true;
		closeIcon.DOFade(1,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.OutQuart);
   }

   /// <summary>
   /// Fades the last text and grows dragCircleR to 16. Time is restored only when that growth
   /// finishes, so play stays frozen during the exit animation.
   /// </summary>
   public override void Close(){
		closeIcon.DOFade(0,0.5f).SetUpdate(UpdateType.Normal, true);
		tutorialTexts[tutorialTexts.Length-1].DOFade(0,0.5f).SetUpdate(UpdateType.Normal, true);
		dragCircleR.DOScale(16,0.5f).SetUpdate(UpdateType.Normal, true).SetEase(Ease.InOutQuart).OnComplete(()=>UnfreezeTime());
   }

   public override void NextStep(){
		// Ignores taps while a chain is running; each step chain clears the flag when it ends.
		if(isTweening) return;

		isTweening = true;

      	// Steps 0 and 1 advance to Step1 and Step2. From step 2 on, a call sets isTweening and
      	// starts no new chain.
      	if(currentStep == 0){
         	currentStep ++;
          	Step1();
      	}else if(currentStep == 1){
         	currentStep ++;
         	Step2();
      	}
   	}
}
