using System;
using System.Collections.Generic;
using System.Linq;
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

public class AdsTests
{
    static PsdkEventSystem Sdk => PsdkEventSystem.Instance;
    /// <summary>
    /// The main camera's viewport when no banner takes part of the screen.
    /// </summary>
    static readonly Rect Full = new Rect(0, 0, 1, 1);

    [Fact]
    public void SdkReadyShowsTheBannerThenTheSessionStartAdAndReportsPurchases()
    {
        Fixture.Boot();
        Host.SetScreen(720, 1280, 320);
        // The "DoNotResize" argument marks this camera as one the banner must leave at full size,
        // as the check after the SDK is ready expects.
        var popupCamera = Scenes.Obj("Popup Camera", null, "DoNotResize").AddComponent<Camera>();
        PsdkStandIn.BannerReady = true;
        Sdk.RaisePsdkReady();
        // On a 1280-pixel-high screen the banner strip is 100 px, so the viewport starts at
        // 100/1280 ≈ 0.078 and keeps the other ≈ 0.922 of the height.
        Assert.Equal(new Rect(0, 100f / 1280, 1, 1 - 100f / 1280), Camera.main.rect);
        Assert.Equal(Full, popupCamera.rect);
        Assert.Empty(PsdkStandIn.ShownLocations);

        Sdk.RaiseLocationLoaded(TTCommon.kSessionStartKey, 1);
        // The shown location is checked one frame after its location loads.
        Host.Frame();
        Assert.Equal(new[] { "sessionStart" }, PsdkStandIn.ShownLocations);
        // While the interstitial is up, the banner is hidden and the main camera has the whole
        // screen again.
        Assert.Equal((false, Full), (PsdkStandIn.BannerShown, Camera.main.rect));
        Sdk.RaiseClosed(TTCommon.kSessionStartKey, 1);
        Assert.True(PsdkStandIn.BannerShown);

        // A new-session resume is expected to leave exactly one AppIsReady call in total.
        Sdk.RaiseResume(AppLifeCycleResumeState.ALCRS_NEW_SESSION);
        Assert.Equal(1, PsdkStandIn.AppIsReadyCalls);
        // Prices in US style ("$1,234.99") and European style ("1.002,99 €") must both reach
        // AppsFlyer as plain decimals. The grouping mark is dropped and the decimal mark becomes a
        // dot, giving 1234.99 and 1002.99.
        Unibiller.SetPriceForTest(GlobalObject.coinPack1, "$1,234.99", "USD");
        Unibiller.CompletePurchaseForTest(GlobalObject.coinPack1);
        Unibiller.SetPriceForTest(GlobalObject.coinPack2, "1.002,99 €", "EUR");
        Unibiller.CompletePurchaseForTest(GlobalObject.coinPack2);
        Assert.Equal(new[] { ("1234.99", "USD"), ("1002.99", "EUR") }, PsdkStandIn.AppsFlyerPurchases);
        Fixture.NoErrors();
    }

    [Fact]
    public void CoinsSpentOrEarnedAreLoggedAsMakerOrMiniGameEconomy()
    {
        Fixture.Boot();
        // This change happens under the game type boot leaves, which logs no Economy event, so the
        // expected list starts with the pizza maker's spend. A spend or earn under a maker type
        // gives a Makers_ event, and under a mini game a MiniGames_ event.
        Game.NumCoins += 1;
        Game.currentGameType = GameType.PizzaMaker;
        Game.NumCoins -= 3;
        Game.NumCoins += 10;
        Game.currentGameType = GameType.DartThrow;
        Game.NumCoins -= 5;
        Assert.Equal(new[] { "Makers_EconomySpent", "Makers_EconomyEarned", "MiniGames_EconomySpent" }, Fixture.Events().Where(e => e.Contains("Economy")));
    }

