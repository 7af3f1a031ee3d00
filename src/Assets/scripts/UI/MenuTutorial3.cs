/*
 * Drives a two-step tutorial that shows the player where to tap, using DOTween scale, move and
 * fade animations on UI rect transforms. Awake hides the touch markers and shifts some of them by
 * an amount derived from the screen's aspect ratio. Start fills the two tutorial texts in the
 * device language. ActivateTutorial then starts a chain of tweens, and each chain's OnComplete
 * callback calls the next step. The game clock is paused partway through, so the later tweens run
 * on unscaled time. NextStep advances only after the current animation has finished, and Close
 * restores the clock.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class MenuTutorial3 : TutorialHandler
{
	public RectTransform touchCircle, dragRectMask, dragCircleL, dragCircleR, touchRing, touchPoint;
	private float scaleY, scaleNum, plusY;
	/// <summary>
	/// Starts true so that NextStep ignores taps until the first animation chain reaches
	/// OnCompleteToNextTutorial.
	/// </summary>
	private bool isTweening = true;

	void Awake()
	{
		touchRing.localScale = new Vector3(0, 0);
		touchPoint.localScale = new Vector3(0, 0);
		// The circle starts at 11x and shrinks to 1 in Step0_0; Close grows it back to 11.
		touchCircle.localScale = new Vector3(11, 11);
		dragRectMask.localScale = new Vector3(1, 0);
		dragCircleR.gameObject.SetActive(false);
		dragCircleL.gameObject.SetActive(false);
		dragRectMask.gameObject.SetActive(false);

		// Divides the 16:9 ratio by the screen's width/height ratio, so a 16:9 screen gives 1 and
		// a 4:3 screen gives 4/3.
		scaleY = 16f / 9f / ((float)Camera.main.pixelWidth / (float)Camera.main.pixelHeight);
		// Simplifies to 3*scaleY - 3. At 16:9 this is (1/3 - 1/3)/(1/3) = 0, which means no shift.
		// At 4:3 it is (1/3 - 0)/(1/3) = 1, the full shift. Screens wider than 16:9 give a
		// negative value, which shifts the other way.
		scaleNum = (1f / 3f - (4f / 3f - scaleY)) / (1f / 3f);

		// For example, 0 on a 16:9 screen and 77 on a 4:3 screen.
		plusY = 77f * scaleNum;
		touchCircle.localPosition = new Vector2(touchCircle.localPosition.x, touchCircle.localPosition.y - plusY);
		dragCircleL.localPosition = new Vector2(dragCircleL.localPosition.x + 55f * scaleNum, dragCircleL.localPosition.y - 10f *scaleNum);

		initBase();
	}

	void Start()
	{
		// Any language not matched below falls through to the English texts.
		if(GlobalData.phoneLanguage == SystemLanguage.Korean)
		{
			tutorialTexts[0].text = "화면을 터치하면 게이지가 움직입니다.";
			tutorialTexts[1].text = "화면을 다시 터치하면 발사합니다.\n게이지가 빨강에 가까울수록 세게 발사하니\n타이밍을 맞춰보세요.";
		}else if (GlobalData.phoneLanguage == SystemLanguage.Japanese)
		{
            tutorialTexts[0].text = "画面をタップするとゲージが動きます";
            tutorialTexts[1].text = "また画面をタップすると発射します。\nゲージが赤い矢印に近いほど強く発射するので、\nタイミングを合わせよう！";
        }else if (GlobalData.phoneLanguage == SystemLanguage.Spanish)
		{
            tutorialTexts[0].text = "Toque la pantalla para activar el indicador.";
            tutorialTexts[1].text = "Toca la pantalla de nuevo para lanzar la piedra.\nCuanto más cerca del indicador de rojo te ves, más potente será el lanzamiento será.\n¡Lo justo para el mejor!";
		}else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
		{
			tutorialTexts[0].text = "擊點螢幕即可啟動火力表";
			tutorialTexts[1].text = "再次擊點並可發射石塊\n指針越靠近紅色指標，火力越強\n時機最佳時發射";
		}else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
		{
			tutorialTexts[0].text = "击点萤幕即可启动火力表";
			tutorialTexts[1].text = "再次击点并可发射石块\n指针越靠近红色指标，火力越强\n时机最佳时发射";
		}else if (GlobalData.phoneLanguage == SystemLanguage.Russian)
		{
            tutorialTexts[0].text = "Коснись экрана, чтобы активировать шкалу запуска.";
            tutorialTexts[1].text = "Нажми на экран еще раз для запуска Булыжника.\nЧем ближе к красной полоске, тем мощнее запуск.\nТочное вычисление - залог успешного старта!";
		}else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian)
		{
            tutorialTexts[0].text = "Tap layar untuk aktifkan alat ukur.";
			tutorialTexts[1].text = "Tap layar lagi untuk meluncurkan batu.\nSemakin dekat ke warna merah di alat ukur, peluncuran akan makin kuat. \nAtur  timingnya untuk hasil terbaik!";
		}
        else
        {
			tutorialTexts[0].text = "Tap the screen to activate the gauge.";
			tutorialTexts[1].text = "Tap the screen again to launch the stone.\nThe closer to the red gauge you are, the more powerful the launch will be.\nTime it right for the best!";
		}
	}

	public override void ActivateTutorial(Vector2 startPosition)
	{
		// The given startPosition is ignored; the base always receives the zero vector.
		base.ActivateTutorial(Vector2.zero);

		Step0();
	}

	void Step0()
	{
		isTweening = true;
		touchRing.localPosition = touchCircle.localPosition;
		// The chained assignment places both the right circle and the mask at the left circle's
		// position, which Awake has already offset.
		dragCircleR.localPosition = dragRectMask.localPosition = dragCircleL.localPosition;

		Step0_0();
	}

	void Step0_0()
	{
		// This tween has no SetUpdate, so it runs on scaled time, after a one-second delay and
		// before Step0_1 pauses the clock.
		touchCircle.DOScale(1, 1).SetEase (Ease.InOutQuart).SetDelay (1).OnComplete (Step0_1);
	}

	void Step0_1()
	{
		// Stops scaled time. Every tween from here on uses SetUpdate(UpdateType.Normal, true), so
		// it ignores timeScale; without that it would freeze.
		Time.timeScale = 0;
		textRect.SetActive (true);
		tutorialTexts[0].DOFade(1, 0.5f).SetUpdate(UpdateType.Normal, true).OnComplete (Step0_2);
	}

	void Step0_2()
	{
		dragCircleR.gameObject.SetActive(true);
		dragCircleR.localScale = new Vector3(0, 0);
		dragCircleR.DOScale(new Vector3(1, 1), 0.5f).SetEase (Ease.InOutQuart).SetUpdate(UpdateType.Normal, true);

		// The delays make one pulse. The ring grows over 0–0.5s. From 0.5s the point appears and
		// the ring swells to 1.2. From 0.8s both shrink back. The last tween then enables the next
		// step.
		touchRing.DOScale (1, 0.5f).SetEase (Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
		touchPoint.DOScale (1, 0.3f).SetDelay (0.5f).SetEase (Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
		touchRing.DOScale (1.2f, 0.3f).SetDelay (0.5f).SetEase (Ease.OutSine).SetUpdate(UpdateType.Normal, true);
		touchPoint.DOScale(0, 0.3f).SetDelay (0.8f).SetEase (Ease.InSine).SetUpdate(UpdateType.Normal, true);
		touchRing.DOScale (1, 0.3f).SetDelay (0.8f).SetEase (Ease.InOutQuart).SetUpdate(UpdateType.Normal, true).OnComplete (OnCompleteToNextTutorial);
	}

	void Step1()
	{
		dragCircleL.gameObject.SetActive(true);
        dragRectMask.gameObject.SetActive(true);

		nextIcon.DOFade(0, 0.5f).SetEase (Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
		tutorialTexts[0].DOFade(0, 0.5f).SetUpdate(UpdateType.Normal, true);

		Step1_0();
	}

	void Step1_0()
	{
		dragRectMask.DOScaleY(1, 0.5f).SetEase (Ease.InOutQuart).SetUpdate(UpdateType.Normal, true);
		// Both targets subtract the same 10*scaleNum that Awake applied to dragCircleL, so the
		// mask and circle stay aligned on any aspect ratio.
		dragRectMask.DOLocalMoveY (-9.1f - 10f *scaleNum, 0.5f).SetEase (Ease.InOutQuart).SetUpdate(UpdateType.Normal, true);
		dragCircleL.DOLocalMoveY (45.9f - 10f * scaleNum, 0.5f).SetEase (Ease.InOutQuart).SetUpdate(UpdateType.Normal, true).OnComplete (Step1_1);
	}

	void Step1_1()
	{
		tutorialTexts[1].DOFade(1, 0.3f).SetUpdate(UpdateType.Normal, true);

		touchRing.DOScale (1, 0.5f).SetEase (Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
		touchPoint.DOScale (1, 0.3f).SetDelay (0.5f).SetEase (Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
		touchRing.DOScale (1.2f, 0.3f).SetDelay (0.5f).SetEase (Ease.OutSine).SetUpdate(UpdateType.Normal, true);
		touchPoint.DOScale(0, 0.3f).SetDelay (0.8f).SetEase (Ease.InSine).SetUpdate(UpdateType.Normal, true);
		touchRing.DOScale (1, 0.3f).SetDelay (0.8f).SetEase (Ease.InOutQuart).SetUpdate(UpdateType.Normal, true).OnComplete (OnCompleteTutorial);
	}

	void OnCompleteToNextTutorial()
	{
		// Clearing the flag lets the next NextStep call advance.
		isTweening = false;

		nextIcon.DOFade (1, 0.5f).SetEase (Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
	}

	void OnCompleteTutorial()
	{
		isTweening = false;
		// Marks the tutorial finished and reveals the close icon.
		isComplete = true;
		closeIcon.DOFade (1, 0.5f).SetEase (Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
	}

	public override void Close()
	{
		touchRing.DOScale (0, 0.5f).SetEase (Ease.InBack).SetUpdate(UpdateType.Normal, true);
		closeIcon.DOFade(0, 0.5f).SetUpdate(UpdateType.Normal, true);
		// Fades the last text in the array, which is the one Step1_1 showed.
		tutorialTexts[tutorialTexts.Length-1].DOFade(0, 0.5f).SetUpdate(UpdateType.Normal, true);
		touchCircle.DOScale(11, 0.5f).SetEase (Ease.InOutQuart).SetUpdate(UpdateType.Normal, true);
		// Resumes the game clock paused in Step0_1.
		Time.timeScale = 1;
	}

	public override void NextStep()
	{
		// Taps that arrive mid-animation are dropped. Only step 0 advances; at any other step the
		// call just sets the flag.
		if(isTweening)
			return;
		isTweening = true;
		if(currentStep == 0)
		{
			currentStep++;
			Step1();
		}
	}
}
