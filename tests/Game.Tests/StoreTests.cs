/*
 * Checks the coin store and maker store popups and the purchase handling behind them, from price
 * labels and logged analytics events to the unlock flags in Game and PlayerPrefs. Boot starts the
 * game and then registers the popups built by StorePopups, so every test that opens a store calls
 * it first. Prices, completed purchases and owned products are injected through test hooks on the
 * billing class, and the logged events are read back through Param. StorePopups lays out both
 * popups with the private fields their scripts read and registers them as Popups assets.
 */
using System.Linq;
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

public class StoreTests
{
    static void Boot()
    {
        // The game is booted first; the popups are registered after it, as StorePopups requires.
        Fixture.Boot();
        StorePopups.Register();
    }

    /// <summary>
    /// Find returns null for a missing row, so a misspelled row name fails with a null reference
    /// rather than a wrong value.
    /// </summary>
    static string Text(string row) => GameObject.Find(row).GetComponentInChildren<UILabel>().text;
    static bool Collider(string row) => GameObject.Find(row).GetComponent<Collider>().enabled;
    /// <summary>
    /// Reads the most recent event of that name; Last throws if no such event was logged.
    /// </summary>
    static string Param(string name, string key) => PsdkStandIn.LoggedEvents.Last(e => e.name == name).parameters[key];

    [Fact]
    public void CoinStoreOnTheBoothMapSellsAPackAndShowsTheMapAgainWhenClosed()
    {
        Boot();
        Fixture.OpenBoothMap();
        // The price is set before the store opens so the pack's price label can show it.
        Unibiller.SetPriceForTest(GlobalObject.coinPack2, "$1.99", "USD");
        Fixture.Click("005_CoinStoreBooth");
        // The map's scroll view stays hidden while the store is open and comes back on close.
        Assert.False(BoothSelectionScreen.instance.scrollView.gameObject.activeSelf);
        Assert.Equal("1,000 Coins", GameObject.Find("bag/Amount").GetComponent<UILabel>().text);
        Assert.Equal("$1.99", GameObject.Find("bag/Price").GetComponent<UILabel>().text);

        Fixture.Click("bag");
        // The click alone only logs a failed purchase and leaves the 50 starting coins.
        Assert.Equal("Invalid Product ID", Param("Failed_Purchase", "Failed_Reason"));
        Assert.Equal(50, Game.NumCoins);
        Unibiller.CompletePurchaseForTest(GlobalObject.coinPack2);
        // A completed purchase of pack 2 credits 1000 coins: 50 + 1000 = 1050, both in PlayerPrefs
        // and on the main screen label.
        Assert.Equal(1050, PlayerPrefs.GetInt(Game.NumCoinsKey));
        Assert.Equal("1,050", MainScreen.instance.totalCoinsLeftText.text);

        Fixture.Click("Close Button");
        // Half a second outlasts the popup's 0.3 s tween, so the popup is gone afterwards.
        Host.Advance(0.5f);
        Assert.Null(Object.FindObjectOfType<CoinStorePopup>());
        Assert.True(BoothSelectionScreen.instance.scrollView.gameObject.activeSelf);
        Fixture.NoErrors();
    }

    [Fact]
    public void CoinStoreOnTheMainMenuPaysAPackOnlyWhileOpenAndClosesOnEscape()
    {
        Boot();
        Fixture.Click("Coin Store Button");
        Unibiller.CompletePurchaseForTest(GlobalObject.coinPack6);
        // 50 starting coins + 25000 from pack 6.
        Assert.Equal(25050, Game.NumCoins);

        // Escape is held for one frame and then released.
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Host.SetKey(KeyCode.Escape, false);
        Host.Advance(0.5f);
        Assert.False(MenuStack.HasPopups);
        Unibiller.CompletePurchaseForTest(GlobalObject.coinPack6);
        // With the store closed, a second completion pays nothing and the total stays at 25050.
        Assert.Equal(25050, Game.NumCoins);
    }

