using System;
using HyperCasual.Ads;
using UnityEngine;
using Xunit;

public class AdTests
{
    readonly AdController ads;
    readonly SettingManager settings;
    int calls, successes, failures;

    public AdTests()
    {
        EngineLoop.Clear();
        ads = new GameObject("AdController").AddComponent<AdController>();
        settings = new GameObject("SettingManager").AddComponent<SettingManager>();
        EngineLoop.Step();
    }

    static AdManager Network => AdManager.Instance;
    void Call() => calls++;
    void Success() => successes++;
    void Failure() => failures++;

    [Fact]
    public void GameEndInterstitialNotMoreOftenThanTheSetting()
    {
        ads.ShowIntersticialWhenGameEnd(Call);
        ads.ShowIntersticialWhenGameEnd(Call);
        Assert.Equal((1, 2), (Network.ShownCount, calls));
        settings.IntersticialSec = 0;
        ads.ShowIntersticialWhenGameEnd(Call);
        Assert.Equal((2, 3), (Network.ShownCount, calls));
    }

    [Fact]
    public void RouletteCancelInterstitialIsSkippedOnceARewardWasWatched()
    {
        ads.ShowInterstisialWhenCancelRewardInRoulette(Call);
        ads.ShowRewardBeforeSpineRoulette(Success, Failure);
        ads.ShowInterstisialWhenCancelRewardInRoulette(Call);
        Assert.Equal((2, 2, 1), (Network.ShownCount, calls, successes));
    }

    [Fact]
    public void RewardsSucceedWhenWatchedToTheEndAndFailWhenClosed()
    {
        foreach (var show in new Action<Action, Action>[] { ads.ShowRewardWhenGetExtendLife, ads.ShowRewardBeforeSpineRoulette, ads.ShowRewardWhenDoubleExp })
        {
            Network.WatchToEnd = true;
            show(Success, Failure);
            Network.WatchToEnd = false;
            show(Success, Failure);
        }
        Assert.Equal((3, 3), (successes, failures));
    }

    [Fact]
    public void WithNoAdReadyInterstitialsCallBackAtOnceAndRewardsNever()
    {
        Network.ShowInterstitialWithKey("spent", new TTAdShowListener());
        ads.ShowIntersticialWhenGameEnd(Call);
        ads.ShowInterstisialWhenCancelRewardInRoulette(Call);
        ads.ShowRewardWhenGetExtendLife(Success, Failure);
        Assert.Equal((1, 2, 0, 0), (Network.ShownCount, calls, successes, failures));
    }
}
