/*
 * Fills an item detail panel with an item's icon, price, level, name, description and level gauge,
 * and animates a rewarded-ad button in and out. Awake records the ad button's resting x, then
 * hides the button by squashing its x scale to 0 and shifting it 50 units left. OnRewardADReady
 * slides the button back and arms isReward. ShowRewardAD uses that flag once to request the ad.
 * OnRewardADComplete hides the button again and, unless isFromOutside is true, opens the random
 * box panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ItemInfoPanelHandler : MonoBehaviour {
    public RectTransform guageValue;
    public Text itemInfoText;
    public Text levelText;
    public Text itemName;
    public Image itemIconImage;
    public UpgradeButtonHandler upgradeButton;
    public UpgradeADButtonHandler adButton;
    public RandomBoxPanelHandler randomBox;
    public AudioClip[] rewardSounds;

    /// <summary>
    /// Resting local x of the ad button, read in Awake before the button is moved; the show and
    /// hide tweens target this value and this value minus 50.
    /// </summary>
    float oriX;

    /// <summary>
    /// Set when an ad is reported ready and cleared by the first ShowRewardAD, so repeated taps
    /// request one ad only.
    /// </summary>
    bool isReward = false;
	// Use this for initialization
	void Awake () {
        oriX = adButton.rect.localPosition.x;
        randomBox.rect.localPosition = new Vector2(800, 0);
        adButton.rect.localScale = new Vector2(0f, 1f);
        adButton.rect.localPosition = new Vector2(oriX - 50, adButton.rect.localPosition.y);
        ADHandler.itemInfoPanel = this;
    }

    private void Start()
    {
        ADHandler.itemInfoPanel = this;

    }

    public void SetInfos (Image targetImage, int index,int level, string name, string infoText, int price, float levelPercent)
    {
        itemIconImage.sprite = targetImage.sprite;
        upgradeButton.SetPrice(price);
        levelText.text = level.ToString();
        itemInfoText.text = infoText;
        itemName.text = name;
        guageValue.localScale = new Vector3(levelPercent, 1, 1);
        ADHandler.itemInfoPanel = this;
    }

    public void ShowRewardADButton()
    {
    }

    public void OnRewardADComplete(bool isFromOutside = false)
    {
        // Passing true to SetUpdate makes these tweens ignore Time.timeScale, so the button still
        // animates while the game is paused.
        adButton.rect.DOScaleX(0, 0.3f).SetEase(Ease.InBack).SetUpdate(UpdateType.Normal, true);
        adButton.rect.DOLocalMoveX(oriX - 50, 0.3f).SetEase(Ease.InBack).SetUpdate(UpdateType.Normal, true).OnComplete(() =>
        {
            OnCompleteRewardMotion(isFromOutside);
        });
    }
    void OnCompleteRewardMotion (bool isFromOutside = false)
    {
        if (isFromOutside)
        {
            return;
        }
        randomBox.ShowRandomBox();
    }

    public void OnRewardADReady()
    {
        Debug.Log("rewardedVideoZone 2");
        ADHandler.itemInfoPanel = this;
        isReward = true;
        adButton.rect.DOScaleX(1, 0.5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
        adButton.rect.DOLocalMoveX(oriX , 0.5f).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true);
    }

    public void ShowRewardAD()
    {
        if (isReward) {
            isReward = false;
            Debug.Log("rewardedVideoZone 3");
            ADHandler.ShowRewardAd(false);
            SwayAnalystic.ItemReward();
        }
    }
}
