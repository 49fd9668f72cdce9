// Stand-in for the ad network (HyperCasual.Ads): no ads are fetched or shown. An ad is ready after
// Init or preloadAd, showing one uses it up, and a simulated viewer closes interstitials (close,
// then dismiss) and watches rewarded videos to the end (complete, then dismiss) unless WatchToEnd
// is switched off.
using System;

namespace HyperCasual.Ads
{
    public class TTAdShowListener
    {
        public Action<string> onCloseListener;
        public Action<string> onDissmissListener;
        public Action<string> onCompleteListener;
        public Action<string, string> onErrorListener;
    }

    public class AdManager
    {
        public static AdManager Instance { get; internal set; } = new AdManager();

        bool ready;
        DateTime lastInterstitial = DateTime.MinValue;

        /// <summary>Whether the viewer watches a rewarded video to the end.</summary>
        public bool WatchToEnd { get; set; } = true;
        public int ShownCount { get; private set; }

        public void Init() => preloadAd();

        public void preloadAd() => ready = true;

        public bool canShowAd(string key) => ready;

        public void ShowInterstitialWithKey(string key, TTAdShowListener listener)
        {
            (ready, ShownCount) = (false, ShownCount + 1);
            listener.onCloseListener?.Invoke(key);
            listener.onDissmissListener?.Invoke(key);
        }

        public void ShowRewardBasedVideoWithKey(string key, TTAdShowListener listener)
        {
            (ready, ShownCount) = (false, ShownCount + 1);
            if (WatchToEnd) listener.onCompleteListener?.Invoke(key);
            listener.onDissmissListener?.Invoke(key);
        }

        public TimeSpan GetTimeSpanFromLastInterstitial() => DateTime.UtcNow - lastInterstitial;

        public void OnInterstitialDismissed() => lastInterstitial = DateTime.UtcNow;

        public void OnRewardedVideoReceivedRewad() { }
    }
}
