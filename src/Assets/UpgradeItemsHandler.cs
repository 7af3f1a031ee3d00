/*
 * Drives the horizontal upgrade shop list. It keeps one item selected and mirrored in the info
 * panel, shows scroll arrows depending on the scroll position, and performs upgrades. Start
 * scrolls to the left end and selects the first item. The click and upgrade handlers rely on that,
 * since they use currentSelectItem without a null check.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UpgradeItemsHandler : MonoBehaviour {

    public ScrollRect scrollRect;
    public Scrollbar scrollBar;
    public Image leftArrow;
    public Image rightArrow;
    public ItemInfoPanelHandler itemInfoPanel;
    public ItemsContentHandler items;
    public UpgradeItemHandler currentSelectItem;
    public ParticleSystem upgradeParticle;
    public AudioSource upgradeSound;
    public AudioSource tapSound;
    public AudioSource unableSound;
    public StarPanelHandelr starPanel;
    void Start()
    {
        ResetScrollRect();
        leftArrow.enabled = false;
        // Both arrows pulse forever, fading to 0 and back every 0.5 s.
        leftArrow.DOFade(0, 0.5f).SetEase(Ease.OutQuart).SetLoops(-1, LoopType.Yoyo).SetAutoKill(true);
        rightArrow.DOFade(0, 0.5f).SetEase(Ease.OutQuart).SetLoops(-1, LoopType.Yoyo).SetAutoKill(true);
    }

    void Update()
    {
        // At the left end only the left arrow is hidden, and at the right end only the right one;
        // any position in between shows both.
        if (scrollBar.value == 0)
        {
            if (leftArrow.enabled)
                leftArrow.enabled = false;
        }
        else if (scrollBar.value == 1)
        {
            if (rightArrow.enabled)
                rightArrow.enabled = false;
        }
        else if (scrollBar.value < 1)
        {
            if (!leftArrow.enabled)
                leftArrow.enabled = true;
            if (!rightArrow.enabled)
                rightArrow.enabled = true;
        }
    }

    void SelectItem(UpgradeItemHandler targetItem)
    {
        currentSelectItem = targetItem;
        itemInfoPanel.SetInfos(targetItem.iconImage, targetItem.index, targetItem.level, targetItem.itemNamWithTranslate, targetItem.infoText, targetItem.currentPrice, targetItem.currentLevelPercent);
        targetItem.Select();
    }

    public void ResetScrollRect()
    {
        if (currentSelectItem)
            currentSelectItem.Deselect();
        scrollRect.horizontalNormalizedPosition = 0;
        SelectItem(items.items[0]);
    }

    public void OnClickItem(UpgradeItemHandler targetItem)
    {
        currentSelectItem.Deselect();
        SelectItem(targetItem);
        tapSound.Play();
    }

    public void UpgradeItem()
    {
        // Refuses when the item is at max level or its price exceeds the gold, and plays the
        // refusal sound instead.
        if (currentSelectItem.isMaxLevel || currentSelectItem.currentPrice > GlobalData.totalGold)
        {
            unableSound.Play();
            return;
        }

        GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_UPGRADE", 100);

        // The rating popup appears only on the first successful upgrade, since the flag is stored
        // before the popup is shown.
        if (!GlobalDataHandler.GetIsRating())
        {
            GlobalDataHandler.SetIsRating(true);
            starPanel.ShowPopup();
        }

        currentSelectItem.Upgrade();

        // Refreshes the panel after Upgrade, because the level, price and percent have all
        // changed.
        itemInfoPanel.SetInfos(currentSelectItem.iconImage, currentSelectItem.index, currentSelectItem.level, currentSelectItem.itemNamWithTranslate, currentSelectItem.infoText, currentSelectItem.currentPrice, currentSelectItem.currentLevelPercent);

        upgradeSound.Play();
    }
}
