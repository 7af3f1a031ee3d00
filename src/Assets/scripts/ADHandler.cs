/*
 * Wraps the Fyber rewarded-video SDK in static state. Init starts the SDK once, hooks its
 * callbacks and schedules the first request, and the callbacks keep one held video ad plus the
 * isADReady flag. A missing or failed fill schedules a retry five seconds later through a DOTween
 * delay tagged "ADRequestTween". After the second miss in a row RequestAD stops retrying, until
 * ForecedRequestAD resets the counter or a finished video asks again. ShowRewardAd pauses time,
 * mutes audio and plays the held ad; HandleOnVideoFinished restores both, reports the outcome to
 * the item-info or earn-gold panel and requests the next ad.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using FyberPlugin;

public class ADHandler : MonoBehaviour {

    /// <summary>
    /// The ad callbacks call into these panels without null checks, so they must be assigned before
    /// any callback can arrive.
    /// </summary>
    public static ItemInfoPanelHandler itemInfoPanel;
    public static EarnGoldPanelHandler earnGoldPanel;
    /// <summary>
    /// Set to true by an availability callback and back to false when ShowRewardAd starts the ad;
    /// while it is true, RequestAD sends nothing.
    /// </summary>
    public static bool isADReady;
    /// <summary>
    /// Counts misses since the last fill or forced request; RequestAD clamps it back to 1 once it
    /// passes 1.
    /// </summary>
    public static int adRequestCountNum;

    private static bool isInit;
    private static System.Timers.Timer timer;
    /// <summary>
    /// Remembers which flow asked for the ad, so HandleOnVideoFinished knows which panel to notify.
    /// </summary>
    static bool isGameEndAD;
    static string fyberId = "YOUR_FYBER_APP_ID";

    private static FyberPlugin.Ad rewardedVideoAD;

    /// <summary>
    /// Written by the delay tweens, which animate it from 0 to 0.
    /// </summary>
    static float countNum;

    public static void Init()
    {
        // Starting the SDK and subscribing happen only once; a second subscription would run every
        // handler twice per event.
        if (isInit)
        {
            return;
        }

        isInit = true;

        Settings initSettings = Fyber.With(fyberId)
                 .WithSecurityToken("YOUR_FYBER_SECURITY_TOKEN")
                 .Start();
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.RequestFail += OnRequestFail;
        FyberCallback.AdFinished += HandleOnVideoFinished;
        FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;

        FyberLogger.EnableLogging(true);
        
        //광고 타이머
        DOTween.Kill("ADRequestTween");
        // A tween from 0 to 0 acts as a plain one-second timer whose completion sends the first
        // request; killing by id first leaves at most one timer pending.
        DOTween.To(x => countNum = x, 0, 0, 1.0f).SetId("ADRequestTween").OnComplete(RequestAD);
    }

    static void OnAdAvailable(Ad ad)
    {
        // Only a rewarded video is stored, but the ready flag and the panel notification happen
        // for any format.
        switch (ad.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAD = ad;
                break;
            default:
                break;
        }

        isADReady = true;
        adRequestCountNum = 0;
        itemInfoPanel.OnRewardADReady();
        Debug.Log("OnAdAvailable");
    }

    static void OnAdNotAvailable(AdFormat adFormat)
    {
        switch (adFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                rewardedVideoAD = null;
                break;
            default:
                break;
        }

        Debug.Log("OnAdNotAvailable" + adFormat);
        adRequestCountNum++;

        //광고 타이머
        DOTween.Kill("ADRequestTween");
        DOTween.To(x => countNum = x, 0, 0, 5.0f).SetId("ADRequestTween").OnComplete(RequestAD);
    }

    static void OnRequestFail(RequestError error)
    {
        Debug.Log("OnRequestError: " + error.Description);
        adRequestCountNum++;

        //광고 타이머
        DOTween.Kill("ADRequestTween");
        DOTween.To(x => countNum = x, 0, 0, 5.0f).SetId("ADRequestTween").OnComplete(RequestAD);
    }

    static public void OnNativeExceptionReceivedFromSDK(string message)
    {
        Debug.Log("OnNativeExceptionReceivedFromSDK : " + message);
    }

    private static void onAdStartedEvent()
    {
        Debug.Log("OnCompleteByOutSide");
        OnCompleteByOutSide();
    }

    /// <summary>
    /// Time and audio are paused before the held ad is checked; the reference is cleared after
    /// Start so the same ad is not started twice.
    /// </summary>
    public static void ShowRewardAd(bool isGameEnd=false)
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;

        if (rewardedVideoAD != null)
        {
            isADReady = false;
            rewardedVideoAD.Start();
            rewardedVideoAD = null;
        }
        isGameEndAD = isGameEnd;
    }


    public static void CheckRewardAds()
    {
        if (isADReady)
        {
            itemInfoPanel.OnRewardADReady();
        }
    }


    private static void HandleOnVideoFinished(AdResult result)
    {
        Time.timeScale = 1;

        if (GlobalData.soundEnabled)
        {
            AudioListener.volume = 1;
        }

        switch (result.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                Debug.Log("rewarded video closed with result: " + result.Status + "and message: " + result.Message);
                break;
            default:
                break;
        }

        // The message "CLOSE_FINISHED" maps to false and any other message to true; for game-end
        // ads the earn-gold panel gets that value and the item panel always gets true.
        if (isGameEndAD)
        {
            if (result.Message == "CLOSE_FINISHED")
            {
                earnGoldPanel.OnCompleteShowAD(false);
            }
            else
            {
                earnGoldPanel.OnCompleteShowAD(true);
            }
            itemInfoPanel.OnRewardADComplete(true);
        }
        else
        {
            if (result.Message == "CLOSE_FINISHED")
            {
                itemInfoPanel.OnRewardADComplete(false);
            }
            else
            {
                itemInfoPanel.OnRewardADComplete(true);
            }
        }


        //광고 타이머
        DOTween.Kill("ADRequestTween");
        // Cancels any pending retry timer and asks for the next video at once, still subject to
        // RequestAD's count and readiness checks.
        RequestAD();
    }


    public static void OnCompleteByOutSide()
    {
        Time.timeScale = 1;

        if (GlobalData.soundEnabled)
        {
            AudioListener.volume = 1;
        }

        itemInfoPanel.OnRewardADComplete(true);
    }

    private static void OnFailedAD()
    {
        Debug.Log("I swear this has never happened to me before");
        Time.timeScale = 1;
        if (GlobalData.soundEnabled)
        {
            AudioListener.volume = 1;
        }
    }

    private static void OnSkippedAD()
    {
        Debug.Log("Ad skipped. Son, I am dissapointed in you");
        Time.timeScale = 1;

        if (GlobalData.soundEnabled)
        {
            AudioListener.volume = 1;
        }

        if (isGameEndAD)
        {
            earnGoldPanel.OnCompleteShowAD(false);
        }
        else
        {
            itemInfoPanel.OnRewardADComplete(false);
        }
    }

    private static void OnAD()
    {
        Debug.Log("Ad Finished. Rewarding player...");

        Time.timeScale = 1;

        if (GlobalData.soundEnabled)
        {
            AudioListener.volume = 1;
        }

        if (isGameEndAD)
        {
            earnGoldPanel.OnCompleteShowAD(false);
        }
        else
        {
            itemInfoPanel.OnRewardADComplete(false);
        }
    }

    public static void ForecedRequestAD()
    {
        adRequestCountNum = 0;
        RequestAD();
    }

    private static void RequestAD()
    {
        // Example: after two misses the count is 2, so it drops to 1 and nothing is scheduled; a
        // later call with the count at 1 gets through and sends a request.
        if(adRequestCountNum>1)
        {
            adRequestCountNum = 1;
            return;
        }

        if (isADReady)
            return;
        FyberPlugin.RewardedVideoRequester.Create().Request();
    }
}