    [Fact]
    public void MakerStoreOnTheMainMenuBuysAMakerAndRestoresOwnedOnes()
    {
        Boot();
        Unibiller.SetPriceForTest(GlobalObject.pizzaMaker, "$2.99", "USD");
        Unibiller.SetPriceForTest(GlobalObject.cannolliMaker, "$0.99", "USD");
        Fixture.Click("Maker Store Button");
        // Opening the store logs Got_to_Store with its source scene.
        Assert.Equal("Main Menu", Param("Got_to_Store", "Scene_Source"));
        Assert.Equal("$2.99", Text("pizza"));
        // Gelato has no price set, so its row shows the default text.
        Assert.Equal("Get it!", Text("gelato"));

        Fixture.Click("pizza");
        Assert.Equal(GlobalObject.pizzaMaker, Param("Maker_Store", "Clicks"));
        Assert.Equal(0, Game.pizzaMakerUnlocked);
        Unibiller.CompletePurchaseForTest(GlobalObject.pizzaMaker);
        Assert.Equal("Owned", Text("pizza"));
        // An owned row's collider is disabled, so it can't be bought twice.
        Assert.False(Collider("pizza"));
        Assert.Equal(1, PlayerPrefs.GetInt("Pizza Maker"));

        // Marking the product as owned before the restore makes restore unlock it.
        Unibiller.OwnedForTest.Add(GlobalObject.cannolliMaker);
        Object.FindObjectOfType<MakerStorePopup>().OnRestorePurchasesButtonPressed();
        Host.Frame();
        Assert.Equal("Owned", Text("canolli"));
        // The Mystery child under the canolli row is removed once that maker is owned.
        Assert.Null(GameObject.Find("canolli/Mystery"));
        Assert.Equal(1, PlayerPrefs.GetInt("Cannoli Maker"));
        Fixture.NoErrors();
    }

