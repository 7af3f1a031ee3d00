/*
 * Shows a three-page tutorial overlay over a frozen game, with a circle that zooms in on a
 * character and a ring that demonstrates a circular touch gesture. ActivateTutorial sets game time
 * to zero and starts a chain of tweens; each chain ends by clearing isTweening, and only then does
 * NextStep move on to the next page. Every tween ignores Time.timeScale so it can run while game
 * time is stopped. Close restores the large circle and sets game time back to normal once that
 * tween finishes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MenuTutorial11 : TutorialHandler
{
    #region Property

    /// <summary>
    /// The parent that gets rotated in Step1_3, so the touchRing and touchPoint inside it are
    /// carried around with it.
    /// </summary>
    public RectTransform touchRingBasket;
    public RectTransform touchCircle;
    public RectTransform touchRing;
    public RectTransform touchPoint;
    public Image targetCharactor;

    /// <summary>
    /// Starts true so NextStep does nothing until the first page's tweens have finished.
    /// </summary>
    private bool isTweening = true;

    #endregion

    #region Initialization

    private void Awake()
    {
        // Starts at ten times size so the first tween in Step0_0 zooms in from a screen-covering
        // circle; Close scales it back to 10.
        touchCircle.localScale = new Vector3(10f, 10f);
        // Ring and point stay hidden at scale 0 until Step1_2 scales them up.
        touchRing.localScale = new Vector3(0f, 0f);
        touchPoint.localScale = new Vector3(0f, 0f);
        initBase();
    }
    private void Start()
    {
        // Any language not listed here falls through to the English texts.
        if (GlobalData.phoneLanguage == SystemLanguage.Korean)
        {
            tutorialTexts[0].text = "날틀을 잠시 동안 빌려 탑니다.";
            tutorialTexts[1].text = "화면을 터치해서 돌리면 날틀이 상승합니다.";
            tutorialTexts[2].text = "계속 돌리세요!";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Japanese)
        {
            tutorialTexts[0].text = "乗車し、飛行船を少々の間借ります。";
            tutorialTexts[1].text = "画面に丸を連続で描くと上昇します。";
            tutorialTexts[2].text = "丸を描き続けよう！";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Spanish)
        {
            tutorialTexts[0].text = "Usted puede pedir prestado y montar un Woodcopter por un tiempo.";
            tutorialTexts[1].text = "Dibuja un círculo en la pantalla y el Woodcopter subirá.";
            tutorialTexts[2].text = "¡Sigue dibujando círculos!";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
        {
            tutorialTexts[0].text = "借個滑翔異來飛飛吧";
            tutorialTexts[1].text = "在螢幕上畫圈即可起飛";
            tutorialTexts[2].text = "很好！繼續畫！";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
        {
            tutorialTexts[0].text = "借个滑翔异来飞飞吧";
            tutorialTexts[1].text = "在萤幕上画圈即可起飞";
            tutorialTexts[2].text = "很好！继续画！";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Russian)
        {
            tutorialTexts[0].text = "Дроволет можно ненадолго одолжить.";
            tutorialTexts[1].text = "Рисуй круги и Дроволет наберет высоту.";
            tutorialTexts[2].text = "Не переставай крутить пальцем!";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian)
        {
            tutorialTexts[0].text = "Anda dapat pinjam dan naiki Woodcopter untuk sementara.";
            tutorialTexts[1].text = "Buat lingkaran pada layar dan Woodcopter akan terbang.";
            tutorialTexts[2].text = "Teruslah buat lingkaran!";
        }
        else
        {
            tutorialTexts[0].text = "You can borrow and ride a Woodcopter for a while.";
            tutorialTexts[1].text = "Draw a circle on the screen and the Woodcopter will rise.";
            tutorialTexts[2].text = "Keep drawing circles!";
        }
    }

    #endregion

    #region Function

    // チュートリアルスタート
    public override void ActivateTutorial(Vector2 startPosition)
    {
        // The base is always given zero; a non-zero startPosition is only used below, to place the
        // circle and character.
        base.ActivateTutorial(Vector2.zero);

        // A zero startPosition keeps the circle and character where they already are.
        if (startPosition != Vector2.zero)
        {
            touchCircle.localPosition = WorldToCanvasPosition(startPosition);
            targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
        }

        FreezeTime();

        // チュートリアルの処理開始
        Step0();
    }

    // キャラの移動
    private void Step0()
    {
        this.isTweening = true;

        // Moves the start point 30 units up. The character is set to scale 0 so it can pop in
        // during Step0_0.
        this.touchCircle.localPosition = new Vector2(touchCircle.localPosition.x, touchCircle.localPosition.y + 30f);
        this.targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
        this.targetCharactor.rectTransform.localScale = new Vector2(0f, 0f);

        this.Step0_0();
    }

    // インゲーム時間を停止
    private void FreezeTime()
    {
        Time.timeScale = 0f;
    }
    // インゲーム時間を再開
    private void UnfreezeTime()
    {
        Time.timeScale = 1f;
    }

    // 丸をスケールして・・・キャラをスケールして・・・移動
    private void Step0_0()
    {
        // テキスト表す
        textRect.SetActive(true);

        // Timeline from the call: the circle shrinks 10→1 over 0–0.5s, grows to 1.2 over 0.5–1.0s
        // and shrinks to 0 over 1.0–1.5s, while it slides to (0,50) over 0.5–1.5s. SetUpdate(...,
        // true) uses unscaled time, so this still runs at timeScale 0.
        touchCircle.DOScale(1f, 0.5f).SetEase(Ease.InOutQuart).SetUpdate(UpdateType.Normal, true);
        touchCircle.DOLocalMove(new Vector2(0f, 50f), 1f).SetDelay(0.5f).SetEase(Ease.InOutSine).SetUpdate(UpdateType.Normal, true);
        targetCharactor.rectTransform.DOScale(new Vector2(1f, 1f), 0.5f).SetDelay(0.5f).SetEase(Ease.OutBack).SetUpdate(UpdateType.Normal, true);
        // The character grows over 0.5–1.0s, and its move ends at 1.5s. That end triggers Step0_1,
        // which is the same moment the circle finishes shrinking.
        targetCharactor.rectTransform.DOLocalMove(new Vector2(0f, 50f), 1f).SetDelay(0.5f).SetEase(Ease.InOutSine).SetUpdate(UpdateType.Normal, true).OnComplete(() => this.Step0_1());

        touchCircle.DOScale(1.2f, 0.5f).SetDelay(0.5f).SetEase(Ease.InOutSine).SetUpdate(UpdateType.Normal, true);
        touchCircle.DOScale(0f, 0.5f).SetDelay(1f).SetEase(Ease.InQuart).SetUpdate(UpdateType.Normal, true);
    }
    private void Step0_1()
    {
        this.tutorialTexts[0].DOFade(1f, 0.5f)
            .SetUpdate(UpdateType.Normal, true)
            .OnComplete(() => this.OnCompleteToNextTutorial());
    }

    private void Step1()
    {
        this.nextIcon.DOFade(0f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
        this.tutorialTexts[0].DOFade(0f, 0.5f)
            .SetUpdate(UpdateType.Normal, true)
            .OnComplete(() => this.Step1_0());

        // Places the ring group at (0,50), the same point the character moved to in Step0_0.
        this.touchRingBasket.localPosition = new Vector2(0, 50f);
    }
    private void Step1_0()
    {
        this.tutorialTexts[1].DOFade(1f, 0.5f)
            .SetUpdate(UpdateType.Normal, true)
            .OnComplete(() => this.Step1_1());
    }
    private void Step1_1()
    {
        // Doubles the circle around the character before the gesture demo starts.
        this.touchCircle.DOScale(2f, 0.5f).SetEase(Ease.InOutQuart)
            .SetUpdate(UpdateType.Normal, true).OnComplete(() => this.Step1_2());
    }
    private void Step1_2()
    {
        // Ring grows 0→1 over 0–0.5s. At 0.5s the point grows 0→1 and the ring grows 1→1.2, both
        // over 0.3s, so Step1_3 starts at 0.8s.
        this.touchRing.DOScale(1f, 0.5f).SetEase(Ease.OutQuart)
            .SetUpdate(UpdateType.Normal, true);
        this.touchPoint.DOScale(1f, 0.3f).SetDelay(0.5f).SetEase(Ease.OutQuart)
            .SetUpdate(UpdateType.Normal, true);
        this.touchRing.DOScale(1.2f, 0.3f).SetDelay(0.5f).SetEase(Ease.OutSine)
            .SetUpdate(UpdateType.Normal, true).OnComplete(() => this.Step1_3());
    }
    private void Step1_3()
    {
        // Turns the basket one full clockwise circle in 1.5s. FastBeyond360 is needed because a
        // shortest-path rotation to -360° would not turn at all.
        this.touchRingBasket.DORotate(new Vector3(0f, 0f, -360f), 1.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine)
            .SetUpdate(UpdateType.Normal, true);
        // Both tweens start once the rotation ends at 1.5s. The ring settles back to 1 and the
        // page ends at 2.0s.
        this.touchPoint.DOScale(0f, 0.5f).SetDelay(1.5f).SetEase(Ease.OutQuart)
            .SetUpdate(UpdateType.Normal, true);
        this.touchRing.DOScale(1f, 0.5f).SetDelay(1.5f).SetEase(Ease.OutSine)
            .SetUpdate(UpdateType.Normal, true).OnComplete(() => this.OnCompleteToNextTutorial());

    }

    private void Step2()
    {
        this.touchCircle.DOScale(0f, 0.5f).SetEase(Ease.InOutQuart)
            .SetUpdate(UpdateType.Normal, true);
        this.nextIcon.DOFade(0f, 0.5f).SetEase(Ease.OutQuart)
            .SetUpdate(UpdateType.Normal, true);

        this.touchRing.DOScale(0f, 0.5f).SetEase(Ease.InOutQuart)
            .SetUpdate(UpdateType.Normal, true);
        this.tutorialTexts[1].DOFade(0f, 0.5f)
            .SetUpdate(UpdateType.Normal, true)
            .OnComplete(() => this.Step2_0());
    }
    private void Step2_0()
    {
        this.tutorialTexts[2].DOFade(1f, 0.5f)
             .SetUpdate(UpdateType.Normal, true)
             .OnComplete(() => this.OnCompleteTutorial());
    }

    // チュートリアル遷移時
    private void OnCompleteToNextTutorial()
    {
        // Clears the guard so the next NextStep call is accepted, and shows the next icon.
        this.isTweening = false;

        this.nextIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
    }
    // チュートリアル完了時
    private void OnCompleteTutorial()
    {
        this.isTweening = false;
        // Sets the flag inherited from TutorialHandler. After this, NextStep has no further page
        // to show.
        this.isComplete = true;

        this.closeIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
    }

    // チュートリアルを終了
    public override void Close()
    {
        // Moves the circle back to the canvas origin before it grows back to the size it had in
        // Awake.
        this.touchCircle.localPosition = Vector2.zero;

        this.closeIcon.DOFade(0f, 0.5f).SetUpdate(UpdateType.Normal, true);
        // Fades out the last entry of tutorialTexts, which is the final page shown.
        this.tutorialTexts[tutorialTexts.Length - 1].DOFade(0f, 0.5f)
            .SetUpdate(UpdateType.Normal, true);

        this.touchCircle.DOScale(10f, 0.5f).SetEase(Ease.InOutQuart)
             .SetUpdate(UpdateType.Normal, true)
             .OnComplete(() => this.UnfreezeTime());
        this.targetCharactor.DOFade(0f, 0.5f).SetUpdate(UpdateType.Normal, true);
    }

    #endregion

    #region Event

    // 次へシーンへ行く
    public override void NextStep()
    {
        // Taps are ignored while a page's tweens are running. Setting the flag right away stops a
        // second tap from starting the same step twice.
        if (isTweening) { return; }
        this.isTweening = true;

        if (currentStep == 0)
        {
            currentStep = 1;
            this.Step1();
        }
        else if (currentStep == 1)
        {
            currentStep = 2;
            this.Step2();
        }
    }

    #endregion
}
