/*
 * Runs a frozen-time tutorial for a barrier effect: a touch circle shrinks from full view onto a
 * character image, both move to a fixed point, and then two localized texts are shown one at a
 * time. Start picks the text from GlobalData.phoneLanguage. ActivateTutorial places the circle,
 * sets Time.timeScale to 0 and starts the chain. Each step starts the next from a tween's
 * OnComplete callback, except the change from the first text to the second, which waits for
 * NextStep. All tweens use unscaled time via SetUpdate(true), since scaled time is stopped until
 * Close restores timeScale to 1.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

#pragma warning disable CS0162
public class MenuTutorial14 : TutorialHandler
{

    public RectTransform touchCircle;
    public Image targetCharactor;
    /// <summary>
    /// True while a step animates. NextStep checks it so input cannot skip or restart a tween
    /// chain.
    /// </summary>
    bool isTweening = true;

    private void Awake()
    {
        // At scale 10 the circle fills the view and then closes onto its target in Step0_0.
        touchCircle.localScale = new Vector3(10, 10);
        initBase();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Eight branches cover Korean, Japanese, Spanish, both Chinese variants, Russian and
        // Indonesian. Any other language gets English.
        if (GlobalData.phoneLanguage == SystemLanguage.Korean)
        {
            tutorialTexts[0].text = "물약 – 방어막을 얻으면 잠시 동안 돌에 방어막이 생깁니다.";
            tutorialTexts[1].text = "이 상태에선 방패병이나 망치병의 영향을 받지 않습니다. ";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Japanese)
        {
            tutorialTexts[0].text = "バリアーポーションは石を少しの間守ります。";
            tutorialTexts[1].text = "この状態でシールドやハンマーオーガに当たっても影響は受けません。";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Spanish)
        {
            tutorialTexts[0].text = "Pociones de barrera crea una area de proteccion en la piedra por un tiempo.";
            tutorialTexts[1].text = "En este estado, la piedra no es afectada por la proteccion de Ogro y Ogros martillos de Ogros.";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
        {
            tutorialTexts[0].text = "防禦藥水會短暫的保護石塊";
            tutorialTexts[1].text = "不被盾或垂頭影響";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
        {
            tutorialTexts[0].text = "防御药水会短暂的保护石块";
            tutorialTexts[1].text = "不被盾或垂头影响";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Russian)
        {
            tutorialTexts[0].text = "Зелье барьера ненадолго защитит булыжник."; 
            tutorialTexts[1].text = "В таком состоянии булыжник неуязвим к  Щитам Огров и Ограм с Молотом.";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian)
        {
            tutorialTexts[0].text = "Ramuan Rintangan akan munculkan pelindung pada batu untuk sementara.";
            tutorialTexts[1].text = "Saat begini, Shield Ogres dan Hammer Ogres tidak akan berefek pada batu.";
        }
        else
        {
            tutorialTexts[0].text = "Barrier Potions creates a shield on the stone for a while.";
            tutorialTexts[1].text = "In this state, the stone is not affected by Shield Ogres and Hammer Ogres. ";
        }
    }

    public override void ActivateTutorial(Vector2 startPosition)
    {
        // The base always gets a zero vector, and startPosition is only used for the placement
        // below.
        base.ActivateTutorial(new Vector2());

        // Vector2.zero means no position was passed in, so the prefab placement is kept.
        if (startPosition != Vector2.zero)
        {
            // Converts the world point to canvas space and puts the character under the circle.
            touchCircle.localPosition = WorldToCanvasPosition(startPosition);
            targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
        }
        FreezeTime();
        Step0();
    }

    void Step0()
    {
        isTweening = true;
        // Offsets the start by (-40, +35), so a circle at (0, 0) begins at (-40, 35).
        touchCircle.localPosition = new Vector2(touchCircle.localPosition.x - 40, touchCircle.localPosition.y + 35);
        targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
        // Hides the character by scale so that it pops in during the intro.
        targetCharactor.rectTransform.localScale = new Vector2(0, 0);
        Step0_0();
    }

    void FreezeTime()
    {
        Time.timeScale = 0;
    }

    void UnfreezeTime()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// All tweens start now with delays. The circle shrinks from 10 to 1 over 0.5 s. From 0.5 s,
    /// the circle and character move to (0, 50) over 1 s and the character grows with an overshoot.
    /// The circle shrinks to 0 from 1 s to 1.5 s, and then Step0_1 fades in the first text.
    /// </summary>
    void Step0_0()
    {
        textRect.SetActive(true);
        touchCircle.DOScale(1, 0.5f).SetUpdate(true).SetEase(Ease.InOutQuart);
        touchCircle.DOLocalMove(new Vector2(0, 50), 1).SetUpdate(true).SetEase(Ease.InOutSine).SetDelay(0.5f);
        targetCharactor.rectTransform.DOScale(new Vector2(1, 1), 0.5f).SetUpdate(true).SetEase(Ease.OutBack).SetDelay(0.5f);
        targetCharactor.rectTransform.DOLocalMove(new Vector2(0, 50), 1).SetUpdate(true).SetEase(Ease.InOutSine).SetDelay(0.5f);
        touchCircle.DOScale(1.2f, 0.5f).SetUpdate(true).SetEase(Ease.InOutSine).SetDelay(0.5f);
        touchCircle.DOScale(0, 0.5f).SetUpdate(true).SetEase(Ease.InQuart).SetDelay(1).OnComplete(Step0_1);
    }

    void Step0_1()
    {
        // Input stays locked until this fade completes and OnCompleteToNextTutorial clears
        // isTweening.
        tutorialTexts[0].DOFade(1, 0.5f).SetUpdate(true).OnComplete(OnCompleteToNextTutorial);
    }

    void Step1()
    {
        // The second text fades in only after the first has faded out. The next icon is hidden at
        // the same time.
        tutorialTexts[0].DOFade(0, 0.5f).SetUpdate(true).OnComplete(Step1_0);
        nextIcon.DOFade(0, 0.5f).SetUpdate(true).SetEase(Ease.OutQuart);
    }

    void Step1_0()
    {
        // Ends the text sequence, and its callback shows the close icon.
        tutorialTexts[1].DOFade(1, 0.5f).SetUpdate(true).OnComplete(OnCompleteTutorial);
    }

    void OnCompleteToNextTutorial()
    {
        isTweening = false;
        nextIcon.DOFade(1, 0.5f).SetUpdate(true).SetEase(Ease.OutQuart);
    }

    void OnCompleteTutorial()
    {
        // Clears the lock and marks the tutorial complete for the base class.
        isTweening = false;
        isComplete = true;
        closeIcon.DOFade(1, 0.5f).SetUpdate(true).SetEase(Ease.OutQuart);
    }

    public override void Close()
    {
        // Resets the circle to the canvas origin before it grows, so it covers the view from the
        // center.
        touchCircle.localPosition = Vector2.zero;
        closeIcon.DOFade(0, 0.5f).SetUpdate(true);
        // Only the last text is faded, since Step1 already faded out the first.
        tutorialTexts[tutorialTexts.Length - 1].DOFade(0, 0.5f).SetUpdate(true);
        // Time resumes only when this grow finishes, so gameplay stays paused during the close
        // animation.
        touchCircle.DOScale(10, 0.5f).SetUpdate(true).SetEase(Ease.InOutQuart).OnComplete(UnfreezeTime);
        targetCharactor.DOFade(0, 0.5f).SetUpdate(true);
    }

    public override void NextStep()
    {
        // Ignores input while a step is still animating.
        if (isTweening)
        {
            return;
        }
        isTweening = true;

        // Only step 0 leads anywhere. Later calls just set isTweening, and Close ends the
        // tutorial.
        if (currentStep == 0)
        {
            currentStep++;
            Step1();
        }
    }
}
#pragma warning restore CS0162
