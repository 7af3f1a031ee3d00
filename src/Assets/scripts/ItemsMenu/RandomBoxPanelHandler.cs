/*
 * Runs the random-reward box sequence. ShowRandomBox fades a dim overlay in to half opacity and
 * pops the basket in. A tap on the unopened box, when no tween is running, starts a chain of
 * growing shakes with a drum roll. The lid then pops, one random item is revealed, and the reward
 * for that item's index is granted. When the closing animation ends, SetReady hides everything and
 * restores the lid, scales and counters so the box can run again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class RandomBoxPanelHandler : MonoBehaviour {
    public RectTransform rect;
    public RectTransform basket;
    public RectTransform itemsRect;

    public RectTransform box;
    public RectTransform boxTop;
    public RectTransform boxBottom;
    public RectTransform boxMiddle;
    public Image deemd;
    public RectTransform[] items;
    public AudioSource drumRoll;

    /// <summary>
    /// Lid's resting local y, captured in Awake so SetReady can return the lid after OpenBox lifts
    /// it to 34.
    /// </summary>
    float boxTopOriY;
    int shakeNum = 5;

    /// <summary>
    /// Index chosen in OpenBox; OnCompleteOpenBox maps 0 to 2 to start items and 3 to 2000 gold,
    /// and any other index grants nothing.
    /// </summary>
    int randomItemNum;

    bool isTween = false;
    bool isOpenBox = false;
	// Use this for initialization
	void Awake () {
        boxTopOriY = boxTop.localPosition.y;
        SetReady();
    }

    public void SetReady ()
    {
        deemd.gameObject.SetActive(false);
        rect.gameObject.SetActive(false);
        itemsRect.gameObject.SetActive(false);
        box.localScale = new Vector2(1, 1);
        for (int i = 0; i < items.Length; i ++)
        {
            items[i].gameObject.SetActive(false);
        }
        basket.localScale = new Vector2(0, 0);
        shakeNum = 0;
        isTween = false;
        isOpenBox = false;
        randomItemNum = 0;
        boxTop.localPosition = new Vector2(boxTop.localPosition.x, boxTopOriY);
        boxTop.localScale = new Vector2(1, 1);
    }

    public void ShowRandomBox()
    {
        // The zero-duration fade first sets alpha to 0, so the overlay fades in from transparent
        // rather than from its previous alpha.
        deemd.DOFade(0, 0);
        deemd.gameObject.SetActive(true);
        deemd.DOFade(0.5f, 0.3f);
        rect.gameObject.SetActive(true);
        basket.DOScale(1f, 0.3f).SetEase(Ease.OutBack);
    }

    public void OnClickBox()
    {
        if (isTween) {
            return;
        }
        if (!isOpenBox)
        {
            ShakeRandomBox();
            drumRoll.Play();
            
        }
    }

    void ShakeRandomBox ()
    {
        isTween = true;
        // Each shake's OnComplete calls this method again. shakeNum runs from 0 (set in SetReady)
        // to 20, so there are 20 shakes with strength 0.5, 1.0, up to 10.0 before the box opens.
        if(shakeNum == 20)
        {
            OpenBox();
            return;
        }
        else
        {
            box.DOShakePosition(0.1f ,0.5f * (shakeNum + 1), 10, 90, false).SetEase(Ease.InQuart).OnComplete(ShakeRandomBox);
            shakeNum++;
        }
    }

    void OpenBox()
    {
        boxTop.DOLocalMoveY(34, 1f).SetEase(Ease.OutBounce);
        boxTop.DOScaleY(0.5f, 1).SetEase(Ease.OutBounce);
        box.DOShakeScale(1, 0.5f ,10 ,90);
        // The integer overload excludes the upper bound, so the index is 0 to items.Length - 1.
        randomItemNum = Random.Range(0, items.Length);
        for(int i = 0; i < items.Length; i ++)
        {
            items[randomItemNum].gameObject.SetActive(true);
        }
        items[randomItemNum].localScale = new Vector2(0, 0);
        itemsRect.gameObject.SetActive(true);
        items[randomItemNum].DOScale(1, 1f).SetDelay(0.5f).SetEase(Ease.OutElastic);
        // The 1 s delay lets the item pop (delayed 0.5 s) show first; the end of this shrink
        // grants the reward.
        box.DOScale(0, 0.5f).SetDelay(1).SetEase(Ease.InQuart).OnComplete(OnCompleteOpenBox);
    }

    void OnCompleteOpenBox()
    {
        if(randomItemNum == 0)
        {
            GlobalData.menu.startItemsPanel.EarnItem(0);
        }else if(randomItemNum == 1)
        {
            GlobalData.menu.startItemsPanel.EarnItem(1);
        }else if(randomItemNum == 2)
        {
            GlobalData.menu.startItemsPanel.EarnItem(2);
        }else if(randomItemNum == 3)
        {
            GlobalDataHandler.AddTotalGold(2000);
            GlobalData.menu.uiPanel.totalGoldHandler.SetTotalGold();
            SwayAnalystic.ChangeGold(2000);
        }
        CloseBox();
    }

    void CloseBox()
    {
        deemd.DOFade(0, 0.5f).SetEase(Ease.InQuart);
        basket.DOScale(0, 0.5f).SetEase(Ease.InBack).OnComplete(OnCompleteCloseBox);
    }

    void OnCompleteCloseBox ()
    {
        isTween = false;
        isOpenBox = true;
        items[randomItemNum].gameObject.SetActive(false);
        SetReady();
    }
}
