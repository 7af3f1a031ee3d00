/*
 * Runs a modal tutorial over a frozen game that shows a touch circle and a character image, then
 * two localized lines of text. Awake enlarges the circle and Start picks the text by the phone
 * language. ActivateTutorial places the circle and character, sets Time.timeScale to 0 and starts
 * Step0. The steps then chain through tween completion callbacks, with NextStep as the only way
 * forward from the first line. Every tween uses SetUpdate(true) so it runs on unscaled time while
 * the game is frozen, and Close lets time run again once the circle has grown back.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

#pragma warning disable CS0162
public class MenuTutorial13 : TutorialHandler {
    /// <summary>
    /// The circle starts at scale 10, grows back to 10 on Close, and sets where the character image
    /// starts.
    /// </summary>
    public RectTransform touchCircle;
    public Image targetCharactor;
    /// <summary>
    /// Starts true so NextStep does nothing until the first text has faded in.
    /// </summary>
    bool isTweening = true;

    private void Awake()
    {
        // Scale 10 makes the circle cover the view, so the intro in Step0_0 can shrink it onto its
        // target.
        touchCircle.localScale = new Vector3(10, 10);
        initBase();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Any language not listed here falls to the English text in the else branch.
        if(GlobalData.phoneLanguage == SystemLanguage.Korean)
        {
            tutorialTexts[0].text = "물약 – 화염을 얻으면 잠시 동안 돌이 불길에 휩싸입니다. ";
            tutorialTexts[1].text = "이 상태에선 충돌의 위력이 대폭 상승합니다.\n적들을 싹쓸이 하세요!";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Japanese)
        {
            tutorialTexts[0].text = "火ポーションは石を少しの間、火に包みます。";
            tutorialTexts[1].text = "この状態で衝突すると威力が増加されます。\n敵を一網打尽にしよう！";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Spanish)
        {
            tutorialTexts[0].text = "Pociones de fuego a encendido su piedra.";
            tutorialTexts[1].text = "¡En este estado, rompiendo la piedra hará un ataque más poderoso.\nAcaba con los enemigos!";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
        {
            tutorialTexts[0].text = "火魔水能讓石塊燃燒起來";
            tutorialTexts[1].text = "這樣石塊能發揮更強的攻擊\n收拾他們吧!";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
        {
            tutorialTexts[0].text = "火魔水能让石块燃烧起来";
            tutorialTexts[1].text = "这样石块能发挥更强的攻击\n收拾他们吧!";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Russian)
        {
            tutorialTexts[0].text = "Зелье огня поджигает булыжник.";
            tutorialTexts[1].text = "В таком состоянии атака становится мощнее.\nЗадай врагам жару!";
        }
        else
        {
            tutorialTexts[0].text = "Fire Potions set your stone ablaze.";
            tutorialTexts[1].text = "In this state, smashing the stone will make a more powerful attack.\nWipe out the enemies!";
        }
    }

    public override void ActivateTutorial(Vector2 startPosition)
    {
        // The base call always gets a zero vector, and startPosition is used only below.
        base.ActivateTutorial(new Vector2());

        // A zero startPosition keeps the circle where it already is, which is its prefab position.
        if (startPosition != Vector2.zero)
        { 
            touchCircle.localPosition = WorldToCanvasPosition(startPosition);
            targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
        }
        FreezeTime();
        Step0();
    }

    void Step0()
    {
        isTweening = true;
        // Shifts the start point by 40 left and 35 up, so a canvas point (100, 0) becomes (60,
        // 35).
        touchCircle.localPosition = new Vector2(touchCircle.localPosition.x - 40, touchCircle.localPosition.y + 35);
        targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
        // The character starts at scale 0 and pops in during Step0_0.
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
    /// Each tween is timed from this call. From 0 to 0.5 s the circle shrinks from 10 to 1. From
    /// 0.5 to 1.5 s the circle and character move to (0, 50) while the character scales up. At 1 s
    /// the circle starts shrinking to 0, and at 1.5 s Step0_1 runs.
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
        // The next icon shows and input opens only after the first text is fully visible.
        tutorialTexts[0].DOFade(1, 0.5f).SetUpdate(true).OnComplete(OnCompleteToNextTutorial);
    }

    void Step1()
    {
        // Step1_0 waits for this fade, so the two texts never show at the same time.
        tutorialTexts[0].DOFade(0, 0.5f).SetUpdate(true).OnComplete(Step1_0);
        nextIcon.DOFade(0, 0.5f).SetUpdate(true).SetEase(Ease.OutQuart);
    }

    void Step1_0()
    {
        // DOTween keeps one OnComplete callback per tween, so the second call sets the callback
        // and OnCompleteTutorial runs when the fade ends.
        tutorialTexts[1].DOFade(1, 0.5f).SetUpdate(true).OnComplete(Step1_0).OnComplete(OnCompleteTutorial);
    }

    void OnCompleteToNextTutorial()
    {
        isTweening = false;
        nextIcon.DOFade(1, 0.5f).SetUpdate(true).SetEase(Ease.OutQuart);
    }

    void OnCompleteTutorial()
    {
        isTweening = false;
        // isComplete is set here, after the last text is fully shown.
        isComplete = true;
        closeIcon.DOFade(1, 0.5f).SetUpdate(true).SetEase(Ease.OutQuart);
    }

    public override void Close()
    {
        // The circle grows from the canvas origin, so it covers the view again before time starts.
        touchCircle.localPosition = Vector2.zero;
        closeIcon.DOFade(0, 0.5f).SetUpdate(true);
        // Fades the last text, which is the one still showing at the end.
        tutorialTexts[tutorialTexts.Length - 1].DOFade(0, 0.5f).SetUpdate(true);
        touchCircle.DOScale(10, 0.5f).SetUpdate(true).SetEase(Ease.InOutQuart).OnComplete(UnfreezeTime);
        targetCharactor.DOFade(0, 0.5f).SetUpdate(true);
    }

    public override void NextStep()
    {
        // Taps during a running step are ignored, so a step cannot start twice.
        if (isTweening)
        {
            return;
        }
        isTweening = true;

        // Only step 0 moves on. Once currentStep is 1, a call only sets isTweening back to true.
        if (currentStep == 0)
        {
            currentStep++;
            Step1();
        }
    }
}
#pragma warning restore CS0162
