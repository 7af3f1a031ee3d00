/*
 * Lays out the upgrade item children side by side in a horizontal strip, sizes the strip to fit
 * them, and loads each item's data by index. Awake collects the items, inactive ones included,
 * positions them, sizes the content and then calls InitItemData.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ItemsContentHandler : MonoBehaviour {

    public  RectTransform rectTransform;
    public  UpgradeItemHandler[] items;

    int upgradeIconSize = 133;
    int interval = 5;
    // Use this for initialization
    void Awake()
    {
        items = rectTransform.GetComponentsInChildren<UpgradeItemHandler>(true);
        setDefaultPosition();
        // Each slot is 138 wide, and gaps fall only between slots: 4 items give 138 * 4 - 5 = 547.
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (upgradeIconSize  + interval) * items.Length - interval);
        InitItemData ();
    }

    void setDefaultPosition()
    {
        for (int i = 0; i < items.Length; i ++)
        {
            // Positions are centred on the strip's middle using integer halves (66 and 2). With 4
            // items, item 0 sits at 0 - 276 + 68 = -208 and item 3 at 414 - 276 + 68 = 206.
            items[i].rectTransform.anchoredPosition = new Vector2((upgradeIconSize + interval) * i
                - ((upgradeIconSize + interval) * (items.Length / 2)) + upgradeIconSize / 2 + interval / 2, 0);
            items[i].index = i;
        }
    }

    public bool CheckBuyableItems()
    {
        bool isResult = false;
        // Checks every item rather than stopping at the first buyable one.
        for (int i = 0; i < items.Length; i ++)
        {
            if (items[i].CheckBuyableItem())
            {
                isResult = true;
            }
        }
        return isResult;
    }

    public void InitItemData()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetData(UpgradeDataHandler.GetUpgradeItemData(i));
        }
    }
}
