/*
 * Keeps a sound on/off switch in step with the stored setting. Start reads the saved flag into
 * GlobalData and animates the switch to match. OnClick flips the flag, sets AudioListener.volume
 * to 0 or 1, animates the switch, and writes the flag back to storage and to GlobalData. Every
 * tween uses SetUpdate(true), so the switch still moves when Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SoundControlHandler : MonoBehaviour
{
    public Image soundIcon;
    public Image noSoundIcon;
    public RectTransform mask;
    public RectTransform circle;

    private bool isSoundEnable;

    void Start()
    {
        isSoundEnable = GlobalDataHandler.GetSoundEnable();
        GlobalData.soundEnabled = isSoundEnable;

        if (isSoundEnable)
        {
            // The instant fade hides the muted icon at once, so it does not visibly fade out on
            // load when sound is on.
            noSoundIcon.DOFade(0, 0).SetUpdate(true);
        }
        SetToggleBtn(isSoundEnable);
    }

    private void SetToggleBtn(bool value)
    {
        float targetTime = 0.3f;

        // On: the mask widens to 60x28, the knob slides to local x 16, and the muted icon fades
        // out. Off: the mask shrinks to width 0, the knob goes to x -16, and the icon shows at
        // half alpha.
        if (value)
        {
            mask.DOSizeDelta(new Vector2(60, 28), targetTime).SetEase(Ease.OutQuart).SetUpdate(true);
            circle.DOLocalMoveX(16, targetTime).SetEase(Ease.OutQuart).SetUpdate(true);
            noSoundIcon.DOFade(0, targetTime).SetUpdate(true);
        }
        else
        {
            mask.DOSizeDelta(new Vector2(0, 28), targetTime).SetEase(Ease.OutQuart).SetUpdate(true);
            circle.DOLocalMoveX(-16, targetTime).SetEase(Ease.OutQuart).SetUpdate(true);
            noSoundIcon.DOFade(0.5f, targetTime).SetUpdate(true);
        }
    }

    public void OnClick()
    {
        if (isSoundEnable)
        {
            isSoundEnable = false;
            AudioListener.volume = 0;
        }
        else
        {
            isSoundEnable = true;
            AudioListener.volume = 1;
        }

        SetToggleBtn(isSoundEnable);
        // Both the saved setting and GlobalData receive the same new value, so later loads and
        // other scripts see the state the switch shows.
        GlobalDataHandler.SetSoundEnable(isSoundEnable);
        GlobalData.soundEnabled = isSoundEnable;
    }
}
