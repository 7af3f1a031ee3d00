/*
 * Shows and hides a settings popup with DOTween. A dimmed background fades while the box scales
 * with a back ease, and SetUpdate(true) keeps both tweens playing when Time.timeScale is zero.
 * isMotion makes Show and Hide return early while a tween runs. The popup objects are deactivated
 * only once the hide tween has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingPanelHandler : MonoBehaviour
{
    public RectTransform rect;
    public SoundControlHandler soundControlHandler;
    public Image deemdBG;
    public RectTransform popupBox;
    public RectTransform settingBtn;
    public RectTransform closeBtn;
    private bool isMotion = false;

    void Awake()
    {
        // A zero-duration fade sets alpha to 0 at once, so the first Show fades up from
        // transparent.
        deemdBG.DOFade(0, 0);
        deemdBG.gameObject.SetActive(false);
        popupBox.gameObject.SetActive(false);
        // Starting at scale zero lets Show grow the box from nothing with its OutBack overshoot.
        popupBox.localScale = Vector2.zero;
        closeBtn.gameObject.SetActive(false);
    }

    public void Show()
    {
        if (isMotion) return;
        float targetTime = 0.3f;
        deemdBG.DOFade(0.6f, targetTime).SetUpdate(true);
        deemdBG.gameObject.SetActive(true);
        popupBox.gameObject.SetActive(true);
        popupBox.DOScale(1.0f, targetTime).SetEase(Ease.OutBack).OnComplete(OnShowComplete).SetUpdate(true);

        closeBtn.gameObject.SetActive(true);
        isMotion = true;
    }

    public void Hide()
    {
        if(isMotion) return;

        float targetTime = 0.3f;
        deemdBG.DOFade(0.0f, targetTime).SetUpdate(true);
        popupBox.DOScale(0.0f,targetTime).SetEase(Ease.InBack).OnComplete(OnHideComplete).SetUpdate(true);

        closeBtn.gameObject.SetActive(false);
        isMotion = true;
    }

    private void OnShowComplete()
    {
        isMotion = false;
    }

    private void OnHideComplete()
    {
        isMotion = false;
        deemdBG.gameObject.SetActive(false);
        popupBox.gameObject.SetActive(false);
    }
}
