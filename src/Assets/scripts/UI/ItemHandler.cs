/*
 * Controls one shop upgrade card. It shows the level, remaining-level gauge and price, plays the
 * upgrade feedback, slides an info panel in and out, and hides its content while scrolled
 * off-screen. Clicks are ignored while isDrag is set, so that a scroll drag does not count as a
 * press. SetLevel is the single place that refreshes the level, gauge and price, and both Awake
 * and Upgrade use it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ItemHandler : MonoBehaviour {
    public GameObject forVisibleContent;
    public RectTransform info;
    public float itemIndex;
	public int indexPrice;
    public int maxLevel;

    public int level;
    public RectTransform guage;
    public Image upgradeButtonBG;
    public Text levelText;
    public Text priceText;
    public ParticleSystem upgradeParticle;
    
    public float rectScaleX;

    public bool isDrag;

    private bool isInfo;
    private bool isVisible = true;
    private RectTransform rectTransform;

    private Color32 oriColor;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        oriColor = upgradeButtonBG.color;
        info.gameObject.SetActive(false);
        SetLevel(level);
    }

    // Update is called once per frame
    void Update () {
        // Content is hidden once the card's world x reaches ±11.1 times rectScaleX. The isVisible
        // checks make SetActive run only when the state changes, not every frame.
        if (rectTransform.position.x >= 11.1f * rectScaleX 
            || rectTransform.position.x <= -11.1f * rectScaleX)
        { 
            if (isVisible == true)
            {
                AllSetVisible(false);
            }
        }
        else if (rectTransform.position.x < 11.1f * rectScaleX 
            && rectTransform.position.x > -11.1f * rectScaleX)
        {
            if (isVisible == false) {
                AllSetVisible(true);
            }
        }
    }

    public void OnClickUpgrade()
    {
        // A card already at maxLevel cannot be upgraded further.
        if (level == maxLevel || isDrag)
        {
            return;
        }
        Upgrade();
    }

    public void OnClickItemInfo()
    {
        if (isDrag)
        {
            return;
        }

        // The tween id includes itemIndex, so killing one card's info tween leaves the other
        // cards' tweens alone. The panel opens by moving to local y 0. It closes by moving to 208
        // and is only deactivated once that move completes.
        float animationTime = 0.3f;
        if (isInfo == false)
        {
            info.gameObject.SetActive(true);
            DOTween.Kill("showInfo" + itemIndex);
            info.DOLocalMoveY(0, animationTime).SetId("showInfo" + itemIndex);
            isInfo = true;
        }
        else
        {
            DOTween.Kill("showInfo" + itemIndex);
            info.DOLocalMoveY(208, animationTime).OnComplete(() =>
            {
                OnInfoMotionEnd();
            }).SetId("showInfo" + itemIndex);
            isInfo = false;
        }
    }

    /// <summary>
    /// set level value
    /// </summary>
    /// <param name="value"> value should be build in range [0, maxlevel] </param>
    public void SetLevel(int value)
    {
        // The gauge width shrinks as the level rises. With maxLevel 5 and value 2, the scale x is
        // 0.6 and the price text shows 2 times indexPrice.
        guage.transform.localScale = new Vector3((1f - (float)value / (float)maxLevel), 1, 1);
        levelText.text = value.ToString();
        priceText.text = (indexPrice * value).ToString();
        level = value;
    }

    #region layout for tween
    void OnInfoMotionEnd()
    {
        info.gameObject.SetActive(false);
    }

    void Upgrade()
    {
        float upgradeTime = 0.5f;
        // The card shrinks to 0.95 over the first fifth of 0.5s (0.1s) and then returns to 1 over
        // the remaining 0.4s.
        rectTransform.DOScale(0.95f, upgradeTime / 5);
        rectTransform.DOScale(1, upgradeTime - upgradeTime / 5).SetDelay(upgradeTime / 5);

        // Each color channel is brightened by 100, capped at 255, and then tweened back to the
        // saved color over 0.5s to make a flash.
        upgradeButtonBG.color = new Color32((byte)Mathf.Min(oriColor.r + 100, 255), (byte)Mathf.Min(oriColor.g + 100, 255), (byte)Mathf.Min(oriColor.b + 100, 255), 255);
        DOTween.To(() => upgradeButtonBG.color, x => upgradeButtonBG.color = x, oriColor, upgradeTime).SetEase(Ease.OutCubic);


        level++;
        SetLevel(level);
        // The particle is moved 2 units below the card and cleared before Play, so a rapid second
        // upgrade restarts the effect instead of stacking it.
        upgradeParticle.transform.position = new Vector3(rectTransform.position.x, rectTransform.position.y - 2, upgradeParticle.transform.position.z);
        upgradeParticle.Clear();
        upgradeParticle.Play();
    }

    private void AllSetVisible(bool value)
    {
        isVisible = value;
        forVisibleContent.SetActive(value);
    }
    #endregion
}
