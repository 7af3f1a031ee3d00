/*
 * Runs a three-step tutorial overlay with game time frozen. It animates a touch circle onto a
 * target image, fades in three captions one after another, then plays a repeated tap animation on
 * a ring and point. TutorialsHandler calls ActivateTutorial, then NextStep on each tap, and Close
 * once isComplete is set. isTweening makes NextStep ignore taps while a step animates;
 * OnCompleteToNextTutorial clears it and shows the next icon. Every tween uses SetUpdate(true), so
 * it plays while Time.timeScale is 0, and time resumes only when the closing scale tween ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using DG.Tweening;

public class MenuTutorial9 : TutorialHandler {

	public RectTransform touchCircle;
	public RectTransform touchRing;
	public RectTransform touchPoint;
	public Image targetCharactor;

	/// <summary>
	/// Starts true, so taps are ignored until the first caption has finished fading in.
	/// </summary>
	private bool isTweening = true;

	// Use this for initialization
	void Awake() {
		// The circle starts at scale 10 so that Step0_0 can shrink it down to 1. The ring stays
		// hidden until Step2_1 grows it.
		touchCircle.localScale = new Vector3 (10, 10);
		touchRing.localScale = Vector2.zero;
		initBase();
	}

	// Use this for initialization
	void Start () {
		// Captions 0 to 2 belong to steps 0 to 2 and are chosen by device language. Any language
		// not listed here falls back to English.
		if (GlobalData.phoneLanguage == SystemLanguage.Korean) {
			tutorialTexts [0].text = "갈고리 손으로 포탄을 잡습니다.";
			tutorialTexts [1].text = "가만히 놔두면 갈고리에 끌려가 속도를 잃습니다";
			tutorialTexts [2].text = "화면을 반복적으로 터치해 줄을 끊으면\n돌이 튕겨져 나가 속도가 증가합니다.";
		} else if (GlobalData.phoneLanguage == SystemLanguage.Japanese) {
			tutorialTexts [0].text = "手鉤で石を掴みます。";
			tutorialTexts [1].text = "ほっておくと手鉤に引っ張られて速度が低下します。";
			tutorialTexts [2].text = "画面を連打して綱を切ろう！すると石が飛び出し、速度が上がります。";
		} else if (GlobalData.phoneLanguage == SystemLanguage.Spanish) {
			tutorialTexts [0].text = "Cranker le llamará la piedra con un gancho.";
			tutorialTexts [1].text = "Si no se hace nada, la piedra será arrastrado por el gancho y perder velocidad.";
			tutorialTexts [2].text = "¡Pulse en la pantalla varias veces para cortar la cuerda por lo que la piedra puede rebotar y ganar velocidad!";
		} else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional) {
			tutorialTexts [0].text = "庫蘭克會拉著你的石塊不放";
			tutorialTexts [1].text = "石塊會漸漸地失速";
			tutorialTexts [2].text = "持續擊點即可剪斷他的繩子";
		} else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified) {
			tutorialTexts [0].text = "库兰克会拉着你的石块不放";
			tutorialTexts [1].text = "石块会渐渐地失速";
			tutorialTexts [2].text = "持续击点即可剪断他的绳子";
		} else if (GlobalData.phoneLanguage == SystemLanguage.Russian) {
			tutorialTexts [0].text = "Кранкер поймает твой булыжник крючком.";
			tutorialTexts [1].text = "Если ничего не делать, то булыжник будет притянут к земле и потеряет скорость.";
			tutorialTexts [2].text = "Быстро тыкай по экрану, чтобы булыжник оторвался и отскочил с большей скоростью!";
		} else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian) {
			tutorialTexts [0].text = "Cranker akan menangkap batu dengan pengait.";
			tutorialTexts [1].text = "Jika didiamkan, batu akan ditahan oleh pengait dan hilang kecepatan.";
			tutorialTexts [2].text = "Tap layar berulang untuk putuskan tali agar batu memantul dan menambah kecepatan!";
		} else {
			tutorialTexts [0].text = "The Cranker grabs your stone with its hook.";
			tutorialTexts [1].text = "If you do nothing, the hook drags the stone and it loses speed.";
			tutorialTexts [2].text = "Tap the screen again and again to cut the rope,\nso the stone bounces away faster!";
		}
	}

	public override void ActivateTutorial(Vector2 startPosition = default(Vector2)) {
		base.ActivateTutorial();
		// The default argument is zero, so zero means the circle keeps its scene position. A world
		// point exactly at the origin is treated the same way.
		if (startPosition != Vector2.zero) {
			touchCircle.localPosition = WorldToCanvasPosition (startPosition);
			targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
		}

		FreezeTime ();

		Step0 ();
	}

	private void Step0() {
		isTweening = true;

		// Moves the circle up by 50 canvas units and keeps the target on it. A duration of 0 hides
		// the target at once so it can fade in later.
		touchCircle.localPosition = new Vector2 (touchCircle.localPosition.x,touchCircle.localPosition.y + 50);
		targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
		targetCharactor.DOFade (0, 0f).SetUpdate (true);

		Step0_0 ();
	}

	private void FreezeTime() {
		Time.timeScale = 0;
	}

	private void UnfreezeTime() {
		Time.timeScale = 1;
	}

	private void Step0_0() {
		textRect.SetActive (true);
		// Timeline from 0s: the circle shrinks 10→1 by 0.5s, then moves to (0,31) from 0.5s to
		// 1.5s while the target fades in and follows.
		touchCircle.DOScale (1, 0.5f).SetEase (Ease.InOutQuart).SetUpdate (true);
		touchCircle.DOLocalMove (new Vector2 (0, 31), 1f).SetEase (Ease.InOutSine).SetDelay (0.5f).SetUpdate (true);
		targetCharactor.DOFade (1, 0.5f).SetEase (Ease.InOutQuart).SetDelay (0.5f).SetUpdate (true);
		// This tween ends at 1.5s, and its completion starts the first caption.
		targetCharactor.rectTransform.DOLocalMove (new Vector2 (0, 31), 1f).SetEase (Ease.InOutSine).SetDelay (0.5f).SetUpdate (true).OnComplete (Step0_1);

		// The circle scales 1→1.2 between 0.5s and 1.0s, then 1.2→0 between 1.0s and 1.5s, so it
		// disappears as the target reaches (0,31).
		touchCircle.DOScale (1.2f, 0.5f).SetEase (Ease.InOutSine).SetDelay (0.5f).SetUpdate (true);
		touchCircle.DOScale (0f, 0.5f).SetEase (Ease.InQuart).SetDelay (1).SetUpdate (true);
	}

	private void Step0_1() {
		// When the caption is fully shown, the next icon appears and NextStep accepts taps again.
		tutorialTexts [0].DOFade (1f, 0.5f).SetUpdate (true).OnComplete (OnCompleteToNextTutorial);
	}

	private void Step1() {
		nextIcon.DOFade (0, 0.5f).SetEase (Ease.OutQuart).SetUpdate (true);
		// Caption 0 must finish fading out before caption 1 fades in through Step1_0.
		tutorialTexts [0].DOFade (0f, 0.5f).SetUpdate (true).OnComplete (Step1_0);
    }

    private void Step1_0() {
        tutorialTexts [1].DOFade (1f, 0.5f).SetUpdate (true).OnComplete (OnCompleteToNextTutorial);
    }

	private void Step2() {
        // Sets the tap demo at a fixed canvas spot with the ring at zero scale. The circle is at
        // scale 0 from Step0_0, so Step2_0 grows it back.
        touchCircle.localPosition = new Vector2 (306, -134);
		touchRing.localPosition = touchCircle.localPosition;
		touchRing.localScale = new Vector3 (0, 0);
		nextIcon.DOFade (0f, 0.5f).SetEase (Ease.OutQuart).SetUpdate (true);
		tutorialTexts [1].DOFade (0f, 0.5f).SetUpdate (true).OnComplete (Step2_0);
	}

	private void Step2_0() {
		tutorialTexts [2].DOFade (1f, 0.5f).SetUpdate (true);
		touchCircle.DOScale (1, 0.5f).SetUpdate (true).OnComplete(Step2_1);
	}

	private void Step2_1() {
		// First tap pulse: the ring grows 0→1 by 0.25s, then the point grows to 1 and the ring to
		// 1.2 by 0.4s. Both settle by 0.55s, with the point at 0.5 and the ring at 1, and that
		// completion starts Step2_2.
		touchRing.DOScale (1, 0.25f).SetEase (Ease.OutQuart).SetUpdate (true);
		touchPoint.DOScale (1, 0.15f).SetEase (Ease.OutQuart).SetDelay (0.25f).SetUpdate (true);
		touchRing.DOScale (1.2f, 0.15f).SetEase (Ease.OutSine).SetDelay (0.25f).SetUpdate (true);
		touchPoint.DOScale (0.5f, 0.15f).SetEase (Ease.InSine).SetDelay (0.4f).SetUpdate (true);
		touchRing.DOScale (1, 0.15f).SetEase (Ease.InOutQuart).SetDelay (0.4f).SetUpdate (true).OnComplete (Step2_2);
	}

	/// <summary>
	/// Step2_2 and Step2_3 each repeat a 0.6s pulse, which gives three taps in all. The last one
	/// hands over to OnCompleteTutorial.
	/// </summary>
	private void Step2_2() {
		touchRing.DOScale (1.2f, 0.3f).SetEase (Ease.OutSine).SetUpdate (true);
		touchPoint.DOScale (1, 0.3f).SetEase (Ease.OutQuart).SetUpdate (true);
		touchPoint.DOScale (0.5f, 0.3f).SetEase (Ease.InSine).SetDelay (0.3f).SetUpdate (true);
		touchRing.DOScale (1, 0.3f).SetEase (Ease.InOutQuart).SetDelay (0.3f).SetUpdate (true).OnComplete (Step2_3);
	}

	private void Step2_3() {
		touchRing.DOScale (1.2f, 0.3f).SetEase (Ease.OutSine).SetUpdate (true);
		touchPoint.DOScale (1, 0.3f).SetEase (Ease.OutQuart).SetUpdate (true);
		touchPoint.DOScale (0.5f, 0.3f).SetEase (Ease.InSine).SetDelay (0.3f).SetUpdate (true);
		touchRing.DOScale (1, 0.3f).SetEase (Ease.InOutQuart).SetDelay (0.3f).SetUpdate (true).OnComplete (OnCompleteTutorial);
	}

	private void OnCompleteToNextTutorial() {
		isTweening = false;
		nextIcon.DOFade (1, 0.5f).SetEase (Ease.OutQuart).SetUpdate (true);
	}

	/// <summary>
	/// isComplete makes the next tap in TutorialsHandler call Close instead of NextStep.
	/// </summary>
	private void OnCompleteTutorial() {
		isTweening = false;
		isComplete = true;
		closeIcon.DOFade (1, 0.5f).SetEase (Ease.OutQuart).SetUpdate (true);
	}

	public override void Close() {
		closeIcon.DOFade (0, 0.5f).SetUpdate (true);
		// Only the last caption is faded here, because captions 0 and 1 were already faded out in
		// Step1 and Step2.
		tutorialTexts [tutorialTexts.Length - 1].DOFade (0, 0.5f).SetUpdate (true);
		
		// Scale 15 blows the circle up past its start size of 10. Game time is restored only when
		// this 0.5s tween finishes.
		touchCircle.DOScale(15,0.5f).SetEase(Ease.InOutQuart).SetUpdate(true).OnComplete (UnfreezeTime);
		touchRing.DOScale(0,0.5f).SetEase(Ease.InBack).SetUpdate(true);
		targetCharactor.DOFade (0, 0.5f).SetUpdate (true);
	}

	public override void NextStep() {
		if (isTweening == true)
			return;

		isTweening = true;

        // The first tap goes from step 0 to 1 and the second from 1 to 2. From step 2 onward no
        // branch runs.
        if (currentStep == 0) {
            currentStep++;
            Step1 ();
        } else if (currentStep == 1) {
            currentStep++;
            Step2 ();
        }
	}
}
