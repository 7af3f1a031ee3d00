/*
 * A tutorial overlay that freezes game time, shrinks a touch circle onto a given spot and then
 * fades three localized messages in one after another, one per touch. Each step is chained through
 * DOTween OnComplete callbacks, and every tween is set to update independently of time scale so it
 * still runs while Time.timeScale is 0. The isTweening flag gates NextStep so touches arriving
 * mid-animation are ignored. Close reverses the circle scale and only then restores time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuTutorial15 : TutorialHandler
{
    /// <summary>
    /// Scaled from 10 down to 1 on activation and up to 15 on close, so it appears to zoom in onto
    /// the target and back out.
    /// </summary>
    public RectTransform touchCircle;
    /// <summary>
    /// True while any step animation runs; only OnCompleteToNextTutorial and OnCompleteTutorial
    /// clear it.
    /// </summary>
    private bool isTweening = true;

    // Use this for initialization
    void Awake()
    {
        // Starts oversized so Step0_0 can shrink it to 1; the two-argument Vector3 leaves z at 0.
        touchCircle.localScale = new Vector3(10, 10);
        textRect.SetActive(false);
        initBase();
    }

    void Start()
    {
        // Each branch fills the same three slots that Step0_1, Step1_0 and Step2_0 reveal in
        // order; any language not listed falls through to the English texts.
        if (GlobalData.phoneLanguage == SystemLanguage.Korean)
        {
            tutorialTexts[0].text = "성벽을 뚫을만한 힘이 없습니다.";
            tutorialTexts[1].text = "한 스테이지엔 네 개의 성벽이 있습니다.\n" +
                "네 개의 성벽을 모두 부셔야 스테이지를 클리어하고\n" +
                "다음 스테이지를 언락 할 수 있습니다.";
            tutorialTexts[2].text = "성벽을 뚫을만한 속도를 유지하거나\n" +
                "돌 – 공성 파워를 업그레이드 해보세요!";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Japanese)
        {
            tutorialTexts[0].text = "城壁を破る力が足りません。";
            tutorialTexts[1].text = "一つのステージには四つの城壁があります。\n" +
                "四つの城壁をすべて壊するとステージをクリアし、次のエリアを開放します。";
            tutorialTexts[2].text = "城壁を破るには速度を維持するか、石：城攻撃力をアップグレードしてみよう！";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Spanish)
        {
            tutorialTexts[0].text = "La potencia de la piedra es demasiado débil para destruir la pared del castillo.";
            tutorialTexts[1].text = "Hay cuatro paredes de castillo por etapa.\n" + "Destruye las cuatro para completar la fase y desbloquear la siguiente fase.";
            tutorialTexts[2].text = "Manten velocidad alta y actualiza la Piedra - Cerco de energía para destruir las paredes del castillo.";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
        {
            tutorialTexts[0].text = "石塊沒有足夠的力量打破城牆";
            tutorialTexts[1].text = "每道關卡總共有四道牆\n破壞四道牆即可進入下個關卡";
            tutorialTexts[2].text = "想要破壞城牆就必須保持石塊的速度和升級石塊";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
        {
            tutorialTexts[0].text = "石块没有足够的力量打破城墙";
            tutorialTexts[1].text = "每道关卡总共有四道墙\n破坏四道墙即可\u200B\u200B" + "进入下个关卡";
            tutorialTexts[2].text = "想要破坏城墙就必须保持石块的速度和升级石块";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Russian)
        {
            tutorialTexts[0].text = "Скорость Булыжника слишком мала, чтобы пробить стену замка.";
            tutorialTexts[1].text = "Каждый этап имеет четыре стены.\n" + "Чтобы открыть новый этап нужно разрушить 4 стены.";
            tutorialTexts[2].text = "Сохраняй высокую скорость и прокачивай осадную мощь Булыжника.";
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian)
        {
            tutorialTexts[0].text = "Kekuatan batu terlalu lemah untuk " + " hancurkan dinding kastil. ";
            tutorialTexts[1].text = "Ada empat dinding kastil di tiap stage.\n" + "Hancurkan ke empatnya untuk selesaikan stage dan buka kunci area berikut.";
            tutorialTexts[2].text = "Jaga kecepatan tinggi dan upgrade Batu - Daya Dobrak untuk hancurkan dinding.";
        }
        else
        {
            tutorialTexts[0].text = "Stone power is too weak to destroy the castle wall.";
            tutorialTexts[1].text = "There are four castle walls per stage.\n" + "Destroy all four to clear the stage and unlock the next area.";
            tutorialTexts[2].text = "Maintain high speed and upgrade Stone - Siege Power to destroy the castle walls. ";
        }
    }

    public override void ActivateTutorial(Vector2 startPosition)
    {
        // The base call always receives a zero vector, so startPosition is only used for placement
        // here.
        base.ActivateTutorial(new Vector2());
        // A zero position means no target, leaving the circle and texts where they already are;
        // otherwise each text sits 180 canvas units left of the circle, e.g. a circle at (300, 50)
        // puts the texts at (120, 50).
        if (startPosition != Vector2.zero)
        {
            touchCircle.localPosition = WorldToCanvasPosition(startPosition);
            tutorialTexts[0].rectTransform.localPosition = new Vector2(touchCircle.localPosition.x - 180, touchCircle.localPosition.y);
            tutorialTexts[1].rectTransform.localPosition = new Vector2(touchCircle.localPosition.x - 180, touchCircle.localPosition.y);
            tutorialTexts[2].rectTransform.localPosition = new Vector2(touchCircle.localPosition.x - 180, touchCircle.localPosition.y);
        }

        // Time is frozen before the first tween starts, so only tweens set to update independently
        // keep moving.
        FreezeTime();
        Step0();
    }

    void Step0()
    {
        isTweening = true;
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
    void Step0_0()
    {
        textRect.SetActive(true);
        // After the one-second shrink completes, Step0_1 fades in the first message.
        touchCircle.DOScale(1f, 1f).SetEase(Ease.InOutQuart).SetUpdate(UpdateType.Normal, true).OnComplete(Step0_1);
    }
    void Step0_1()
    {
        // On finishing, OnCompleteToNextTutorial unlocks touch input and shows the next icon.
        tutorialTexts[0].DOFade(1, .5f).SetUpdate(UpdateType.Normal, true).OnComplete(OnCompleteToNextTutorial);
    }


    void Step1()
    {
        // The old text fades out before the new one fades in, while the next icon hides in
        // parallel.
        tutorialTexts[0].DOFade(0, .5f).SetUpdate(UpdateType.Normal, true).OnComplete(Step1_0);
        nextIcon.DOFade(0, .5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
    }
    void Step1_0()
    {
        tutorialTexts[1].DOFade(1, .5f).SetUpdate(UpdateType.Normal, true).OnComplete(OnCompleteToNextTutorial);
    }

    void Step2()
    {
        tutorialTexts[1].DOFade(0, .5f).SetUpdate(UpdateType.Normal, true).OnComplete(Step2_0);
        nextIcon.DOFade(0, .5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
    }
    void Step2_0()
    {
        // The final text ends with OnCompleteTutorial, which marks the tutorial complete and shows
        // the close icon instead of the next icon.
        tutorialTexts[2].DOFade(1, .5f).SetUpdate(UpdateType.Normal, true).OnComplete(OnCompleteTutorial);
    }

    void OnCompleteToNextTutorial()
    {
        isTweening = false;
        nextIcon.DOFade(1, .5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
    }
    void OnCompleteTutorial()
    {
        isTweening = false;
        isComplete = true;
        closeIcon.DOFade(1, .5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
    }

    public override void Close()
    {
        closeIcon.DOFade(0, .5f).SetUpdate(UpdateType.Normal, true);
        // With three texts this fades tutorialTexts[2], the one left visible by Step2_0.
        tutorialTexts[tutorialTexts.Length - 1].DOFade(0, .5f).SetUpdate(UpdateType.Normal, true);
        // Time resumes only once the zoom-out finishes, and is set back to 1 regardless of its
        // value before FreezeTime.
        touchCircle.DOScale(15f, .5f).SetEase(Ease.InOutQuart).SetUpdate(UpdateType.Normal, true).OnComplete(UnfreezeTime);
    }

    //On touch
    public override void NextStep()
    {
        // Touches during a fade are dropped rather than queued.
        if (isTweening == true) return;
        isTweening = true;
        // Step 0 advances to the second text and step 1 to the third; any other step value starts
        // no tween.
        if (currentStep == 0)
        {
            currentStep++;
            Step1();
        }
        else if (currentStep == 1)
        {
            currentStep++;
            Step2();
        }
    }
}
