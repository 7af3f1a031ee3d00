/*
 * Runs a two-step tutorial for the stage menu: a tap demonstration, then a drag demonstration,
 * each built from DOTween animations chained through OnComplete callbacks. Awake hides or shrinks
 * the mask and pointer graphics, Start fills the two texts for the device language, and
 * ActivateTutorial shows the object and starts step 0. The isTweening flag blocks NextStep while a
 * chain is running. Step 0 ends by showing the next icon, after which NextStep plays step 1, which
 * ends by setting isComplete and showing the close icon. Close animates the graphics away.
 */
using UnityEngine;
using DG.Tweening;

public class MenuTutorial0 : TutorialHandler {

    public RectTransform maskBasket;

    public RectTransform circleMask, dragRectMask, dragCircleL, dragCircleR, touchRing, touchPoint;


    /// <summary>
    /// Starts true so NextStep is ignored until the first step has finished animating.
    /// </summary>
    bool isTweening = true;

    void Awake()
    {
        // 중심에 작게 터치로 변경
        circleMask.localScale = new Vector3(10f, 10f);
        // Zero width on x so that Step1_0 can open it out sideways.
        dragRectMask.localScale = new Vector3(0f, 1f);
        touchRing.localScale = new Vector3(0f, 0f);
        touchPoint.localScale = new Vector3(0f, 0f);

        dragRectMask.gameObject.SetActive(false);
        dragCircleL.gameObject.SetActive(false);
        dragCircleR.gameObject.SetActive(false);

        initBase();
    }

    void Start()
    {
        // 언어에 맞춰서 셋팅
        if (GlobalData.phoneLanguage == SystemLanguage.Korean)
        {
            tutorialTexts[0].text = "시작하고 싶은 스테이지를 터치하여 선택할 수 있습니다.";
            tutorialTexts[1].text = "화면을 드래그 하여 스테이지를 고를 수 있습니다.";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Japanese)
        {
            tutorialTexts[0].text = "ステージをタッチして選択できます。";
            tutorialTexts[1].text = "画面をドラッグしてステージを選びます。";
        }
        else if(GlobalData.phoneLanguage == SystemLanguage.Spanish)
        {
            tutorialTexts[0].text = "Seleccione la fase pulsando sobre el mismo.";
            tutorialTexts[1].text = "Arrastre la pantalla para elegir el escenario.";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
        {
            tutorialTexts[0].text = "擊點 確認 即可進入關卡";
            tutorialTexts[1].text = "移動螢幕即可選擇關卡";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
        {
            tutorialTexts[0].text = "击点 确认 即可进入关卡";
            tutorialTexts[1].text = "移动萤幕即可选择关卡";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Russian)
        {
            tutorialTexts[0].text = "Выбери этап, нажав на него.";
            tutorialTexts[1].text = "Для переключения этапа нужно провести по экрану.";
        }
        else if(GlobalData.phoneLanguage == SystemLanguage.Indonesian)
        {
            tutorialTexts[0].text = "Tap pada stage yang dipilih";
            tutorialTexts[1].text = "Drag layar untuk memilih stage.";
        }
        else
        {
            tutorialTexts[0].text = "Select the stage by tapping on it.";
            tutorialTexts[1].text = "Drag the screen to choose the stage.";
        }
    }

	public override void ActivateTutorial (Vector2 startPosition) {
        // The start position is not used, and the base call always gets a zero vector.
        base.ActivateTutorial(default(Vector2));

        textRect.SetActive(true);

        gameObject.SetActive(true);

        // 0단계 시작
        Step0();
    }

    #region 0단계
    void Step0()
    {
        isTweening = true;

        Step0_0();
    }

    void Step0_0()
    {
        // Waits 1 s, then shrinks the circle mask from 10 to 1 over 1 s before the first text
        // fades in.
        circleMask.DOScale(1f, 1f).SetEase(Ease.InOutQuart).SetDelay(1f).OnComplete(Step0_1);
    }

    void Step0_1()
    {
        tutorialTexts[0].DOFade(1f, 0.3f).OnComplete(Step0_2);
    }

    void Step0_2()
    {
        // The delays lay the tap out on one timeline: the ring grows over 0 to 0.5 s, the point
        // appears over 0.5 to 0.8 s while the ring swells to 1.2, and over 0.8 to 1.1 s the point
        // vanishes and the ring settles back to 1.
        touchRing.DOScale(1f, 0.5f).SetEase(Ease.OutQuart);
        touchPoint.DOScale(1f, 0.3f).SetEase(Ease.OutQuart).SetDelay(0.5f);

        touchRing.DOScale(1.2f, 0.3f).SetEase(Ease.OutSine).SetDelay(0.5f);
        touchPoint.DOScale(0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.8f);

        // Only this last tween carries the callback, since it ends the timeline at 1.1 s.
        touchRing.DOScale(1f, 0.3f).SetEase(Ease.InOutQuart).SetDelay(0.8f).OnComplete(OnCompleteToNextTutorial);
    }

    void OnCompleteToNextTutorial()
    {
        // Lets NextStep through again now that step 0's animations have ended.
        isTweening = false;
        nextIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart);
    }
    #endregion

    void OnCompleteTutorial()
    {
        isTweening = false;
        // Set only after step 1's drag demonstration has finished.
        isComplete = true;

        closeIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart);
    }