    [Fact]
    public void BuyAllOnTheBoothMapLiftsTheLocksAndHidesEveryBuyButton()
    {
        Boot();
        Fixture.OpenBoothMap();
        var gelatoLock = GameObject.Find("002_GelatoMaker").GetComponent<BoothItem>().lockSprite.gameObject;
        Assert.True(gelatoLock.activeSelf);

        Unibiller.SetPriceForTest(GlobalObject.buyAllMakers, "$4.99", "USD");
        Fixture.Click("Booth Selection Screen/Buy All Button");
        Unibiller.CompletePurchaseForTest(GlobalObject.buyAllMakers);
        Assert.False(gelatoLock.activeSelf);
        // Once every maker is owned, the maker-store booth is removed from the map.
        Assert.Null(GameObject.Find("006_MakerStoreBooth"));
        Assert.False(MainScreen.instance.buyAllButton.activeSelf);
        Assert.False(MainScreen.instance.makerStoreButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock All Makers"));
        Fixture.NoErrors();
    }

    [Fact]
    public void EachProductSetsItsOwnFlagTheFullVersionSetsThemAll()
    {
        Boot();
        string[] flags = { "allUnlocked", "pizzaMakerUnlocked", "sodaMachineMakerUnlocked", "spaghettiAndMeatBallsMakerUnlocked",
            "mozarellaSticksMakerUnlocked", "cannoliMakerUnlocked", "gelatoMakerUnlocked", "noAdsUnlocked", "pizzaCatchUnlocked" };
        // Resets every listed flag through reflection on Game's static fields, applies one
        // purchase id, and returns the names of the flags now at 1, comma-joined in the order of
        // flags.
        string Bought(string id)
        {
            foreach (var f in flags) typeof(Game).GetField(f).SetValue(null, 0);
            GlobalObject.instance.PurchaseSuccessfulID(id);
            return string.Join(",", flags.Where(f => (int)typeof(Game).GetField(f).GetValue(null) == 1));
        }
        Assert.Equal("pizzaMakerUnlocked", Bought(GlobalObject.pizzaMaker));
        Assert.Equal("sodaMachineMakerUnlocked", Bought(GlobalObject.sodaMaker));
        Assert.Equal("spaghettiAndMeatBallsMakerUnlocked", Bought(GlobalObject.sphaghettiMeatBallsMaker));
        Assert.Equal("mozarellaSticksMakerUnlocked", Bought(GlobalObject.mozzarellaSticksMaker));
        Assert.Equal("cannoliMakerUnlocked", Bought(GlobalObject.cannolliMaker));
        Assert.Equal("gelatoMakerUnlocked", Bought(GlobalObject.gelatoMaker));
        Assert.Equal("pizzaCatchUnlocked", Bought(GlobalObject.pizzaCatchMiniGame));
        // A coin pack sets no flags, so the result is empty; buy-all below sets all nine.
        Assert.Equal("", Bought(GlobalObject.coinPack1));
        Assert.Equal(string.Join(",", flags), Bought(GlobalObject.buyAllMakers));

        PsdkStandIn.BannerReady = true;
        Game.noAdsUnlocked = 0;
        TTCommon.Instance.ShowBannerAds();
        Assert.Equal("noAdsUnlocked", Bought(GlobalObject.noAdvertisement));
        // The banner was ready and shown, so buying no-ads must also hide it.
        Assert.False(PsdkStandIn.BannerShown);
    }

    [Fact]
    public void AnUnpaidOrUnknownPurchaseChangesNothing()
    {
        Boot();
        Fixture.Click("Buy All Button");
        // An id that matches no product is reported as invalid and unlocks nothing.
        Unibiller.CompletePurchaseForTest("com.selterex.pizzafoodmaker.unknown");
        Assert.Equal("Invalid Product ID", Param("Failed_Purchase", "Failed_Reason"));
        Assert.Equal(0, Game.allUnlocked);
        Assert.True(MainScreen.instance.buyAllButton.activeSelf);
        Fixture.NoErrors();
    }

    [Fact]
    public void EverythingNeedsEachMakerAndNoAdsButNotPizzaCatch()
    {
        Fixture.Fresh();
        // All six makers are owned here, but without no-ads the check fails; pizza catch is never
        // needed, and allUnlocked passes the check alone.
        Game.pizzaMakerUnlocked = Game.sodaMachineMakerUnlocked = Game.spaghettiAndMeatBallsMakerUnlocked = 1;
        Game.mozarellaSticksMakerUnlocked = Game.cannoliMakerUnlocked = Game.gelatoMakerUnlocked = 1;
        Assert.False(Game.IsEverythingPurchased());
        Game.noAdsUnlocked = 1;
        Assert.True(Game.IsEverythingPurchased());
        Game.gelatoMakerUnlocked = 0;
        Assert.False(Game.IsEverythingPurchased());
        Game.allUnlocked = 1;
        Assert.True(Game.IsEverythingPurchased());
    }

    [Fact]
    public void MakerStoreRowsBuyTheirProductsAndShowOwnedOnlyForAFlagOfOne()
    {
        Boot();
        var store = MakerStorePopup.Show();
        // Select is lazy, so the clicks happen while string.Join enumerates, in Rows order; each
        // click contributes the tail of its logged Clicks value, and the canolli row reports
        // mystery.
        var bought = StorePopups.Rows.Select(r => { Fixture.Click(r.Split(':')[0]); return Param("Maker_Store", "Clicks").Substring(28); });
        Assert.Equal("fullversion mystery gelato pizza mozzarella spaghetti.meatballs soda pizza.catch noads", string.Join(" ", bought));

        // A flag of 2 counts as not owned: the gelato row stays clickable, and buy-all still
        // offers itself.
        Game.gelatoMakerUnlocked = 2;
        Game.pizzaMakerUnlocked = Game.sodaMachineMakerUnlocked = Game.spaghettiAndMeatBallsMakerUnlocked = Game.mozarellaSticksMakerUnlocked = Game.cannoliMakerUnlocked = Game.noAdsUnlocked = 1;
        store.RefreshButtonText();
        Assert.Equal("Get it!", Text("gelato"));
        Assert.True(Collider("gelato"));
        Assert.Equal("Get it!", Text("unlockAll"));
        Assert.Equal("Owned", Text("soda"));

        Game.gelatoMakerUnlocked = 1;
        store.RefreshButtonText();
        // With all six makers and no-ads at 1, buy-all shows Owned even though pizza catch is
        // still for sale.
        Assert.Equal("Owned", Text("unlockAll"));
        Assert.Equal("Get it!", Text("pizzaCatch"));
    }

    [Fact]
    public void BuyingThePizzaMakerLiftsThePizzaMakersItemLocks()
    {
        Boot();
        // The pizza maker is made the current game before the topping is built.
        Game.currentGameType = GameType.PizzaMaker;
        PizzaToppingItem.noOfItemsGenerated = 3;
        PizzaToppingItem topping = null;
        Host.Build(() =>
        {
            topping = Scenes.Obj("Topping").AddComponent<PizzaToppingItem>();
            topping.imageSprite = topping.gameObject.AddComponent<UITexture>();
            // Fixture.Set writes the private lock field the topping reads.
            Fixture.Set(topping, "_lockObj", Scenes.Obj("Lock", topping.gameObject));
        });
        Host.Frame();
        Assert.True(topping.Locked);
        Unibiller.SetPriceForTest(GlobalObject.pizzaMaker, "$2.99", "USD");

        // Completing the pizza maker purchase must unlock toppings that already exist, not only
        // new ones.
        Unibiller.CompletePurchaseForTest(GlobalObject.pizzaMaker);
        Assert.False(topping.Locked);
        Fixture.NoErrors();
    }
}

/// The two store popups as their prefabs are laid out: an opening tween, a close button, coin packs, maker rows.
/// Scenes that open a store (makers, mini games) register them after Fixture.Fresh/Boot.
public static class StorePopups
{
    /// <summary>
    /// Each product key paired with the coins its pack pays, e.g. coinPack6 pays 25000, as in the
    /// main-menu test's 50 → 25050.
    /// </summary>
    static readonly (string key, int coins)[] Packs = { (GlobalObject.coinPack1, 500), (GlobalObject.coinPack2, 1000), (GlobalObject.coinPack3, 2500),
        (GlobalObject.coinPack4, 5000), (GlobalObject.coinPack5, 10000), (GlobalObject.coinPack6, 25000) };

