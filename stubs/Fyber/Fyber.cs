// Stand-in for the Fyber ads SDK (FyberPlugin, an outside ad service): a request makes a rewarded video available,
// starting it plays it to the end. Like the service, it answers on a later frame (EngineHost.Post). No network.
using System;

namespace FyberPlugin
{
    public class Fyber
    {
        /// <summary>
        /// The app ID and, below, the security token are ignored; the real SDK starts with them.
        /// </summary>
        public static Fyber With(string appId)
        {
            return new Fyber();
        }

        public Fyber WithSecurityToken(string securityToken)
        {
            return this;
        }

        public Settings Start()
        {
            return new Settings();
        }
    }

    public class Settings
    {
    }

    public static class FyberLogger
    {
        static bool enabled;

        public static void EnableLogging(bool enable)
        {
            enabled = enable;
        }

        internal static void Log(string message)
        {
            if (enabled)
                Console.WriteLine("[Fyber] " + message);
        }
    }

    public enum AdFormat
    {
        REWARDED_VIDEO
    }

    public enum AdStatus
    {
        OK
    }

    public class Ad
    {
        public AdFormat AdFormat { get; private set; }

        internal Ad(AdFormat format)
        {
            AdFormat = format;
        }

        // How the viewer closes the next video: watched to the end, unless a test closes it early ("CLOSE_ABORTED").
        public static string closeMessage = "CLOSE_FINISHED";

        // Plays the video.
        public void Start()
        {
            FyberLogger.Log(AdFormat + " playing");
            UnityEngine.EngineHost.Post(() =>
            {
                FyberLogger.Log(AdFormat + " closed: " + closeMessage);
                FyberCallback.RaiseAdFinished(new AdResult(AdStatus.OK, closeMessage, AdFormat));
            });
        }
    }

    public class AdResult
    {
        public AdStatus Status { get; private set; }
        public string Message { get; private set; }
        public AdFormat AdFormat { get; private set; }

        internal AdResult(AdStatus status, string message, AdFormat format)
        {
            Status = status;
            Message = message;
            AdFormat = format;
        }
    }

    public class RequestError
    {
        public string Description { get; private set; }
    }

    public class RewardedVideoRequester
    {
        public static RewardedVideoRequester Create()
        {
            return new RewardedVideoRequester();
        }

        /// <summary>
        /// Every request succeeds with a rewarded video on a later frame, so the AdNotAvailable,
        /// RequestFail and NativeError events are never raised here, while the real service can
        /// answer with no ad or a failed request.
        /// </summary>
        public void Request()
        {
            UnityEngine.EngineHost.Post(() =>
            {
                FyberLogger.Log("REWARDED_VIDEO available");
                FyberCallback.RaiseAdAvailable(new Ad(AdFormat.REWARDED_VIDEO));
            });
        }
    }

    public static class FyberCallback
    {
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<AdResult> AdFinished;
        public static event Action<string> NativeError;

        internal static void RaiseAdAvailable(Ad ad)
        {
            if (AdAvailable != null)
                AdAvailable(ad);
        }

        internal static void RaiseAdFinished(AdResult result)
        {
            if (AdFinished != null)
                AdFinished(result);
        }
    }
}
