/*
 * Shows and hides a quit-confirmation popup with a dimmed backdrop that fades while the dialog
 * slides in from y=500. Start sets the prompt text for Korean and Japanese phone languages, then
 * hides both objects. OK quits the application and Cancel hides the popup again. isShowing mirrors
 * the last show or hide call.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameOutPopupHandler : MonoBehaviour
{
    public Image bg;
    public Text text;
    public Image deemdBG;

    public bool isShowing;

    private void Start()
    {
        if ( GlobalData.phoneLanguage == SystemLanguage.Korean )
        {
            text.text = "게임을 종료하시겠습니까?";
        }
        else if ( GlobalData.phoneLanguage == SystemLanguage.Japanese )
        {
            text.text = "ゲームを終了しますか？";
        }
        else if ( GlobalData.phoneLanguage == SystemLanguage.Chinese )
        {
        }

        // The starting state matches the end of HidePopup: backdrop transparent and dialog
        // off-screen at y=500.
        deemdBG.DOFade(0, 0);
        bg.rectTransform.localPosition = new Vector2(0, 500);

        deemdBG.gameObject.SetActive(false);
        bg.gameObject.SetActive(false);
    }

    public void ShowPopup()
    {
        // Kills earlier tweens tagged with this object's name. Only the backdrop fades carry that
        // id, so a running dialog move is not killed.
        DOTween.Kill(name);
        deemdBG.DOFade(0.7f, 0.5f)
            .SetEase(Ease.OutQuart)
            .SetUpdate(UpdateType.Fixed, true)
            .SetId(name);
        bg.rectTransform.DOLocalMoveY(0, 0.5f)
                .SetEase(Ease.OutBack);
        deemdBG.gameObject.SetActive(true);
        bg.gameObject.SetActive(true);

        isShowing = true;
    }

    public void HidePopup()
    {
        DOTween.Kill(name);
        deemdBG.DOFade(0, 0.5f)
            .SetEase(Ease.OutQuart)
            .SetUpdate(UpdateType.Fixed, true)
            .SetId(name)
            .OnComplete(OnCompleteHideMotion);
        bg.rectTransform.DOLocalMoveY(500, 0.5f)
            .SetEase(Ease.OutQuart);

        // Cleared at once, before the hide motion finishes.
        isShowing = false;
    }

    private void OnCompleteHideMotion()
    {
        deemdBG.gameObject.SetActive(false);
        bg.gameObject.SetActive(false);
    }

    public void ChangeColor(Color32 targetColor)
    {
        bg.color = targetColor;
    }

    public void OnOkButton()
    {
        Debug.Log("ok");
        Application.Quit();
    }

    public void OnCancelButton()
    {
        Debug.Log("cancel");
        HidePopup();
    }
}
