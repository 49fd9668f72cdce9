/*
 * Wraps the ad manager for the game's ad moments. Interstitials at game end are rate-limited by a
 * configured minimum gap. The roulette interstitial is skipped once a rewarded video has
 * completed. Three rewarded flows report success or failure through callbacks. Each show call is
 * followed by a preload so the next ad is ready.
 */
using System;
using HyperCasual;
using UnityEngine;
using HyperCasual.Ads;
using HyperCasual.Audio;
using HyperCasual.Core;
using HyperCasual.Sheet;
using HyperCasual.User;


public class AdController : SingletonMonoBehaviour<AdController>
{
    /// <summary>
    /// This is set by any completed rewarded video and read by the roulette interstitial.
    /// </summary>
    private bool rewardWatched = false;

    void Start()
    {
        AdManager.Instance.Init();
    }

    public void ShowIntersticialWhenGameEnd(Action action)
    {
        // If fewer seconds than the configured gap have passed since the last interstitial, the ad
        // is skipped and the action runs at once.
        if (AdManager.Instance.GetTimeSpanFromLastInterstitial().TotalSeconds >= SingletonMonoBehaviour<SettingManager>.Instance.IntersticialSec)
        {
            string interstitialUnitId = "YOUR_INTERSTITIAL_CODE_ID";
            if (AdManager.Instance.canShowAd(interstitialUnitId))
            {
                // Close and dismiss can both fire for one ad, so the callback runs only for the
                // first; only dismiss records the interstitial time.
                Action pending = action;
                action = () => { pending?.Invoke(); pending = null; };
                AdManager.Instance.ShowInterstitialWithKey(interstitialUnitId, new TTAdShowListener
                {
                    onErrorListener = (codeId, message) =>
                    {
                        action();
                    },
                    onCloseListener = (codeId) =>
                    {
                        action();
                    },
                    onDissmissListener = (codeId) =>
                    {
                        action();
                        AdManager.Instance.OnInterstitialDismissed();
                    },
                });
                // Preloading right after showing prepares the next ad.
                AdManager.Instance.preloadAd();
            }
            else
            {
                // When no ad is available, play continues at once.
                action();
            }
        }
        else
        {
            action();
        }
    }

    public void ShowInterstisialWhenCancelRewardInRoulette(Action action)
    {
        // A reward watched earlier suppresses this interstitial, and the action simply runs.
        if (!rewardWatched)
        {
            rewardWatched = false;
            string interstitialUnitId = "YOUR_INTERSTITIAL_CODE_ID";
            if (AdManager.Instance.canShowAd(interstitialUnitId))
            {
                Action pending = action;
                action = () => { pending?.Invoke(); pending = null; };
                AdManager.Instance.ShowInterstitialWithKey(interstitialUnitId, new TTAdShowListener
                {
                    onErrorListener = (codeId, message) =>
                    {
                        action();
                    },
                    onCloseListener = (codeId) =>
                    {
                        action();
                    },
                    onDissmissListener = (codeId) =>
                    {
                        action();
                        AdManager.Instance.OnInterstitialDismissed();
                    },
                });
                AdManager.Instance.preloadAd();
            }
            else
            {
                action();
            }
        }
        else { action(); }
    }

    public void ShowRewardWhenGetExtendLife(Action success, Action failure)
    {
        Debug.Log("Abc1");
        string rewardedVideoUnitId = "YOUR_REWARDED_VIDEO_CODE_ID";
        // When the ad cannot be shown, this method returns without calling success or failure.
        if (AdManager.Instance.canShowAd(rewardedVideoUnitId))
        {
            // The completed flag stops the dismiss that follows a finished video from also
            // reporting failure.
            bool completed = false;
            AdManager.Instance.ShowRewardBasedVideoWithKey(rewardedVideoUnitId, new TTAdShowListener
            {
                onCompleteListener = (codeId) =>
                {
                    completed = true;
                    // Completing any rewarded video marks a reward as watched, which later skips
                    // the roulette interstitial.
                    rewardWatched = true;
                    AdManager.Instance.OnRewardedVideoReceivedRewad();
                    success();
                },
                onErrorListener = (codeId, message) =>
                {
                    failure();
                },
                onDissmissListener = (codeId) =>
                {
                    // Dismissing before completion counts as failure.
                    if (!completed) failure();
                },
            });
            AdManager.Instance.preloadAd();
        }
    }

    public void ShowRewardBeforeSpineRoulette(Action success, Action failure)
    {
        string rewardedVideoUnitId = "YOUR_REWARDED_VIDEO_CODE_ID";
        // This follows the same flow as the extend-life reward: the callbacks run only when an ad
        // could be shown.
        if (AdManager.Instance.canShowAd(rewardedVideoUnitId))
        {
            bool completed = false;
            AdManager.Instance.ShowRewardBasedVideoWithKey(rewardedVideoUnitId, new TTAdShowListener
            {
                onCompleteListener = (codeId) =>
                {
                    completed = true;
                    rewardWatched = true;
                    AdManager.Instance.OnRewardedVideoReceivedRewad();
                    success();
                },
                onErrorListener = (codeId, message) =>
                {
                    failure();
                },
                onDissmissListener = (codeId) =>
                {
                    if (!completed) failure();
                },
            });
            AdManager.Instance.preloadAd();
        }
    }

    public void ShowRewardWhenDoubleExp(Action success, Action failure)
    {
        string rewardedVideoUnitId = "YOUR_REWARDED_VIDEO_CODE_ID";
        // Again, this is the same rewarded flow, and success runs only on completion.
        if (AdManager.Instance.canShowAd(rewardedVideoUnitId))
        {
            bool completed = false;
            AdManager.Instance.ShowRewardBasedVideoWithKey(rewardedVideoUnitId, new TTAdShowListener
            {
                onCompleteListener = (codeId) =>
                {
                    completed = true;
                    rewardWatched = true;
                    AdManager.Instance.OnRewardedVideoReceivedRewad();
                    success();
                },
                onErrorListener = (codeId, message) =>
                {
                    failure();
                },
                onDissmissListener = (codeId) =>
                {
                    if (!completed) failure();
                },
            });
            AdManager.Instance.preloadAd();
        }
    }
}
