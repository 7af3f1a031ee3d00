/*
 * Shows an upgrade price on a button, keeps the price block centred as the text width changes, and
 * dims the text and gold icon when the player's gold is below the price. SetPrice is the entry
 * point.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UpgradeButtonHandler : MonoBehaviour {
    public RectTransform priceRect;
    public Text UpgradeText;
    public Text priceText;
    public Image goldIcon;
    public TotalGoldHandler totalGoldHandler;
    public Button touchArea;

    // Use this for initialization
    void Awake () {
        SetPriceRectPosition();
    }

    private void SetPriceRectPosition()
    {
        // Shifts the block left by half the text's preferred width, plus a 9-unit offset: a price
        // 60 units wide puts it at x = -21.
        priceRect.anchoredPosition = new Vector2(-(priceText.preferredWidth / 2) + 9, priceRect.anchoredPosition.y);
    }

    void SetTotalGoldRectPosition ()
    {

    }

    void Active()
    {
        Color defaultColor = Color.white;
        defaultColor.a = 1f;
        UpgradeText.color = goldIcon.color = priceText.color = defaultColor;
    }

    void Deactive()
    {
        Color defaultColor = Color.white;
        defaultColor.a = 0.2f;
        UpgradeText.color = goldIcon.color = priceText.color = defaultColor;
    }

    public void SetPrice(int value)
    {
        priceText.text = value.ToString();
        SetPriceRectPosition();
        // A price equal to total gold counts as affordable; affordable draws at alpha 1, otherwise
        // at 0.2.
        if (value <= GlobalData.totalGold)
        {
            Active();
        }
        else
        {
            Deactive();
        }
    }
}
