/*
 * Builds the daily reward, rate-us and goal popups as registered prefabs and tests free coins,
 * daily reward streaks, rate-us timing and goal rewards against them. Boot starts the game, builds
 * the prefabs and sets network reachability, and the tests then click buttons by name, raise
 * rewarded-ad results and advance time. Coin payouts all go through an AnimatedCoin, whose
 * CoinFinished listener adds coins and whose finish event can dismiss the popup.
 */
using System.Linq;
using Prime31;
using TabTale.Plugins.PSDK;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static Scenes;

public class RewardTests
{
    /// <summary>
    /// The rate-now button must open this exact link, which the rate-us test compares.
    /// </summary>
    const string Link = "market://details?id=com.selterex.pizzafoodmaker";

    static GameObject Btn(string name, GameObject parent, MonoBehaviour target, params string[] methods)
    {
        // The first method is wired through Button and the rest are added as further onClick
        // delegates in order; for example, Rate Now runs VisitAppStoreLink and then Dismiss. At
        // least one method name is required.
        var b = Button(name, parent, target, methods[0]);
        foreach (var m in methods.Skip(1)) b.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, m));
        return b;
    }

    /// The coin flight: coins (TweenPosition prefabs) fly one by one, each landing calls coin.
    static AnimatedCoin Coins(GameObject parent, UnityAction coin, UnityAction done = null)
    {
        var a = Obj("Animated Coin", parent).AddComponent<AnimatedCoin>();
        var prefab = new GameObject("Coin");
        prefab.AddComponent<TweenPosition>();
        // Each coin is a TweenPosition prefab launched 0.05 s after the previous one.
        Fixture.Set(a, "_delayBetweenCoins", 0.05f, "_coinPrefab", Host.RegisterAsset("Prefabs/Coin", prefab));
        // A persistent listener calls coin once per landed coin, and the optional done runs when
        // the whole flight ends.
        UnityEventTools.AddVoidPersistentListener(a.CoinFinished, coin);
        if (done != null) a.AnimationFinished.AddListener(done);
        return a;
    }

    /// The daily reward, rate-us and goal prefabs as their inspectors set them (day n pays 5n coins).
    static void Prefabs() => Host.Build(() =>
    {
        var daily = new GameObject("Popup_DailyReward");
        var p = daily.AddComponent<DailyRewardPopup>();
        // Five day items are built with rewards 5 * (i + 1): 5, 10, 15, 20 and 25 coins.
        var items = Enumerable.Range(0, 5).Select(i =>
        {
            var day = Obj("Day " + (i + 1), daily);
            var item = day.AddComponent<DailyRewardItem>();
            Fixture.Set(item, "_rewardAmount", 5 * (i + 1), "_dayObj", Obj("Day", day), "_claimObj", Obj("Claim", day), "_completionObj", Obj("Done", day),
                "_amountLabel", Obj("Amount", day).AddComponent<UILabel>(), "_rewardSprite", day.AddComponent<UISprite>(), "_tween", day.AddComponent<TweenScale>());
            return item;
        }).ToArray();
        // The coin flight calls IncrementCoins per coin and Dismiss at the end, so the popup
        // closes by itself once the coins land.
        Fixture.Set(p, "_items", items, "_finalPos", Obj("Coin Label", daily).transform, "_closeButtonObj", Btn("Daily Close", daily, p, "Dismiss"),
            "_doubleItTween", Obj("Double It", daily).AddComponent<TweenPosition>(), "_animatedCoin", Coins(daily, p.IncrementCoins, p.Dismiss));
        Btn("Claim Button", daily, p, "OnClaimButtonClicked");
        Btn("Accept Double", daily, p, "OnAcceptDoubleClicked");
        Btn("Decline Double", daily, p, "OnDeclineDoubleClicked");
        Host.RegisterAsset("Popups/Popup_DailyReward", daily);

        var rate = new GameObject("Popup_RateUs");
        var r = rate.AddComponent<RateUsPopup>();
        Fixture.Set(r, "_androidAppStoreLink", Link, "_checkboxObj", Obj("Checkbox", rate));
        Btn("Rate Now", rate, r, "VisitAppStoreLink", "Dismiss");
        Btn("Never Show", rate, r, "ToggleDoNotShowAgain");
        Btn("Rate Close", rate, r, "FlurryCloseButtonClick", "Dismiss");
        Host.RegisterAsset("Popups/Popup_RateUs", rate);

        var goal = new GameObject("Panel - Goal");
        var c = goal.AddComponent<ChallengePopUp>();
        c.requestScreen = Obj("Request", goal);
        c.coinEarnedScreen = Obj("Coins Earned", goal);
        Btn("Prepare Order", c.requestScreen, c, "PrepareOrderClicked");
        Btn("Goal Close", c.requestScreen, c, "CloseButtonClicked");
        Btn("Collect", c.coinEarnedScreen, c, "CollectButtonClicked");
        c.finalPos = Obj("Coin Target", goal).transform;
        c.bg = Obj("BG", goal).AddComponent<UITexture>();
        c.boothItemImage = Obj("Booth", c.requestScreen).AddComponent<UISprite>();
        c.animatedCoinScript = Coins(goal, c.IncrementCoins);
        Host.RegisterAsset("Panels/Panel - Goal", goal);
    });

    /// <summary>
    /// Reusing the same folder across two Boot calls keeps saved data, which counts as a second
    /// start.
    /// </summary>
    static void Boot(string folder = null)
    {
        Fixture.Boot(folder);
        Prefabs();
        // Reachability is set to a local network by default, so the ad tests only turn it off
        // where needed.
        Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
    }

    [Fact]
    public void FreeCoinsBoothPaysFiveCoinsForAWatchedVideo()
    {
        Boot();
        Fixture.OpenBoothMap();
        var booth = Fixture.Booth(GameType.FreeCoinBooth).gameObject;
        BoothSelectionScreen.instance.RefreshBooth();
        PsdkStandIn.RewardedAdReady = true;
        Fixture.Click(booth);
        Assert.Equal(1, PsdkStandIn.RewardedAdsShown);
        PsdkEventSystem.Instance.RaiseRewardedAdDidClosedWithResult(true);
        // The close event is raised twice, yet coins go from 50 to only 55, so a repeated close
        // pays nothing more.
        PsdkEventSystem.Instance.RaiseRewardedAdDidClosedWithResult(true);
        Host.Frame();
        Assert.Equal("Thank You", EtceteraAndroid.LastAlert.title);
        Assert.Equal(55, Game.NumCoins);
        Fixture.NoErrors();
    }

    [Fact]
    public void FreeCoinsNeedAConnectionAReadyAdAndAReward()
    {
        Boot();
        Fixture.OpenBoothMap();
        var booth = Fixture.Booth(GameType.FreeCoinBooth).gameObject;
        // Without a connection the booth shows the sorry alert, a not-ready ad shows nothing, and
        // an unfinished video pays nothing, leaving one ad shown and 50 coins.
        Host.SetReachability(NetworkReachability.NotReachable);
        PsdkStandIn.RewardedAdReady = true;
        Fixture.Click(booth);
        Assert.Equal("Sorry!", EtceteraAndroid.LastAlert.title);
        Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        PsdkStandIn.RewardedAdReady = false;
        Fixture.Click(booth);
        PsdkStandIn.RewardedAdReady = true;
        Fixture.Click(booth);
        PsdkEventSystem.Instance.RaiseRewardedAdDidClosedWithResult(false);
        Assert.Equal((1, 50), (PsdkStandIn.RewardedAdsShown, Game.NumCoins));
    }

    static DailyRewardItem.State[] States() =>
        Object.FindObjectOfType<DailyRewardPopup>().GetComponentsInChildren<DailyRewardItem>().Select(i => i.ItemState).ToArray();

    [Fact]
    public void DailyRewardOnTheSecondStartPaysDayOne()
    {
        // A fresh temporary folder keeps this test's saved data apart from others while it
        // persists between the two boots.
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
        Boot(folder);
        Host.Advance(2f);
        // The first start shows no daily reward popup.
        Assert.Null(Object.FindObjectOfType<DailyRewardPopup>());
        Boot(folder);
        Host.Advance(1.1f);
        Assert.Equal(DailyRewardItem.State.Claim, States()[0]);
        Assert.Equal("5 coins", GameObject.Find("Day 1/Amount").GetComponent<UILabel>().text);
        Fixture.Click("Claim Button");
        Fixture.Click("Decline Double");
        Host.Advance(0.4f);
        Assert.Equal(DailyRewardItem.State.Completed, States()[0]);
        // After 0.4 s all five coin clones are in flight while the balance still reads 50; the
        // next second lands them, giving 55.
        Assert.Equal((5, 50), (Object.FindObjectsOfType<TweenPosition>().Count(t => t.name == "Coin(Clone)"), Game.NumCoins));
        Host.Advance(1f);
        Assert.Equal(55, Game.NumCoins);
        Assert.Null(Object.FindObjectOfType<DailyRewardPopup>());
        Assert.Equal(1, PlayerPrefs.GetInt("ConsecutiveDayCount"));
        Fixture.NoErrors();
    }

    [Fact]
    public void DailyRewardCountsConsecutiveDaysUpToFive()
    {
        Boot();
        const int h = 3600;
        // Each case sets a saved streak and a last reward age: 25 h after day 2 moves to 3, 47 h
        // after day 5 stays at 5, 49 h resets to 1, and 23 h shows no popup, recorded as 0.
        foreach (var (day, hoursAgo, next) in new[] { (2, 25, 3), (5, 47, 5), (4, 49, 1), (3, 23, 0) })
        {
            PlayerPrefs.SetInt("ConsecutiveDayCount", day);
            PlayerPrefs.SetInt("LastRewardedTime", DailyRewardHandler.GetCurrentTimestamp() - hoursAgo * h);
            Application.LoadLevel("Main Menu");
            Host.Advance(1.1f);
            var popup = Object.FindObjectOfType<DailyRewardPopup>();
            Assert.Equal(next, popup ? PlayerPrefs.GetInt("ConsecutiveDayCount") : 0);
            if (next == 3) Assert.Equal(new[] { 2, 2, 1, 0, 0 }, States().Select(s => (int)s));
        }
    }

    /// Day 2's popup with a rewarded video ready: Claim, then Accept Double. Returns the popup's close button.
    static GameObject AcceptDoubleOnDayTwo()
    {
        Boot();
        PlayerPrefs.SetInt("ConsecutiveDayCount", 1);
        // A streak of 1 rewarded 30 h ago makes day 2 the claimable day, worth 10 coins.
        PlayerPrefs.SetInt("LastRewardedTime", DailyRewardHandler.GetCurrentTimestamp() - 30 * 3600);
        Application.LoadLevel("Main Menu");
        Host.Advance(1.1f);
        PsdkStandIn.RewardedAdReady = true;
        var close = GameObject.Find("Daily Close");
        Fixture.Click("Claim Button");
        Fixture.Click("Accept Double");
        return close;
    }

    [Fact]
    public void AcceptDoubleWithAWatchedVideoPaysTwice()
    {
        var close = AcceptDoubleOnDayTwo();
        // The close button is hidden while the double offer waits on the video.
        Assert.False(close.activeSelf);
        PsdkEventSystem.Instance.RaiseRewardedAdDidClosedWithResult(true);
        Host.Advance(3f);
        // A watched video doubles day 2: 50 + 2 x 10 = 70.
        Assert.Equal(70, Game.NumCoins);
    }

    [Fact]
    public void AcceptDoubleWithAnUnfinishedVideoStillPaysTheDayAndCloses()
    {
        AcceptDoubleOnDayTwo();
        PsdkEventSystem.Instance.RaiseRewardedAdDidClosedWithResult(false);
        Host.Advance(3f);
        // An unfinished video still pays the single 10 coins, 50 + 10 = 60, and the popup closes.
        Assert.Equal(60, Game.NumCoins);
        Assert.Null(Object.FindObjectOfType<DailyRewardPopup>());
    }

    [Fact]
    public void RateUsShowsOnTheThirdPointAndRateNowStopsItForGood()
    {
        Boot();
        // The first two calls return null and the third one shows the popup.
        Assert.Null(RateUsPopup.Show());
        Assert.Null(RateUsPopup.Show());
        Assert.NotNull(RateUsPopup.Show());
        Fixture.Click("Rate Now");
        Host.Frame();
        Assert.Equal(Link, Host.LastOpenedURL);
        Assert.Contains("Rate_Us_Now_Button_Click", Fixture.Events());
        // Game time is frozen, and the host advances 400 s in 10-second frames, which passes the
        // six-minute wait, yet Show still returns null after Rate Now.
        Time.timeScale = 0;
        Host.FrameTime = 10;
        Host.Advance(400);
        Assert.Null(RateUsPopup.Show());
        Assert.False(MenuStack.HasPopups);
        Fixture.NoErrors();
    }

    [Fact]
    public void RateUsWaitsSixMinutesHonoursTheCheckboxAndIsPrimedByAPurchase()
    {
        Boot();
        // A successful purchase primes the popup, so the next Show returns it at once.
        GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.noAdvertisement);
        Assert.NotNull(RateUsPopup.Show());
        Fixture.Click("Rate Close");
        Time.timeScale = 0;
        Host.FrameTime = 10;
        // At 350 s the six-minute (360 s) wait has not passed; after 20 s more it has.
        Host.Advance(350);
        Assert.Null(RateUsPopup.Show());
        Host.Advance(20);
        Assert.NotNull(RateUsPopup.Show());
        // Ticking the checkbox before closing stores RateUs_NeverShow as 1.
        Fixture.Click("Never Show");
        Fixture.Click("Rate Close");
        Host.Frame();
        Assert.Equal(1f, PlayerPrefs.GetFloat("RateUs_NeverShow"));
    }

    [Fact]
    public void GoalPaysTenCoinsOnceItsMakerIsFinished()
    {
        Boot();
        // Goals start showing once this count is saved as 3, and seed 1 makes the requested maker
        // the pizza maker.
        Game.ShowGoalsAfterThirdRun = 3;
        Game.SaveGameSettings();
        Game.isStarting = false;
        Random.InitState(1);
        Application.LoadLevel("Main Menu");
        Host.RunFrames(2);
        Fixture.OpenBoothMap();
        var goal = ChallengePopUp.instance;
        var maker = ChallengePopUp.requestedBoothType;
        Assert.Equal(GameType.PizzaMaker, maker);
        Assert.Equal("PizzaBooth", goal.boothItemImage.spriteName);
        // A minimal maker with one screen is enough to reach the decoration screen and press Eat.
        MakerScene.Register("PizzaMaker", "PM");
        MakerScene.Screen("PM", "01", null);
        Fixture.Click("Prepare Order");
        Host.Advance(1f);
        Assert.Equal("PizzaMaker", Application.loadedLevelName);
        MakerScene.Current.Gui.ShowDecorationScreen();
        MakerScene.Press(MakerScene.Current.Eat);
        Assert.True(ChallengePopUp.instance.coinEarnedScreen.activeSelf);
        Assert.Equal(maker, ChallengePopUp.lastCompletedBoothType);
        int coins = Game.NumCoins;
        // Collect is clicked twice, yet the balance rises by only 10.
        Fixture.Click("Collect");
        Fixture.Click("Collect");
        Host.Advance(2f);
        Assert.Equal(coins + 10, Game.NumCoins);
        Fixture.NoErrors();
    }

    [Fact]
    public void GoalsAskForAnyOtherMakerAndLockedOnesAreBought()
    {
        Boot();
        Fixture.OpenBoothMap();
        Game.isStarting = false;
        Random.InitState(2);
        ChallengePopUp.lastCompletedBoothType = GameType.PizzaMaker;
        // With the last completed maker set to pizza and seed 2, 30 tries are reduced to the
        // distinct requested types and sorted.
        var asked = Enumerable.Range(0, 30).Select(_ =>
        {
            ChallengePopUp.requestedBoothType = GameType.None;
            BoothSelectionScreen.instance.CheckForGoalPopup();
            Host.Frame();
            return (ChallengePopUp.requestedBoothType, ChallengePopUp.instance.boothItemImage.spriteName);
        }).Distinct().OrderBy(a => a.Item1).ToArray();
        Assert.Equal(new[] { (GameType)1, (GameType)2, (GameType)3, (GameType)4 }, asked.Select(a => a.Item1));
        ChallengePopUp.requestedBoothType = GameType.CannoliMaker;
        // A locked maker shows the mystery booth sprite in place of its own.
        ChallengePopUp.instance.ShowNewRequest();
        Assert.Equal("Booth_MysteryBooth", ChallengePopUp.instance.boothItemImage.spriteName);
        foreach (var (type, id) in new[] { (GameType.CannoliMaker, GlobalObject.cannolliMaker), (GameType.GelatoMaker, GlobalObject.gelatoMaker) })
        {
            ChallengePopUp.requestedBoothType = type;
            // Preparing a locked maker's order logs that maker's purchase id under Clicks.
            ChallengePopUp.instance.PrepareOrderClicked();
            Assert.Equal(id, PsdkStandIn.LoggedEvents.Last(e => e.name == "Challenge_Popup").parameters["Clicks"]);
        }
        // After the locked-maker clicks, the menu stays on Main Menu one second later.
        Host.Advance(1f);
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }
}
