/*
 * Fades the line image in and out forever on a one-second yoyo loop, and tweens the button's tint
 * on request.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class NoADButtonHandler : MonoBehaviour
{

    public RectTransform rect;
    public Image button;
    public Image line;
    void Awake()
    {
        line.DOFade(0, 1).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    public void ChangeColor(Color32 targetColor)
    {
        button.DOColor(targetColor, 0.5f);
    }
    public void OnClickButton()
    {

    }
}
