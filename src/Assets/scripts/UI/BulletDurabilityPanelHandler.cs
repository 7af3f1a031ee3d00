/*
 * Tracks the bullet's hit points and shows them as a radial fill beside the bullet. Awake sets the
 * starting value, a base of 3 plus the upgrade bonus, which is also the maximum. Each
 * SlashByHammer removes one point and re-tweens the fill. At 35% or less the ring turns red. Show
 * briefly fades the ring in and then out again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BulletDurabilityPanelHandler : MonoBehaviour {
    public Image circularMask;
    public Image circularRing;

    private int maxDurability;
    private int durability = 3;

    private void Awake()
    {
        durability += UpgradeDataHandler.durability;
        maxDurability = durability;
        circularRing.DOFade(0, 0);
        GlobalData.durabilityUI = this;
    }

    private void Update()
    {
        // Keeps the panel level with the bullet's viewport height. A viewport y of 0.5 maps to 0
        // and a viewport y of 0.7 maps to 2.
        transform.position = new Vector2(0, -(0.5f - Camera.main.WorldToViewportPoint(GlobalData.bullet.transform.position).y) * 10);
    }

    public void SlashByHammer()
    {
        durability -= 1;
        SetGuage();
    }

    public void Show()
    {
        // Killing by id stops an earlier fade-out from cutting into a new show. The ring fades in
        // over 0.2s and fades out after a 2s delay.
        DOTween.Kill("durabilityTween");
        circularRing.DOFade(1, 0.2f).SetId("durabilityTween");
        circularRing.DOFade(0, 0.2f).SetDelay(2).SetId("durabilityTween");
    }

    public int GetDurability()
    {
        return durability;
    }

    private void SetGuage()
    {
        // With a maximum of 4 and durability 1, the percent is 0.25. That fills a quarter of the
        // mask and triggers the red warning.
        float percent = (float)durability / (float)maxDurability;
        circularMask.DOFillAmount(percent, 0.5f).SetEase(Ease.OutQuart);

        if (percent <= 0.35f)
        {
            SetWarnning();
        }
    }

    private void SetWarnning()
    {
        circularRing.DOColor(Color.red, 0.5f);
    }
}
