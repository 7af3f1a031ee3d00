/*
 * Runs a four-step guided tour of a menu screen with DOTween. A circular mask moves over one point
 * after another, while a touch ring and touch point play a tap animation and a localized caption
 * fades in. Each step's final tween calls a completion method that clears isTweening and fades in
 * the next icon. NextStep is ignored while isTweening is set; otherwise it advances currentStep
 * and starts the next step, and the last step fades in the close icon instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuTutorial1 : TutorialHandler
{
	public RectTransform circleMask;
	public RectTransform touchRing;
	public RectTransform touchPoint;
	
	/// <summary>
	/// Ratio of a 16:9 aspect to the current screen's aspect; it is 1 on a 16:9 screen and larger
	/// on narrower screens.
	/// </summary>
	private float scaleY;
	private float plusY;

	/// <summary>
	/// Starts true so NextStep is ignored before the first step's animation finishes; only the two
	/// completion callbacks set it back to false.
	/// </summary>
	private bool isTweening = true;

	void Awake ()
	{
		// A mask scale of 13 is the same value Close returns to, and the ring and point start at
		// scale 0 so they are invisible until a step grows them.
		circleMask.localScale = new Vector3 (13f, 13f);
		touchRing.localScale = new Vector3 (0f, 0f);
		touchPoint.localScale = new Vector3 (0f, 0f);

		scaleY = 1.7777778f / (Camera.main.pixelWidth / (float)Camera.main.pixelHeight);
		// For example, a 4:3 screen gives scaleY = 1.3333 and plusY = 70 * (0.3333 - 0) / 0.3333 =
		// 70, while 16:9 gives plusY = 0. Wider screens give a negative offset.
		plusY = 70f * ((0.33333334f - (1.3333334f - scaleY)) / 0.33333334f);

		initBase ();
	}

	void Start ()
	{
		// Each branch fills indices 0 to 3, so tutorialTexts must hold at least four entries. Any
		// language not listed here falls through to English.
		if (GlobalData.phoneLanguage == SystemLanguage.Korean) {		// 한국어
			tutorialTexts [0].text = "뒤로 가기 버튼을 터치하면 스테이지 선택 화면으로 돌아갑니다.";
			tutorialTexts [1].text = "시작버튼을 터치하면 스테이지를 시작합니다.";
			tutorialTexts [2].text = "상점 버튼을 터치하면 상점으로 이동합니다. ";
			tutorialTexts [3].text = "순위 버튼을 터치하면 순위표 페이지로 이동합니다.";
		} else if (GlobalData.phoneLanguage == SystemLanguage.Japanese) {														// 일본어
			tutorialTexts [0].text = "戻るボタンをタップするとステージ選択画面に戻ります。";
			tutorialTexts [1].text = "スタートボタンをタップするとステージが始まります。";
			tutorialTexts [2].text = "ショップボタンをタップチするとショップに移動します。";
			tutorialTexts [3].text = "ランキングボタンをタップするとランキングに移動します。";
		} else if (GlobalData.phoneLanguage == SystemLanguage.Spanish) {													// 스페인어
			tutorialTexts [0].text = "Vuelve a la pantalla de selección de fase pulsando el botón de retroceso.";
			tutorialTexts [1].text = "Inicia la fase pulsando el botón de inicio.";
			tutorialTexts [2].text = "Ve a la tienda para actualizaciones pulsando el botón de la tienda.";
			tutorialTexts [3].text = "Ve a la clasificación tocando el botón de clasificación.";
		} else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional) {										// 중국어 번체
			tutorialTexts [0].text = "擊點 左键 即可回到 關卡選單";
			tutorialTexts [1].text = "擊點 開始 即可開始關卡";
			tutorialTexts [2].text = "擊點 商城 即可進入 遊戲商城";
			tutorialTexts [3].text = "擊點 排行榜 即可觀看榜名";
		} else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified) {									// 중국어 간체
			tutorialTexts [0].text = "击点 左键 即可回到 关卡选单";
			tutorialTexts [1].text = "击点 开始 即可开始关卡";
			tutorialTexts [2].text = "击点 商城 即可进入 游戏商城";
			tutorialTexts [3].text = "击点 排行榜 即可观看榜名";
		} else if (GlobalData.phoneLanguage == SystemLanguage.Russian) {													// 러시아어
			tutorialTexts [0].text = "Чтобы вернуться к выбору этапа, нажми кнопку назад.";
			tutorialTexts [1].text = "Этап запускается при нажатии на кнопку старт.";
			tutorialTexts [2].text = "Для улучшений пройди в магазине, нажав кнопку магазина.";
			tutorialTexts [3].text = "Для просмотра рейтинга нажми кнопку рейтинг.";
		} else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian) {													// 인도네시아어
			tutorialTexts [0].text = "Kembali ke layar pilihan stage dengan men-tap tombol back.";
			tutorialTexts [1].text = "Mulai stage dengan men-tap tombol start.";
			tutorialTexts [2].text = "Pergi ke toko untuk Upgrades dengan men-tap tombol store.";
			tutorialTexts [3].text = "Lihat rangking dengan men-tap tombol rankings.";
		} else {
			tutorialTexts [0].text = "Return to the stage select screen by tapping the back button.";
			tutorialTexts [1].text = "Start the stage by tapping the start button.";
			tutorialTexts [2].text = "Go to the store for upgrades by tapping the store button.";
			tutorialTexts [3].text = "Go to the rankings by tapping the rankings button.";
		}
	}

	public override void ActivateTutorial (Vector2 startPosition)
	{
		// The startPosition argument is not used; the base is always given a zero vector.
		base.ActivateTutorial (default(Vector2));

		textRect.SetActive (true);

		// Only these bottom targets subtract plusY; the step 2 and step 3 targets at y = 50 do
		// not.
		circleMask.localPosition = new Vector3 (-358f, -184f - plusY);
		touchRing.localPosition = new Vector3 (-358f, -184f - plusY);

		Step0 ();
	}


	//___________________Step : 0


	void Step0 ()
	{
		isTweening = true;
		Step0_0 ();
	}

	void Step0_0 ()
	{
		// Shrinks the mask from the scale of 13 set in Awake down to 1 over one second, and only
		// then shows the first caption.
		circleMask.DOScale (1f, 1f).SetEase (Ease.InOutQuart).OnComplete (Step0_1);
	}

	void Step0_1 ()
	{
		tutorialTexts [0].DOFade (1f, 0.3f).OnComplete (Step0_2);
	}

	void Step0_2 ()
	{
		// The tap runs in phases from the same start time. The ring grows to 1 by 0.5 s; at 0.5 s
		// the point grows and the ring swells to 1.2; at 0.8 s both settle. The last tween ends at
		// 1.1 s.
		touchRing.DOScale (1f, 0.5f).SetEase (Ease.OutQuart);

		touchPoint.DOScale (1f, 0.3f).SetEase (Ease.OutQuart).SetDelay(0.5f);

		touchRing.DOScale (1.2f, 0.3f).SetEase (Ease.OutSine).SetDelay(0.5f);

		touchPoint.DOScale (0f, 0.3f).SetEase (Ease.InSine).SetDelay(0.8f);

		touchRing.DOScale (1f, 0.3f).SetEase (Ease.InOutQuart).SetDelay(0.8f).OnComplete (OnCompleteToNextTutorial);
	}

	//___________________Step : 1

	void Step1 ()
	{
		// Steps 1 to 3 begin the same way: they hide the previous caption, the next icon and the
		// tap markers before moving the mask.
		nextIcon.DOFade (0f, 0.5f).SetEase (Ease.OutQuart);
		tutorialTexts [0].DOFade (0f, 0.5f);

		touchRing.DOScale (0f, 0.3f).SetEase (Ease.InBack);
		touchPoint.DOScale (0f, 0.3f).SetEase (Ease.InBack);

		Step1_0 ();
	}

	void Step1_0 ()
	{
		circleMask.DOLocalMove (new Vector2 (315f, -184f - plusY), 0.5f, false).SetEase(Ease.InOutSine);

		// The shrink to 0.2 runs for 0.3 s, and the delayed grow to 1.5 ends at 0.6 s, after the
		// 0.5 s move. Step1_1 therefore starts only once the mask has settled.
		circleMask.DOScale (0.2f, 0.3f).SetEase (Ease.InOutSine);

		circleMask.DOScale (1.5f, 0.3f).SetEase (Ease.OutSine).SetDelay(0.3f).OnComplete(Step1_1);
	}

	void Step1_1 ()
	{
		tutorialTexts [1].DOFade (1f, 0.3f);

		// The ring is snapped into place at once, because it was scaled to 0 in Step1 and stays
		// hidden while the mask travels.
		touchRing.localPosition = new Vector3 (314f, -183f - plusY);

		touchRing.DOScale (1f, 0.5f).SetEase (Ease.OutQuart);

		touchPoint.DOScale (1f, 0.3f).SetEase (Ease.OutQuart).SetDelay(0.5f);

		touchRing.DOScale (1.2f, 0.3f).SetEase (Ease.OutSine).SetDelay(0.5f);

		touchPoint.DOScale (0f, 0.3f).SetEase (Ease.InSine).SetDelay(0.8f);

		touchRing.DOScale (1f, 0.3f).SetEase (Ease.InOutQuart).SetDelay(0.8f).OnComplete (OnCompleteToNextTutorial);
	}

	//___________________Step : 2

	void Step2 ()
	{
		nextIcon.DOFade (0f, 0.5f).SetEase (Ease.OutQuart);
		tutorialTexts [1].DOFade (0f, 0.5f);

		touchRing.DOScale (0f, 0.3f).SetEase (Ease.InBack);
		touchPoint.DOScale (0f, 0.3f).SetEase (Ease.InBack);

		Step2_0 ();
	}


	void Step2_0 ()
	{
		circleMask.DOLocalMove (new Vector2 (370f, 50f), 0.5f, false).SetEase(Ease.InOutSine);

		circleMask.DOScale (0.5f, 0.3f).SetEase (Ease.InOutSine);

		circleMask.DOScale (1f, 0.3f).SetEase (Ease.OutSine).SetDelay(0.3f).OnComplete(Step2_1);
	}

	void Step2_1 ()
	{
		tutorialTexts [2].DOFade (1f, 0.3f);

		touchRing.localPosition = new Vector3 (370f, 50f);

		touchRing.DOScale (1f, 0.5f).SetEase (Ease.OutQuart);

		touchPoint.DOScale (1f, 0.3f).SetEase (Ease.OutQuart).SetDelay(0.5f);

		touchRing.DOScale (1.2f, 0.3f).SetEase (Ease.OutSine).SetDelay(0.5f);

		touchPoint.DOScale (0f, 0.3f).SetEase (Ease.InSine).SetDelay(0.8f);

		touchRing.DOScale (1f, 0.3f).SetEase (Ease.InOutQuart).SetDelay(0.8f).OnComplete (OnCompleteToNextTutorial);
	}

	//___________________Step : 3

	void Step3 ()
	{
		nextIcon.DOFade (0f, 0.5f).SetEase (Ease.OutQuart);
		tutorialTexts [2].DOFade (0f, 0.5f);

		touchRing.DOScale (0f, 0.3f).SetEase (Ease.InBack);
		touchPoint.DOScale (0f, 0.3f).SetEase (Ease.InBack);

		Step3_0 ();
	}


	void Step3_0 ()
	{
		circleMask.DOLocalMove (new Vector2 (-370f, 50f), 0.5f, false).SetEase(Ease.InOutSine);

		circleMask.DOScale (0.5f, 0.3f).SetEase (Ease.InOutSine);

		circleMask.DOScale (1f, 0.3f).SetEase (Ease.OutSine).SetDelay(0.3f).OnComplete(Step3_1);
	}

	void Step3_1 ()
	{
		tutorialTexts [3].DOFade (1f, 0.3f);

		touchRing.localPosition = new Vector3 (-370f, 50f);

		touchRing.DOScale (1f, 0.5f).SetEase (Ease.OutQuart);

		touchPoint.DOScale (1f, 0.3f).SetEase (Ease.OutQuart).SetDelay(0.5f);

		touchRing.DOScale (1.2f, 0.3f).SetEase (Ease.OutSine).SetDelay(0.5f);

		touchPoint.DOScale (0f, 0.3f).SetEase (Ease.InSine).SetDelay(0.8f);

		// Unlike the earlier steps, this final step ends the tour through OnCompleteTutorial,
		// which shows the close icon instead of the next icon.
		touchRing.DOScale (1f, 0.3f).SetEase (Ease.InOutQuart).SetDelay(0.8f).OnComplete (OnCompleteTutorial);
	}


	//___________________Step : Complete

	void OnCompleteToNextTutorial ()
	{
		isTweening = false;
		nextIcon.DOFade (1f, 0.5f).SetEase (Ease.OutQuart);
	}

	void OnCompleteTutorial ()
	{
		isTweening = false;
		// isComplete is a base-class field and is set only here.
		isComplete = true;

		closeIcon.DOFade (1f, 0.5f).SetEase (Ease.OutQuart);
	}

	public override void Close ()
	{
		touchRing.DOScale (0f, 0.5f).SetEase (Ease.InBack);

		closeIcon.DOFade (0f, 0.5f);

		// With exactly four captions, the last index is 3, the step 3 caption that is still
		// visible.
		tutorialTexts [tutorialTexts.Length - 1].DOFade(0f, 0.5f);

		// Grows the mask back to the scale of 13 it had before ActivateTutorial.
		circleMask.DOScale (13f, 0.5f).SetEase (Ease.InOutQuart);
	}

	public override void NextStep ()
	{
		// Taps that arrive during any animation are dropped, not queued.
		if (isTweening) {
			return;
		}

		// The flag is set before the step check, so the step's completion callback is what clears
		// it again.
		isTweening = true;

		if (currentStep == 0) {
			currentStep ++;
			Step1 ();
		} else if (currentStep == 1) {
			currentStep ++;
			Step2 ();
		} else if (currentStep == 2) {
			currentStep ++;
			Step3 ();
		}

	}
}
