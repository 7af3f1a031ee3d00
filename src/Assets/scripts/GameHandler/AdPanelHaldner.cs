/*
 * Shows the ad button's Image at full alpha or dimmed to 0.2 through zero-duration fades, starting
 * dimmed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;

public class AdPanelHaldner : MonoBehaviour {

    public Button adButton;
    private Image adIcon;

    private void Awake()
    {
        adIcon = adButton.GetComponent<Image>();
    }

    private void Start()
    {
        Deactive();
    }

    //광고 활성화 (밝게)
    public void Active()
    {
        adIcon.DOFade(1, 0);
    }

    //광고 비활성화 (어둡게)
    public void Deactive()
    {
        adIcon.DOFade(0.2f, 0);
    }
}
