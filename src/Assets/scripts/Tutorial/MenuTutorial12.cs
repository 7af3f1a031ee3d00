/*
 * Shows a one-page tutorial over a frozen game: a circle zooms in on a character, a text fades in
 * and the close icon appears. ActivateTutorial sets game time to zero before starting the tween
 * chain, and every tween uses unscaled time so it still runs. Close scales the circle back up and
 * sets game time back to normal once that tween ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MenuTutorial12 : TutorialHandler
{
    #region Property

    public RectTransform touchCircle;
    public Image targetCharactor;

    /// <summary>
    /// Starts true, so NextStep ignores taps until OnCompleteTutorial clears it.
    /// </summary>
    private bool isTweening = true;

    #endregion

    #region Initialization

    private void Awake()
    {
        // Starts at ten times size so Step0_0 can zoom in on the character, and Close scales it
        // back to this size.
        touchCircle.localScale = new Vector3(10f, 10f);
        initBase();
    }
    private void Start()
    {
        // Any language not listed here falls through to the English text.
        if (GlobalData.phoneLanguage == SystemLanguage.Korean)
        {
            tutorialTexts[0].text = "물약 – 바람을 얻으면 잠시 동안 속도가 비약적으로 상승합니다.";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Japanese)
        {
            tutorialTexts[0].text = "風ポーションは石の速度を少しの間増加させます。";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Spanish)
        {
            tutorialTexts[0].text = "Pociones de viento aumenta la velocidad de la piedra por un tiempo.";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
        {
            tutorialTexts[0].text = "風藥水提升石頭的速度";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
        {
            tutorialTexts[0].text = "风药水提升石头的速度";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Russian)
        {
            tutorialTexts[0].text = "Зелье ветра ненадолго повышает скорость Булыжника.";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian)
        {
            tutorialTexts[0].text = "Ramuan Angin akan tingkatkan kecepatan batu untuk sementara.";
        }
        else
        {
            tutorialTexts[0].text = "Wind Potions increases the speed of the stone for a while.";
        }
    }

    #endregion

    #region Function

    // チュートリアルスタート
    public override void ActivateTutorial(Vector2 startPosition)
    {
        // The base is always given zero; a non-zero startPosition only moves the circle and
        // character here.
        base.ActivateTutorial(Vector2.zero);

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

        // Moves the start point 40 units left and 35 units up. The character is set to scale 0 so
        // it can pop in later.
        this.touchCircle.localPosition = new Vector2(touchCircle.localPosition.x - 40f, touchCircle.localPosition.y + 35f);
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

        // The circle shrinks 10→1 over 0–0.5s, grows to 1.2 over 0.5–1.0s and shrinks to 0 over
        // 1.0–1.5s. Meanwhile the circle and the character both move to (0,50) over 0.5–1.5s.
        touchCircle.DOScale(1f, 0.5f).SetEase(Ease.InOutQuart).SetUpdate(UpdateType.Normal, true);
        touchCircle.DOLocalMove(new Vector2(0f, 50f), 1f).SetDelay(0.5f).SetEase(Ease.InOutSine).SetUpdate(UpdateType.Normal, true);
        targetCharactor.rectTransform.DOScale(new Vector2(1f, 1f), 0.5f).SetDelay(0.5f).SetEase(Ease.OutBack).SetUpdate(UpdateType.Normal, true);
        targetCharactor.rectTransform.DOLocalMove(new Vector2(0f, 50f), 1f).SetDelay(0.5f).SetEase(Ease.InOutSine).SetUpdate(UpdateType.Normal, true);

        touchCircle.DOScale(1.2f, 0.5f).SetDelay(0.5f).SetEase(Ease.InOutSine).SetUpdate(UpdateType.Normal, true);
        // Step0_1 is triggered by the end of the circle's last shrink at 1.5s, when the
        // character's move also ends.
        touchCircle.DOScale(0f, 0.5f).SetDelay(1f).SetEase(Ease.InQuart).SetUpdate(UpdateType.Normal, true).OnComplete(() => this.Step0_1());
    }
    private void Step0_1()
    {
        // The only page, so it goes straight to OnCompleteTutorial instead of waiting for
        // NextStep.
        this.tutorialTexts[0].DOFade(1f, 0.5f)
            .SetUpdate(UpdateType.Normal, true)
            .OnComplete(() => this.OnCompleteTutorial());
    }

    // チュートリアル遷移時
    private void OnCompleteToNextTutorial()
    {
        this.isTweening = false;

        this.nextIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
    }
    // チュートリアル完了時
    private void OnCompleteTutorial()
    {
        this.isTweening = false;
        // Sets the flag inherited from TutorialHandler, and the close icon fades in.
        this.isComplete = true;

        this.closeIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
    }

    // チュートリアルを終了
    public override void Close()
    {
        // Moves the circle back to the canvas origin before it grows back to its starting size.
        this.touchCircle.localPosition = Vector2.zero;

        this.closeIcon.DOFade(0f, 0.5f).SetUpdate(UpdateType.Normal, true);
        this.tutorialTexts[tutorialTexts.Length - 1].DOFade(0f, 0.5f)
            .SetUpdate(UpdateType.Normal, true);

        // Game time resumes only when this 0.5s grow finishes.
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
        // Taps are ignored while the guard is set. Step 0 only records step 1 and starts no
        // animation.
        if (isTweening) { return; }
        this.isTweening = true;

        if (currentStep == 0)
        {
            currentStep = 1;
        }
    }

    #endregion
}
