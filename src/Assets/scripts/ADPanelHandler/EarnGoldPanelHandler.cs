/*
 * Runs the end-of-stage gold reward panel. ShowResult resets everything through HideResult, fades
 * the background in, widens the gold bar, and counts the label from 0 up to
 * GlobalData.goldUI.goldNum. When the count finishes, OnCompleteShowResult brings in the ad and
 * no-ad buttons and clears isClicked, which unlocks both click handlers. Either button sets
 * isClicked again, so only one choice is taken per showing. The panel then slides out, and the
 * background fade's completion calls HideResult.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EarnGoldPanelHandler : MonoBehaviour
{
    public EarnCoinParticleHandler coinParticle;
    public RectTransform goldRect;
    public RectTransform adRect;
    public RectTransform noRect;

    public GameObject disable;
    public Image adClickImage;
    public Image noADClickImage;
    public Image bg;

    public Text goldText;
    public AudioSource goldSound;

    public AudioSource scoreCountSound;
    /// <summary>
    /// Resting Y positions are read in Awake before HideResult moves the buttons to y=0; the
    /// buttons tween back to these values.
    /// </summary>
    private float goldRectOriY;

    private float oriAlpha = 0.2f;
    private float adRectOriY;

    private float noRectOriY;

    /// <summary>
    /// Starts true so button presses are ignored until the first count-up finishes.
    /// </summary>
    private bool isClicked = true;
    private float curremtWidth;

    /// <summary>
    /// Value driven by the count-up tween; SetRect copies it into goldText on every update.
    /// </summary>
    private int tweenInt;

    private void Awake()
    {
        // These reads must come before HideResult below, which moves adRect and noRect to y=0 and
        // would lose their layout positions.
        adRectOriY = adRect.localPosition.y;
        noRectOriY = noRect.localPosition.y;
        goldRectOriY = goldRect.localPosition.y;

        Debug.Log("ADHandler.earnGoldPanel : " + ADHandler.earnGoldPanel);

        Debug.Log("is earnGoldPanel same: " + ( ADHandler.earnGoldPanel == this ) );

        HideResult();
    }

    public void HideResult()
    {
        goldRect.gameObject.SetActive(false);
        adRect.gameObject.SetActive(false);
        noRect.gameObject.SetActive(false);
        bg.gameObject.SetActive(false);

        // A zero-duration tween collapses the bar width to 0 so ShowResult can grow it again.
        goldRect.DOSizeDelta(new Vector2(0, goldRect.sizeDelta.y), 0);

        goldText.text = "0";
        tweenInt = 0;

        curremtWidth = 0;

        // Buttons are parked at y=0 so OnCompleteShowResult can slide them back out to their
        // captured positions.
        adRect.localPosition = new Vector2(adRect.localPosition.x, 0);
        noRect.localPosition = new Vector2(noRect.localPosition.x, 0);
    }

    public void ShowResult()
    {
        HideResult();

        bg.gameObject.SetActive(true);
        goldRect.gameObject.SetActive(true);
        goldRect.localPosition = new Vector2(0, 0);

        // Sets alpha to 0 before the delayed fade to 0.8, so the fade always starts from
        // transparent.
        bg.DOFade(0, 0);
        bg.DOFade(0.8f, 0.3f).SetDelay(0.5f);

        goldText.text = "0";
        scoreCountSound.Play();
        goldRect.DOSizeDelta(new Vector2(300, goldRect.sizeDelta.y), 0.5f)
            .SetEase(Ease.OutBack)
            .SetDelay(0.5f);

        // Counts over 1 second after the same 0.5 s delay as the bar, e.g. a goldNum of 120 shows
        // roughly 0, 30, 60, 90 and 120 as the seconds pass.
        DOTween.To(() => tweenInt, x => tweenInt = x, GlobalData.goldUI.goldNum, 1)
            .SetEase(Ease.Linear)
            .SetDelay(0.5f)
            .OnUpdate(SetRect)
            .OnComplete(OnCompleteShowResult);


        // The disable object is shown whenever no reward ad is ready.
        if ( ADHandler.isADReady == true )
        {
            disable.SetActive(false);
        }
        else
        {
            disable.SetActive(true);
        }
    }

    /// <summary>
    /// Each button grows from zero height while moving from y=0 back to its resting Y. The ad
    /// button starts 0.2 s after the no-ad button.
    /// </summary>
    private void OnCompleteShowResult()
    {
        adRect.gameObject.SetActive(true);
        noRect.gameObject.SetActive(true);
        adRect.localScale = new Vector2(adRect.localScale.x, 0);
        noRect.localScale = new Vector2(noRect.localScale.x, 0);
        adRect.DOScaleY(1, 0.3f)
            .SetEase(Ease.OutQuart)
            .SetDelay(0.2f);

        noRect.DOScaleY(1, 0.3f)
            .SetEase(Ease.OutQuart);

        adRect.DOLocalMoveY(adRectOriY, 0.3f)
            .SetEase(Ease.OutQuart)
            .SetDelay(0.2f);

        noRect.DOLocalMoveY(noRectOriY, 0.3f)
            .SetEase(Ease.OutQuart);

        goldRect.DOLocalMoveY(goldRectOriY, 0.3f);
        // Clicks are accepted only from here on.
        isClicked = false;
        scoreCountSound.Stop();
    }

    private void SetRect()
    {
        goldText.text = tweenInt.ToString();
    }

    public void OnNoADClick()
    {
        if ( isClicked == true )
        {
            return;
        }

        isClicked = true;
        // Banks the single amount, passing the gold count negated.
        GlobalDataHandler.SubtractTotalGold(-GlobalData.goldUI.goldNum);
        SwayAnalystic.StageReward(false, GlobalData.goldUI.goldNum);

        goldRect.DOLocalMoveY(600, 0.8f)
            .SetEase(Ease.InQuart)
            .SetDelay(0.2f);

        noRect.DOLocalMoveY(-600, 0.8f)
            .SetEase(Ease.InQuart)
            .SetDelay(0.2f);

        adRect.DOLocalMoveY(-600, 0.3f)
            .SetEase(Ease.InQuart);

        // The 1-second background fade outlasts the button slides (0.2 s delay plus 0.8 s), so
        // HideResult runs after everything has left the screen.
        bg.DOFade(0, 1).SetEase(Ease.InSine).OnComplete(OnClickComplete);

        noADClickImage.DOFade(0.6f, 0.1f).SetLoops(2, LoopType.Yoyo);
        goldSound.Play();
        coinParticle.SetParticleNum(5);
    }

    private void OnClickComplete()
    {
        HideResult();
    }

    public void OnADClick()
    {
        if ( isClicked == true )
        {
            return;
        }

        isClicked = true;
        adClickImage.DOFade(0.6f, 0.1f).SetLoops(2, LoopType.Yoyo);
        // Only requests the ad. The payout happens in OnCompleteShowAD.
        ADHandler.ShowRewardAd(true);
    }

    /// <summary>
    /// Settles the ad choice. When isBreakAD is false, twice the gold is banked. For example, a
    /// goldNum of 50 gives goldUINum -100, and 100 is shown and reported. When isBreakAD is true,
    /// it takes the same single-amount path as OnNoADClick, without the coin burst.
    /// </summary>
    public void OnCompleteShowAD(bool isBreakAD=false)
    {
     
        int goldUINum = -( GlobalData.goldUI.goldNum * 2 );


        Debug.Log( "4444444444444444444444444444444444444444444444444 : " + isBreakAD);

        if ( isBreakAD == false )
        {
            GlobalDataHandler.SubtractTotalGold( goldUINum );
            SwayAnalystic.StageReward(true, -goldUINum);
            SwayAnalystic.GoldReward();
            goldText.DOText( ( -goldUINum ).ToString(), 0.5f, true, ScrambleMode.Numerals );

            if(goldSound!=null)
            {
                goldSound.Play();
            }
           

            // The 100-particle burst only starts after the ad button has finished sliding away.
            adRect.DOLocalMoveY(-600f, 0.3f).SetEase( Ease.InQuart ).OnComplete( OnCompleteShowADMotion );
        }else
        {
            GlobalDataHandler.SubtractTotalGold( -GlobalData.goldUI.goldNum );
            SwayAnalystic.StageReward(false, GlobalData.goldUI.goldNum);
            adRect.DOLocalMoveY(-600f, 0.3f).SetEase( Ease.InQuart );
        }

        goldRect.DOLocalMoveY(600, 0.8f).SetEase( Ease.InQuart ).SetDelay(0.2f);
        noRect.DOLocalMoveY(-600, 0.8f).SetEase( Ease.InQuart ).SetDelay(0.2f);
      
        bg.DOFade(0, 1).SetEase( Ease.InSine ).OnComplete( OnClickComplete );
        Debug.Log("55555555555555555555555555555555555 : " + Time.timeScale);
   
        Debug.Log("ADHandler.earnGoldPanel : " + ADHandler.earnGoldPanel);

        Debug.Log("is earnGoldPanel same: " + ( ADHandler.earnGoldPanel == this ) );

    }

    private void OnCompleteShowADMotion()
    {
        coinParticle.SetParticleNum( 100 );
    }
}
