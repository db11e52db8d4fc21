/*
 * Boots the game from First Scene or from saved data and checks the start-up path. Billing starts,
 * settings load, the loading bar fills and Main Menu opens, with a timed fallback when billing
 * never starts. Two tests boot twice from one temp folder, so the second boot reads what the first
 * saved; another checks that reloading Main Menu starts no new scene timer.
 */
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void FirstSceneStartsBillingLoadsSettingsAndOpensTheMainMenu()
    {
        Fixture.Fresh();
        Application.LoadLevel("First Scene");
        Host.Frame();
        // Kept from First Scene so the same bar can still be read after Main Menu has loaded.
        var bar = GlobalObject.instance.loadingBar;
        Host.RunFrames(3);
        Assert.True(Unibiller.Initialised);
        Assert.Equal("Main Menu", Application.loadedLevelName);
        Host.RunFrames(3);
        Assert.True(bar.value >= 0.23f);
        // A fresh save starts with 50 coins.
        Assert.Equal("50", MainScreen.instance.totalCoinsLeftText.text);
        Assert.True(PlayerPrefs.HasKey("Show Goals After Third Run"));
        Assert.Equal(1, PlayerPrefs.GetInt("First Boot"));
        // Each scene's duration event is paired with an end: event when the scene is left. The
        // last Main Menu entry has no end yet.
        Assert.Equal(new[] { "scene_First Scene_duration", "end:scene_First Scene_duration", "scene_Main Menu_duration", "end:scene_Main Menu_duration", "scene_Main Menu_duration" },
            System.Array.FindAll(Fixture.Events(), e => e.Contains("_duration")));
        Fixture.NoErrors();
    }

    [Fact]
    public void WithoutBillingTheLoadingBarRisesForFiveSecondsThenTheMenuLoads()
    {
        Fixture.Fresh();
        Application.LoadLevel("First Scene");
        Host.Frame();
        // With TTCommon disabled, billing never initialises and only the fallback timer moves the
        // game on.
        TTCommon.Instance.enabled = false;
        Host.Advance(2.5f);
        Assert.False(Unibiller.Initialised);
        // Halfway through the fallback, the bar is at about 0.025, roughly 0.01 per second.
        Assert.InRange(GlobalObject.instance.loadingBar.value, 0.02f, 0.03f);
        Fixture.WaitForScene("Main Menu", 0);
        // Main Menu must arrive between five and six seconds of real time.
        Assert.InRange(Time.realtimeSinceStartup, 5f, 6f);
    }

    [Fact]
    public void TheFirstStartRestoresWhatTheStoreOwnsAndSavesIt()
    {
        // A folder unique to this test holds the save, so the second boot reads only what the
        // first boot wrote.
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
        Fixture.Fresh(folder);
        // Items the store already owns before the first start; restoring them must unlock both
        // makers and save that.
        Unibiller.OwnedForTest.AddRange(new[] { GlobalObject.cannolliMaker, GlobalObject.pizzaCatchMiniGame });
        Application.LoadLevel("First Scene");
        Fixture.WaitForScene("Main Menu", 3);

        Fixture.Boot(folder);
        Assert.Equal((1, 1), (Game.cannoliMakerUnlocked, Game.pizzaCatchUnlocked));
    }

    [Fact]
    public void ASecondStartReadsWhatTheFirstSaved()
    {
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
        Fixture.Boot(folder);
        Game.NumCoins = 12345;
        GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.cannolliMaker);

        Fixture.Boot(folder);
        // Coins are shown with a thousands separator.
        Assert.Equal("12,345", MainScreen.instance.totalCoinsLeftText.text);
        Assert.Equal(1, Game.cannoliMakerUnlocked);
        Assert.Equal(0, Game.gelatoMakerUnlocked);
    }

    [Fact]
    public void ReloadingTheMainMenuRestartsNoSceneTimer()
    {
        Fixture.Boot();
        int before = Fixture.Events().Length;
        Application.LoadLevel("Main Menu");
        Host.RunFrames(2);
        // Only events logged after the reload are searched.
        Assert.DoesNotContain("scene_Main Menu_duration", Fixture.Events()[before..]);
    }
}
