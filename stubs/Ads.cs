// Stand-ins for the three ad SDKs (Unity Ads, the AdMob plug-in, Chartboost): no ad is shown, each
// call is logged. Unity Ads reports Finished once initialised and Failed before; a test may set
// the result that the next rewarded Show reports.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized, isSupported = true, testMode;
        public static ShowResult? nextResult;

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Debug.Log("Unity Ads: initialised " + gameId);
        }

        public static bool IsReady() => isInitialized;
        public static void Show(string zone) => Debug.Log("Unity Ads: show " + zone);

        public static void Show(string zone, ShowOptions options)
        {
            var result = nextResult ?? (isInitialized ? ShowResult.Finished : ShowResult.Failed);
            nextResult = null;
            Debug.Log($"Unity Ads: show {zone}: {result}");
            // In this stub the callback runs at once, inside Show, unlike Unity Ads, which reports
            // only after the ad closes.
            options.resultCallback(result);
        }
    }
}

namespace admob
{
    public enum AdSize { Banner }
    public enum AdPosition { TOP_CENTER }

    public class Admob
    {
        static Admob instance;
        bool interstitialReady;

        public static Admob Instance() => instance ??= new Admob();
        public void initAdmob(string bannerId, string interstitialId) => Debug.Log("AdMob: init " + bannerId);
        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string name) => Debug.Log($"AdMob: banner {size} at {position}");
        public bool isInterstitialReady() => interstitialReady;

        public void loadInterstitial()
        {
            interstitialReady = true;
            Debug.Log("AdMob: interstitial loaded");
        }

        public void showInterstitial()
        {
            interstitialReady = false;
            Debug.Log("AdMob: interstitial shown");
        }
    }
}

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) => Debug.Log("Chartboost: interstitial at " + location);
    }
}
