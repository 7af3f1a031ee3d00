/*
 * Animates an on-screen button between a hidden, collapsed state and a shown state built from
 * three parts: the button graphic, a mask and a shadow. Awake puts all three into the collapsed
 * pose (black, raised to y 6, small mask and shadow) and hides them. Active shows them and tweens
 * each part to full size, while Deactive tweens back and hides them once the mask tween completes.
 * Each of the two first kills the other's tweens by string id, so a quick toggle never leaves both
 * running. Push and Up give press feedback by moving and tinting the button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AnalogButtonHandler : MonoBehaviour
{
    public RectTransform targetButton;
    public RectTransform buttonMask;
    public RectTransform buttonShadow;

    Image buttonImage;

    void Awake()
    {
        buttonImage = targetButton.gameObject.GetComponent<Image>();
        buttonImage.color = new Color32(0, 0, 0, 255);

        // These values match the targets Deactive tweens to, so the first Active starts from the
        // same pose as later ones.
        targetButton.anchoredPosition3D = new Vector3(targetButton.anchoredPosition3D.x, 6, targetButton.anchoredPosition3D.z);
        buttonShadow.anchoredPosition3D = new Vector3(targetButton.anchoredPosition3D.x, 1.3f, targetButton.anchoredPosition3D.z);
        buttonMask.sizeDelta = new Vector2(16.4f, 16.4f);
        buttonShadow.localScale = new Vector3(0.1511809f, 0.1511809f, 1);
        buttonShadow.anchoredPosition3D = new Vector3(buttonShadow.anchoredPosition3D.x, 1.3f, buttonShadow.anchoredPosition3D.z);

        targetButton.gameObject.SetActive(false);
        buttonMask.gameObject.SetActive(false);
        buttonShadow.gameObject.SetActive(false);
    }

    public void Active()
    {
        float time = 0.5f;

        targetButton.gameObject.SetActive(true);
        buttonMask.gameObject.SetActive(true);
        buttonShadow.gameObject.SetActive(true);

        // String ids are global in DOTween, so this kill also stops the deactivation tweens of
        // every other instance.
        DOTween.Kill("analogButtonDeactiveMotion");
        DOTween.To(() => buttonImage.color, x => buttonImage.color = x, new Color32(255, 255, 255, 255), time).SetEase(Ease.OutQuart).SetId("analogButtonActiveMotion");
        DOTween.To(() => buttonMask.sizeDelta, x => buttonMask.sizeDelta = x, new Vector2(100, 100), time).SetEase(Ease.OutQuart).SetId("analogButtonActiveMotion");
        // Starts after time/2 = 0.25s and takes 0.2s, so the button settles at 0.45s, just before
        // the 0.5s mask and color tweens end.
        targetButton.DOLocalMoveY(0, 0.2f).SetEase(Ease.OutQuart).SetDelay(time / 2).SetId("analogButtonActiveMotion");
        buttonShadow.DOLocalMoveY(5.9f, time).SetEase(Ease.OutExpo).SetId("analogButtonActiveMotion");
        buttonShadow.DOScaleX(1f, time).SetEase(Ease.OutExpo).SetId("analogButtonActiveMotion");
        buttonShadow.DOScaleY(1f, time).SetEase(Ease.OutExpo).SetId("analogButtonActiveMotion");
    }

    public void Deactive()
    {
        float time = 0.4f;

        DOTween.Kill("analogButtonActiveMotion");
        DOTween.To(() => buttonImage.color, x => buttonImage.color = x, new Color32(50, 50, 50, 255), time).SetEase(Ease.InCubic).SetId("analogButtonDeactiveMotion");
        // Only this tween hides the objects; if Active kills it first, they stay visible.
        DOTween.To(() => buttonMask.sizeDelta, x => buttonMask.sizeDelta = x, new Vector2(16.4f, 16.4f), time).SetEase(Ease.InCubic).OnComplete(OnCompleteDeactive).SetId("analogButtonDeactiveMotion");
        // Moves over time/2 = 0.2s, so the button rises before the shadow and mask finish
        // collapsing.
        targetButton.DOLocalMoveY(6, time / 2).SetEase(Ease.InCubic).SetId("analogButtonDeactiveMotion");
        buttonShadow.DOLocalMoveY(1.3f, time).SetEase(Ease.InExpo).SetId("analogButtonDeactiveMotion");
        buttonShadow.DOScaleX(0.1511809f, time).SetEase(Ease.InExpo).SetId("analogButtonDeactiveMotion");
        buttonShadow.DOScaleY(0.1511809f, time).SetEase(Ease.InExpo).SetId("analogButtonDeactiveMotion");
    }

    void OnCompleteDeactive()
    {
        targetButton.gameObject.SetActive(false);
        buttonMask.gameObject.SetActive(false);
        buttonShadow.gameObject.SetActive(false);
    }

    public void Push()
    {
        // These tweens carry no id, so the kills in Active and Deactive do not stop them.
        targetButton.DOLocalMoveY(6, 0.3f).SetEase(Ease.OutBack);
        DOTween.To(() => buttonImage.color, x => buttonImage.color = x, new Color32(200, 200, 200, 255), 0.3f).SetEase(Ease.OutBack);
    }

    public void Up()
    {
        targetButton.DOLocalMoveY(0, 0.3f).SetEase(Ease.OutBack);
        DOTween.To(() => buttonImage.color, x => buttonImage.color = x, new Color32(255, 255, 255, 255), 0.3f).SetEase(Ease.OutBack);
    }
}