    /// The maker store's rows: a MakerStorePopup field and the method its button calls.
    public static readonly string[] Rows = { "unlockAll:OnBuyAllMakersButtonClicked", "canolli:PurchaseCannoliMaker", "gelato:PurchaseGelatoMaker",
        "pizza:PurchasePizzaMaker", "mozzarella:PurchaseMozzarellaStickMaker", "spegettie:PurchaseSphagettiMeatBallMaker",
        "soda:PurchaseSodaMaker", "pizzaCatch:PurchasePizzaCatchMiniGame", "noAdsObject:OnNoAdsButtonPressed" };

    /// <summary>
    /// Both popups are built inside Host.Build and registered as assets, ready for whichever test
    /// opens them.
    /// </summary>
    public static void Register() => Host.Build(() =>
    {
        var coin = Scenes.Obj("Popup_CoinStore");
        // The 0.3 s tween is why close tests advance 0.5 s before checking that the popup is gone.
        var coinStore = Fixture.PopupWithTween<CoinStorePopup>(coin, 0.3f, Vector3.zero);
        Fixture.Set(coinStore, "_closeButtonObj", Scenes.Button("Close Button", coin, coinStore, "Dismiss"));
        foreach (var (key, coins) in Packs)
        {
            // Each pack's object is named after the part of its key after the last dot, with
            // Amount and Price labels the tests read by path.
            var item = Scenes.Obj(key.Split('.').Last(), coin);
            var pack = item.AddComponent<CoinStoreItem>();
            item.AddComponent<BoxCollider>();
            // Fixture.Set takes name/value pairs and fills the item's private key, coin amount and
            // both labels.
            Fixture.Set(pack, "_iOSKey", key, "_coinAmount", coins, "_amountLabel", Fixture.Label("Amount", item), "_priceLabel", Fixture.Label("Price", item));
        }
        Host.RegisterAsset("Popups/Popup_CoinStore", coin);

        var maker = Scenes.Obj("Popup_MakerStore");
        var makerStore = Fixture.PopupWithTween<MakerStorePopup>(maker, 0.3f, Vector3.zero);
        var scroll = Scenes.Obj("Scroll View", maker);
        scroll.AddComponent<SpringPanel>();
        // The popup scrolls through this view, and every maker row is placed under it.
        Fixture.Set(makerStore, "_scrollView", scroll.AddComponent<UIScrollView>());
        foreach (var row in Rows.Select(r => r.Split(':')))
        {
            // row[0] names the button, and the same name is used as the popup field set below;
            // row[1] is the method the button calls.
            var button = Scenes.Button(row[0], scroll, makerStore, row[1]);
            button.AddComponent<BoxCollider>();
            // The Label child is what the Text helper reads to check "Owned", "Get it!" or a
            // price.
            Fixture.Label("Label", button);
            Fixture.Set(makerStore, row[0], button);
        }
        // The Mystery marker under canolli is what the restore test expects to vanish once that
        // maker is owned.
        Scenes.Obj("Mystery", makerStore.canolli);
        makerStore.restorePurchasesObject = Scenes.Button("Restore Button", maker, makerStore, "OnRestorePurchasesButtonPressed");
        Host.RegisterAsset("Popups/Popup_MakerStore", maker);
    });
}
