/*
 * Runs a paused, tap-driven on-screen tutorial that shows the player how holding and releasing a
 * touch raises and lowers flight. ActivateTutorial freezes game time and starts a chain of tweens
 * in which each step's OnComplete callback starts the next step. The chain stops at points that
 * clear isTweening and show the next icon, and NextStep resumes it from currentStep. Close
 * restores time once its closing tween ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MenuTutorial10 : TutorialHandler {
	
	public RectTransform touchCircle;
	public RectTransform touchRing;
	public RectTransform touchPoint;

	public Image targetCharactor;

	/// <summary>
	/// Starts true so that NextStep calls are ignored until the first animation chain reaches a
	/// pause point.
	/// </summary>
	private bool isTweening = true;

	private void Awake () {
		// Scale 10 makes the circle large enough to cover the view before the tutorial opens;
		// touchRing starts at scale 0 so it stays hidden.
		touchCircle.localScale = new Vector3(10f, 10f);
		touchRing.localScale = new Vector3(0f, 0f);

		initBase();
	}

	void Start () {
		// Picks the localized lines for the three text slots, falling back to English for any
		// other language; tutorialTexts needs at least three entries.
		if (GlobalData.phoneLanguage == SystemLanguage.Korean) {
			tutorialTexts[0].text = "화면을 터치하면  상승하고,";
			tutorialTexts[1].text = "떼면 하강합니다.";
			tutorialTexts[2].text = "너무 위로 향하거나 밑을 향하면 폭발합니다.\n수평을 유지해서 최대한 오래 타세요!";
		} else if (GlobalData.phoneLanguage == SystemLanguage.Japanese) {
			tutorialTexts[0].text = "画面を押さえると上昇し、";
			tutorialTexts[1].text = "ほっておくと下降します。";
			tutorialTexts[2].text = "上がりすぎたり、下がりすぎたりすると爆発します。\n水平を維持してなるべく長く乗ってみよう！";
		}  else if (GlobalData.phoneLanguage == SystemLanguage.Spanish) {
			tutorialTexts[0].text = "Toque y mantenga pulsada la pantalla para volar alto";
			tutorialTexts[1].text = "y suelte para volar a baja altura.";
			tutorialTexts[2].text = "Ser demasiado alto o bajo puede ocasionar que explote.\n¡Mantenerlo horizontal para un viaje más largo!";
		}  else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional) {
			tutorialTexts[0].text = "按住螢幕即可升高，";
			tutorialTexts[1].text = "放及降低高度";
			tutorialTexts[2].text = "太高或太低的話就會爆炸\n平平的就能飛得更遠";
		}  else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified) {
			tutorialTexts[0].text = "按住萤幕即可升高，";
			tutorialTexts[1].text = "放及降低高度";
			tutorialTexts[2].text = "太高或太低的话就会爆炸\n平平的就能飞得更远";
		}  else if (GlobalData.phoneLanguage == SystemLanguage.Russian) {
			tutorialTexts[0].text = "Нажимай чтоб лететь выше,";
			tutorialTexts[1].text = "отпускай чтобы снизиться.";
			tutorialTexts[2].text = "Слишком высокий или низкий полет вызывает взрыв.\nДержись горизонтально, дольше пролетишь!";
		}  else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian) {
			tutorialTexts[0].text = "Sentuh dan tahan layar untuk terbang tinggi";
			tutorialTexts[1].text = "dan lepas untuk terbang rendah.";
			tutorialTexts[2].text = "Terbang terlalu tingi atau terlalu rendah dapat menyebabkan ledakan.\nJaga selalu horisontal untuk terbang lebih lama.";
		} else {
			tutorialTexts[0].text = "Touch and hold the screen to fly high";
			tutorialTexts[1].text = "and release to fly low.";
			tutorialTexts[2].text = "Being too high or low can cause it to explode.\nKeep it horizontal for a longer ride!";
		}
	}

	public override void ActivateTutorial (Vector2 startPosition) {
		// Vector2.zero as startPosition means the circle and character keep their current
		// positions; any other value is converted from world to canvas space.
		base.ActivateTutorial(Vector2.zero);
		if (startPosition != Vector2.zero) {
			touchCircle.localPosition = WorldToCanvasPosition(startPosition);
			targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
		}

		FreezeTime();
		
		Step0();
	}

	private void Step0 () {
		isTweening = true;

		// Shifts the circle and character 30 units up from the start point before they tween to
		// (0, 31) and (16, 31).
		touchCircle.localPosition = new Vector2(touchCircle.localPosition.x, touchCircle.localPosition.y + 30f);
		targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
		targetCharactor.rectTransform.localScale = new Vector2(0f, 0f);
		Step0_0();
	}

	private void FreezeTime () {
		// With timeScale at 0, only tweens with SetUpdate(true) keep running, which is why every
		// tween in this class uses it.
		Time.timeScale = 0f;
	}

	private void UnfreezeTime () {
		Time.timeScale = 1f;
	}
	private void Step0_0 () {
		textRect.SetActive(true);
		// Shrinks the covering circle from 10 to 1 over 0.5s, and only then do the delayed moves
		// begin. The character move ends at 1.5s and calls Step0_1.
		touchCircle.DOScale(1f, 0.5f).SetEase(Ease.InOutQuart).SetUpdate(true);
		
		touchCircle.DOLocalMove(new Vector2(0f, 31f), 1f).SetEase(Ease.InOutSine).SetUpdate(true).SetDelay(0.5f);

		targetCharactor.rectTransform.DOScale(new Vector2(1f, 1f), 0.5f).SetEase(Ease.OutBack).SetDelay(0.5f).SetUpdate(true);
		targetCharactor.rectTransform.DOLocalMove(new Vector2(16f, 31f), 1f).SetEase(Ease.InOutSine).SetDelay(0.5f).SetUpdate(true).OnComplete(Step0_1);

		touchCircle.DOScale(1.2f, 0.5f).SetEase(Ease.InOutSine).SetDelay(0.5f).SetUpdate(true);
		touchCircle.DOScale(0f, 0.5f).SetEase(Ease.InQuart).SetDelay(1f).SetUpdate(true);
	}
	

	private void Step0_1 () {
		// Moves the circle to a fixed spot and puts the ring on it, so the press animation that
		// follows plays there.
		touchCircle.localPosition = new Vector2(306f, -134f);
		touchRing.localPosition = touchCircle.localPosition;
		touchCircle.DOScale(1f, 0.5f).SetEase(Ease.OutBack).SetUpdate(true);
		tutorialTexts[0].DOFade(1f, 0.5f).SetUpdate(true).OnComplete(Step0_2);
	}

	private void Step0_2 () {
		touchRing.DOScale(1f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(true);
		touchPoint.DOScale(1f, 0.3f).SetEase(Ease.OutQuart).SetDelay(0.5f).SetUpdate(true);
		// The ring's pulse ends at 0.8s (0.5s delay plus 0.3s) and then allows the first NextStep.
		touchRing.DOScale(1.2f, 0.3f).SetEase(Ease.OutSine).SetDelay(0.5f).SetUpdate(true).OnComplete(OnCompleteToNextTutorial);
	}
	
	private void Step1 () {
		nextIcon.DOFade(0f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(true);
		tutorialTexts[0].DOFade(0f, 0.5f).SetUpdate(true).OnComplete(Step1_0);
	}

	private void Step1_0 () {
		touchPoint.DOScale(0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.8f).SetUpdate(true);
		// Two callbacks lead to OnCompleteToNextTutorial: the text fade at 0.5s and the ring tween
		// at 1.1s. The first one already unlocks NextStep.
		touchRing.DOScale(1f, 0.3f).SetEase(Ease.InOutQuart).SetDelay(0.8f).SetUpdate(true).OnComplete(OnCompleteToNextTutorial);
		tutorialTexts[1].DOFade(1f, 0.5f).SetUpdate(true).OnComplete(OnCompleteToNextTutorial);
	}

	private void Step2 () {
		// Stops any ring tweens still running so the shrink below starts from the ring's current
		// scale.
		DOTween.Kill(touchRing);
		touchCircle.DOScale(0f, 0.5f).SetEase(Ease.InQuart).SetUpdate(true);
		touchRing.DOScale(0f, 0.5f).SetEase(Ease.InQuart).SetUpdate(true);
		nextIcon.DOFade(0f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(true);
		tutorialTexts[1].DOFade(0f, 0.5f).SetUpdate(true).OnComplete(Step2_0);
	}

	private void Step2_0 () {
		nextIcon.DOFade(0f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(true);
		// The last text fades in and then marks the tutorial complete and shows the close icon.
		tutorialTexts[2].DOFade(1f, 0.5f).SetUpdate(true).OnComplete(OnCompleteTutorial);
	}
	
	private void OnCompleteToNextTutorial () {
		isTweening = false;
		nextIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(true);
	}

	private void OnCompleteTutorial () {
		isTweening = false;
		isComplete = true;
		closeIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(true);
	}
	
	override public void Close () {
		// Centers the circle before it grows back to scale 10. Time is restored 0.5s later, when
		// that growth ends.
		touchCircle.localPosition = Vector2.zero;

		closeIcon.DOFade(0f, 0.5f).SetUpdate(true);

		// The last text slot is index 2, the line that Step2_0 shows.
		tutorialTexts[tutorialTexts.Length - 1].DOFade(0f, 0.5f).SetUpdate(true);


		touchCircle.DOScale(10f, 0.5f).SetEase(Ease.InOutQuart).SetUpdate(true).OnComplete(UnfreezeTime);
		targetCharactor.DOFade(0f, 0.5f).SetUpdate(true);
	}

	override public void NextStep () {
		// Blocks input while an animation chain is running. The lock is cleared again only by
		// OnCompleteToNextTutorial or OnCompleteTutorial.
		if (isTweening) {
			return;
		}
		
		isTweening = true;

		// Step 0 leads to Step1 and step 1 leads to Step2. At any later step no branch runs, and
		// isTweening stays true.
		if (currentStep == 0) {
			currentStep++;
			Step1();
		} else if (currentStep == 1) {
			currentStep++;
			Step2();
		}
	}
}
