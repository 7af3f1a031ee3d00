/*
 * Toggles game pause from one button and offers a Home action. Pausing freezes time scaling at
 * once and fades in a dimming background. Resuming eases the time values back over 0.3s, fades the
 * background out and then deactivates it. After Home, further pause toggles are ignored. The pause
 * state is mirrored into GlobalData.isPause so other scripts can read it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Audio;

public class PausePanelHandler : MonoBehaviour {
    public Image bg;
    public Image pauseIcon;
    public Image playIcon;
    public GameObject homeBtn;
    public GameObject settingBtn;
    public AudioMixerGroup audioMixer;
    public bool isPause;
    
    private bool isHomeClicked;

    private void Awake()
    {
        // The background starts hidden and fully transparent so that the first fade-in starts from
        // 0.
        bg.gameObject.SetActive(false);
        bg.DOFade(0, 0);
        settingBtn.SetActive(false);
        GlobalData.pauseHandler = this;
    }

    public void OnPause()
    {
        if (isHomeClicked)
        {
            return;
        }

        if (isPause)
        {
            // SetUpdate(true) runs these tweens on unscaled time. Without it they would never
            // advance while timeScale is still 0. timeScale returns to 1, fixedDeltaTime to 0.02
            // and maximumDeltaTime to 0.3333333.
            float animationTime = 0.3f;
            isPause = false;
            GlobalData.isPause = false;
            pauseIcon.gameObject.SetActive(true);
            playIcon.gameObject.SetActive(false);
            homeBtn.SetActive(false);
            settingBtn.SetActive(false);

            DOTween.To(()=> Time.timeScale, x => Time.timeScale = x, 1, animationTime).SetEase(Ease.InQuart).SetUpdate(true);
            DOTween.To(() => Time.fixedDeltaTime, x => Time.fixedDeltaTime = x, 0.02f, animationTime).SetEase(Ease.InQuart).SetUpdate(true);
            DOTween.To(() => Time.maximumDeltaTime, x => Time.maximumDeltaTime = x, 0.3333333f, animationTime).SetEase(Ease.InQuart).SetUpdate(true);

            // The background is only deactivated once the fade-out finishes, so it stays visible
            // while fading.
            bg.DOFade(0, 0.3f).SetUpdate(true).SetEase(Ease.InQuart).OnComplete(OnCompleteBgFade);
        }
        else
        {
            isPause = true;
            pauseIcon.gameObject.SetActive(false);
            playIcon.gameObject.SetActive(true);
            homeBtn.SetActive(true);
            bg.gameObject.SetActive(true);
            GlobalData.isPause = true;
            settingBtn.SetActive(true);

            // The zero-duration tweens apply the pause values at once: timeScale 0, fixedDeltaTime
            // 0.02 and maximumDeltaTime 0.
            DOTween.To(() => Time.timeScale, x => Time.timeScale = x, 0, 0).SetUpdate(true);
            DOTween.To(() => Time.fixedDeltaTime, x => Time.fixedDeltaTime = x, 0.02f, 0).SetUpdate(true);
            DOTween.To(() => Time.maximumDeltaTime, x => Time.maximumDeltaTime = x, 0, 0).SetUpdate(true);

            bg.DOFade(0.8f, 0.3f).SetEase(Ease.OutQuart).SetUpdate(true);
        }
    }

    private void OnCompleteBgFade()
    {
        bg.gameObject.SetActive(false);
    }

    public void Home()
    {
        // This flag locks out OnPause from now on. Scrolling is stopped, the menu goes back, the
        // pause flag is cleared and the start items are deselected.
        isHomeClicked = true;
        GlobalData.scrollSpeed = 0;
        GlobalData.menu.OnBackButton();
        GlobalData.isPause = false;
        GlobalData.menu.startItemsPanel.DeselectAll();
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
    }
}
