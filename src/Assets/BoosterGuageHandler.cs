/*
 * Shows a vertical fill gauge: it resizes a mask and shifts both the mask and an icon so the fill
 * grows from a fixed bottom edge. The icon is fully opaque only when the gauge is exactly full.
 * Awake records the mask's full height and starting positions, which every SetGuage call relies
 * on, and then sets the gauge to full.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterGuageHandler : MonoBehaviour {

    public RectTransform mask;
    public Image icon;
    public RectTransform rectTransform;

    float totalHeight;

    float maskOriY;
    float iconOriY;
    bool isActive = false;
    void Awake()
    {
        totalHeight = mask.sizeDelta.y;
        maskOriY = mask.anchoredPosition.y;
        iconOriY = icon.rectTransform.anchoredPosition.y;
        SetGuage(1);
    }

    /// <summary>
    /// A percent of 1 means full. For example, with a height of 100 and a percent of 0.4, the mask
    /// becomes 40 high and moves down 30, and the icon moves up 30.
    /// </summary>
    public void SetGuage(float percent)
    {
        mask.sizeDelta = new Vector2(mask.sizeDelta.x, totalHeight*percent);
        mask.anchoredPosition = new Vector2(mask.anchoredPosition.x, maskOriY - totalHeight / 2 + mask.sizeDelta.y / 2);
        icon.rectTransform.anchoredPosition = new Vector2(icon.rectTransform.anchoredPosition.x, iconOriY + totalHeight/2 - mask.sizeDelta.y / 2);

        if (percent != 1 && isActive)
        {
            isActive = false;
            icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 0.3f);
        }
        else if (percent == 1 && !isActive)
        {
            isActive = true;
            icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 1);
        }
    }
}