    #region 1단계
    void Step1()
    {
        isTweening = true;

        nextIcon.DOFade(0f, 0.5f).SetEase(Ease.OutQuart);

        // The tap mask is swapped for the drag mask and its end circles.
        circleMask.gameObject.SetActive(false);

        dragCircleL.gameObject.SetActive(true);
        dragCircleR.gameObject.SetActive(true);
        dragRectMask.gameObject.SetActive(true);

        tutorialTexts[0].DOFade(0f, 0.3f);
        // Text 1 waits 1 s, so the outgoing text has fully faded first.
        tutorialTexts[1].DOFade(1f, 0.3f).SetDelay(1f);


        Step1_0();
    }

    void Step1_0()
    {
        dragRectMask.DOScaleX(1f, 1f).SetEase(Ease.InOutQuart);

        // The circles move out to -200 and 200 over the same 1 s in which the rect mask widens,
        // marking the ends of the drag track.
        dragCircleL.DOLocalMoveX(-200f, 1f).SetEase(Ease.InOutQuart);
        dragCircleR.DOLocalMoveX(200f, 1f).SetEase(Ease.InOutQuart).OnComplete(Step1_1);
    }

    void Step1_1()
    {
        touchPoint.DOScale(1f, 0.3f).SetEase(Ease.OutQuart);

        touchRing.DOScale(1.2f, 0.3f).SetEase(Ease.OutSine).OnComplete(Step1_2);
    }

    void Step1_2()
    {
        // Sweeps the ring to -200, then 200, then back to 0 in three 0.5 s legs; the 1.5 s delays
        // below release the touch after the last leg.
        touchRing.DOLocalMoveX(-200f, 0.5f).SetEase(Ease.InOutSine);
        touchRing.DOLocalMoveX(200f, 0.5f).SetEase(Ease.InOutSine).SetDelay(0.5f);
        touchRing.DOLocalMoveX(0f, 0.5f).SetEase(Ease.InOutSine).SetDelay(1f);
        touchPoint.DOScale(0f, 0.3f).SetEase(Ease.InSine).SetDelay(1.5f);

        touchRing.DOScale(1f, 0.3f).SetEase(Ease.InOutQuart).SetDelay(1.5f).OnComplete(OnCompleteTutorial);
    }
    #endregion

    // 튜토리얼 종료
    public override void Close()
    {
        touchRing.DOScale(0f, 0.5f).SetEase(Ease.InBack);
        closeIcon.DOFade(0f, 0.5f);
        // Fades whichever text is last in the array.
        tutorialTexts[tutorialTexts.Length - 1].DOFade(0f, 0.5f);
        // Grows the mask container to seven times its size over 0.5 s.
        maskBasket.DOScale(7f, 0.5f).SetEase(Ease.InOutQuart);
    }

    public override void NextStep()
    {
        if (isTweening)
        {
            return;
        }

        isTweening = true;

        // Only a call made at step 0 moves on to step 1.
        if (currentStep == 0)
        {
            currentStep++;
            Step1();
        }
    }
}