    [Fact]
    public void EventsArePairedKeysAndValuesAndWaitForTheAnalyticsService()
    {
        Fixture.Fresh();
        // Logged before TTCommon exists; it must never appear, even after the analytics service
        // comes up.
        TTCommon.LogEvent("Before_TTCommon", false);
        Application.LoadLevel("First Scene");
        Host.RunFrames(3);
        PsdkStandIn.AnalyticsUp = false;
        // Keys and values alternate after the name. While analytics is down the event is held
        // back, and it goes out one frame after the service is back.
        TTCommon.LogEvent("Held", false, "Key", "Value", "Other", "2");
        Host.RunFrames(3);
        Assert.DoesNotContain("Held", Fixture.Events());
        PsdkStandIn.AnalyticsUp = true;
        Host.Frame();
        Assert.DoesNotContain("Before_TTCommon", Fixture.Events());
        Assert.Equal(new Dictionary<string, string> { ["Key"] = "Value", ["Other"] = "2" }, PsdkStandIn.LoggedEvents.Single(e => e.name == "Held").parameters);
        // An odd count of key/value strings throws, and a repeated key throws as a Dictionary does
        // when the same key is added twice.
        Assert.Throws<IndexOutOfRangeException>(() => TTCommon.LogEvent("Odd", false, "Key"));
        Assert.Throws<ArgumentException>(() => TTCommon.EndLogEvent("Twice", "Key", "1", "Key", "2"));
    }

    [Fact]
    public void NoAdsBlocksSceneTransitionAdsAndBannersButNotTheSessionStart()
    {
        Fixture.Boot();
        var tt = TTCommon.Instance;
        PsdkStandIn.BannerReady = true;
        PsdkStandIn.ReadyLocations.Add(TTCommon.kInterstitialKey);
        // This location is recorded as "sceneTransitions" in ShownLocations.
        Assert.True(tt.ShowInterstitial());
        PsdkStandIn.ReadyLocations.Clear();
        Assert.False(tt.ShowInterstitial());
        Assert.True(PsdkStandIn.BannerShown);

        GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.noAdvertisement);
        Assert.False(PsdkStandIn.BannerShown);
        PsdkStandIn.ReadyLocations.UnionWith(new[] { TTCommon.kInterstitialKey, TTCommon.kSessionStartKey });
        // A blocked interstitial is not even reported to the SDK, so the count of reported
        // locations must stay the same.
        int reported = PsdkStandIn.ReportedLocations.Count;
        Assert.False(tt.ShowInterstitial());
        Assert.Equal(reported, PsdkStandIn.ReportedLocations.Count);
        tt.ShowBannerAds();
        Assert.False(PsdkStandIn.BannerShown);
        // The session-start ad ignores no-ads, so the shown list holds only the interstitial from
        // before the purchase and this one.
        Assert.True(tt.ShowInterstitial(TTCommon.kSessionStartKey));
        Assert.Equal(new[] { "sceneTransitions", "sessionStart" }, PsdkStandIn.ShownLocations);
    }

    [Theory]
    [InlineData(800, 80f, 0.0625)]
    [InlineData(1000, 480f, 0.1)]
    [InlineData(500, 240f, 0.15)]
    public void BannerViewportComesFromBannerHeightAndClampedDpi(int height, float dpi, double bannerPart)
    {
        Fixture.Boot();
        // The expected parts fit a 50 px banner per 160 dpi, with dpi held to 160..320. At 80 dpi
        // it counts as 160, giving 50 px of 800 = 0.0625. At 480 dpi it counts as 320, giving 100
        // px of 1000 = 0.1. At 240 dpi it gives 75 px of 500 = 0.15.
        Host.SetScreen(600, height, dpi);
        PsdkStandIn.BannerReady = true;
        TTCommon.Instance.ShowBannerAds();
        Assert.Equal(bannerPart, Camera.main.rect.y, 5);
        Assert.Equal(1 - bannerPart, Camera.main.rect.height, 5);
        // Hiding the banner gives the main camera the full screen again.
        Sdk.RaiseBannerHidden();
        Assert.Equal(Full, Camera.main.rect);
    }
}
