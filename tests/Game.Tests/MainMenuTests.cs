/*
 * Drives the booted main menu through clicks, key presses and simulated time, and checks what each
 * screen shows and what it calls out to. Every test starts with Fixture.Boot and then uses Host to
 * step frames or advance time, so an assertion placed between two Advance calls pins down when a
 * delayed step fires. Booths reads the booth map's generated items, and Escape gives the tests
 * that need it one back-key press. Coins, PlayerPrefs, the last alert and the logged events are
 * not reset between steps, so the order of actions within a test matters.
 */
using System.Linq;
using Prime31;
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    /// <summary>
    /// Read fresh on each use, because the settings screen moves the main camera and the test
    /// compares its x position before and after.
    /// </summary>
    static Transform Camera => UnityEngine.Camera.main.transform;

    /// <summary>
    /// Casts each generated item to a GameObject and takes its BoothItem in generation order, so
    /// indexes 1, 2, 3, 6 and 9 in the tests below always mean the same booths.
    /// </summary>
    static BoothItem[] Booths() =>
        BoothSelectionScreen.instance.boothItemGenerationScript.items.Cast<GameObject>().Select(g => g.GetComponent<BoothItem>()).ToArray();

    [Fact]
    public void MainMenuShowsCoinsAndItsButtonsDoTheirWork()
    {
        Fixture.Boot();
        // Setting the coin total updates the label at once with thousands grouped, so 1234567
        // reads as 1,234,567.
        Game.NumCoins = 1234567;
        Assert.Equal("1,234,567", MainScreen.instance.totalCoinsLeftText.text);

        // The settings screen sits 20 units to the right; one frame after each button, the camera
        // is expected to be there, then back at 0.
        Fixture.Click("Settings Button");
        Host.Frame();
        Assert.Equal(20f, Camera.position.x);
        Fixture.Click("Settings Screen/Back Button");
        Host.Frame();
        Assert.Equal(0f, Camera.position.x);

        // The more-apps location is reported loaded, and time advanced, before the button is
        // pressed, so the show request has something to show.
        PsdkEventSystem.Instance.RaiseLocationLoaded("moreApps", 1);
        Host.Advance(2f);
        Fixture.Click("More Games Button");
        Assert.Contains("moreApps", PsdkStandIn.ShownLocations);
        Assert.Contains("More_Apps", Fixture.Events());

        // The first click happens with no reachability set, so the connection alert appears and no
        // page opens; only the click after reachability is set opens the page.
        Fixture.Click("Privacy Policy Button");
        Assert.Equal("Please check your internet connection and try again.", EtceteraAndroid.LastAlert.message);
        Assert.Null(Host.LastOpenedURL);
        Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
        Fixture.Click("Privacy Policy Button");
        Assert.Equal("http://www.tabtale.com/privacy-policy/", Host.LastOpenedURL);

        // Reset restores the starting 50 coins within three frames and leaves the Main Menu scene
        // loaded.
        Fixture.Click("Reset Container/Reset Button");
        Host.RunFrames(3);
        Assert.Equal("50", MainScreen.instance.totalCoinsLeftText.text);
        Assert.Equal("Main Menu", Application.loadedLevelName);

        // The tween and effect start at once; the booth screen is still hidden at 0.9 s and shown,
        // with the main screen hidden, by 1.1 s.
        Fixture.Click("Play Button");
        Assert.True(MainScreen.instance.playTween.enabled);
        Assert.NotNull(GameObject.Find("PlayButtonEffect(Clone)"));
        Host.Advance(0.9f);
        Assert.False(BoothSelectionScreen.instance.gameObject.activeSelf);
        Host.Advance(0.2f);
        Assert.True(BoothSelectionScreen.instance.gameObject.activeSelf);
        Assert.False(MainScreen.instance.gameObject.activeSelf);

        Fixture.NoErrors();
    }

    /// <summary>
    /// Holds Escape for one frame and releases it on the next, so code that reacts to the key going
    /// down sees exactly one press per call.
    /// </summary>
    static void Escape()
    {
        Host.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Host.SetKey(KeyCode.Escape, false);
        Host.Frame();
    }

    [Fact]
    public void EscapeClosesTheTopPopupThenAsksToQuit()
    {
        Fixture.Boot();
        // Registers a prefab under the path PushPopup loads, so the stack can instantiate it and
        // parent it under the object tagged Root.
        Host.RegisterAsset("Popups/Test", new GameObject("Test Popup")).AddComponent<Popup>();
        var popup = MenuStack.PushPopup<Popup>("Popups/Test");
        Assert.Same(GameObject.FindGameObjectWithTag("Root").transform, popup.transform.parent);

        // The first Escape closes the pushed popup and raises no alert; with the stack empty, the
        // next Escape asks to quit.
        Escape();
        // Compared with == rather than Assert.Null, because a destroyed Unity object compares
        // equal to null while the reference itself is not null.
        Assert.True(popup == null);
        Assert.Null(EtceteraAndroid.LastAlert.message);

        Escape();
        Assert.Equal("Do you really want to quit?", EtceteraAndroid.LastAlert.message);
        // Answering No and waiting half a second must not quit; the third Escape asks again, and
        // Yes quits.
        EtceteraAndroidManager.RaiseAlertButtonClicked("No");
        Host.Advance(0.5f);
        Assert.False(Host.QuitCalled);

        Escape();
        EtceteraAndroidManager.RaiseAlertButtonClicked("Yes");
        Host.Advance(0.5f);
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void EscapeOnTheBoothMapGoesBackToTheMainScreen()
    {
        Fixture.Boot();
        Fixture.OpenBoothMap();
        Escape();
        // The state is fetched before time moves on; 0.2 s after Escape it plays backwards at
        // speed -1, and 1.5 s after it the main screen is back.
        var take = BoothSelectionScreen.instance.boothMenuAnimation["Take 001"];
        Host.Advance(0.2f);
        Assert.Equal(-1f, take.speed);
        Host.Advance(1.3f);
        Assert.True(MainScreen.instance.gameObject.activeSelf);
        Assert.False(BoothSelectionScreen.instance.gameObject.activeSelf);
        Assert.False(MainMenuScreenHandler.startAtBoothSelect);
    }

    [Fact]
    public void BoothMapShowsBoothsWithLocksAndOpensTheirScenes()
    {
        Fixture.Boot();
        // An empty scene registered under DartThrow lets the dart booth's load succeed.
        Host.RegisterScene("DartThrow", () => { });
        Fixture.OpenBoothMap();
        var booths = Booths();
        Assert.Equal(Variables.boothSelect, booths.Select(b => (int)b.gameType).ToArray());
        Assert.Equal(new[] { "PizzaBooth", "Booth_MysteryBooth", "GelatoBooth", "DartThrowBooth", "DownAClownBooth", "Coin_Booth", "Booth_Store",
            "SodaMachineBooth", "MozzarrellaSticksBooth", "Booth_Video", "SkeeBallBooth", "SpaghettiBooth", "PizzaBoy" },
            booths.Select(b => b.imageSprite.spriteName).ToArray());
        // Exactly four booths start locked, listed in map order; booth 1 also shows its question
        // mark, and booth 9 carries a FreeCoinsButton.
        Assert.Equal(new[] { GameType.CannoliMaker, GameType.GelatoMaker, GameType.MozarellaSticksMaker, GameType.PizzaCatch },
            booths.Where(b => b.lockSprite.gameObject.activeSelf).Select(b => b.gameType).ToArray());
        Assert.True(booths[1].mysteryQuestionMark.activeSelf);
        Assert.NotNull(booths[9].GetComponent<FreeCoinsButton>());
        Fixture.NoErrors();

        // Clicking the locked gelato booth logs Booth_Select with the gelato product id as Clicks,
        // plus a Failed_Purchase, and loads no scene.
        Fixture.Click(booths[2].gameObject);
        Assert.Contains(PsdkStandIn.LoggedEvents, e => e.name == "Booth_Select" && e.parameters["Clicks"] == GlobalObject.gelatoMaker);
        Assert.Contains(PsdkStandIn.LoggedEvents, e => e.name == "Failed_Purchase");
        Assert.Equal("Main Menu", Application.loadedLevelName);

        // Completing the cannoli purchase unlocks booth 1 at once and swaps its sprite from the
        // mystery image to CannoliBooth.
        Unibiller.CompletePurchaseForTest(GlobalObject.cannolliMaker);
        Assert.False(booths[1].lockSprite.gameObject.activeSelf);
        Assert.Equal("CannoliBooth", booths[1].imageSprite.spriteName);

        // An unlocked booth loads its scene between 0.4 and 0.6 s after the click and sets the
        // current game type.
        Fixture.Click(booths[3].gameObject);
        Host.Advance(0.4f);
        Assert.Equal("Main Menu", Application.loadedLevelName);
        Host.Advance(0.2f);
        Assert.Equal("DartThrow", Application.loadedLevelName);
        Assert.Equal(GameType.DartThrow, Game.currentGameType);
    }

    [Fact]
    public void BoothMapPopulatedAgainRefreshesOnlyTheNewBooths()
    {
        Fixture.Boot();
        Fixture.OpenBoothMap();
        var gen = BoothSelectionScreen.instance.boothItemGenerationScript;
        // The generated-item counter is zeroed before populating again, so the second pass numbers
        // from the start; after a frame and a refresh the map still holds 13 booths.
        BoothItem.noOfItemsGenerated = 0;
        gen.PopulateItems(gen.itemPrefab, gen.noOfColumns, gen.noOfRows);
        Host.Frame();
        BoothSelectionScreen.instance.RefreshBooth();
        Assert.Equal(13, Booths().Length);
    }

    [Fact]
    public void MakerStoreBoothHidesOnceEverythingIsOwnedAndGoalsShowFromTheThirdRun()
    {
        Fixture.Boot();
        Host.RegisterAsset("Panels/Panel - Goal", new GameObject("Goal"));
        // Owning buy-all and setting the goals counter to 3, then reloading Main Menu with
        // isStarting false, shows the goal panel and hides the buy-all button; on the map, booth 6
        // is hidden and no booth is locked.
        Unibiller.CompletePurchaseForTest(GlobalObject.buyAllMakers);
        PlayerPrefs.SetInt("Show Goals After Third Run", 3);
        Game.isStarting = false;
        Application.LoadLevel("Main Menu");
        Host.Frame();
        Fixture.OpenBoothMap();
        Assert.False(Booths()[6].gameObject.activeSelf);
        Assert.DoesNotContain(Booths(), b => b.lockSprite.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("UI Root/Goal(Clone)"));
        Assert.False(MainScreen.instance.buyAllButton.activeSelf);
    }

    [Fact]
    public void SoundAndMusicTogglesMuteAndAreSavedForTheNextStart()
    {
        // Both boots get the same new temporary folder, so the second boot reads back only what
        // this test saved.
        string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
        Fixture.Boot(folder);
        var music = MainScreen.instance.mainMenuMusic;
        // The added UIPlaySound lets the test see the sound toggle disable click sounds.
        var clickSound = GameObject.Find("Play Button").AddComponent<UIPlaySound>();
        Assert.False(music.mute);
        Assert.Equal("Music On", AudioSettingsNGUI.instance.musicText.text);

        Fixture.Click("Music Button");
        Assert.True(music.mute);
        Assert.Equal("Music Off", AudioSettingsNGUI.instance.musicText.text);
        Assert.False(AudioSettingsNGUI.instance.musicButton.value);
        // Turning sound off leaves the music mute as it was.
        Fixture.Click("Sound Button");
        Assert.False(clickSound.enabled);
        Assert.Equal("Sound Off", AudioSettingsNGUI.instance.soundText.text);
        Assert.True(music.mute);
        PlayerPrefs.Save();

        // After the second boot both statuses read 0; turning sound back on plays a one-shot clip,
        // saves Sound Status as 1 and still leaves the music muted.
        Fixture.Boot(folder);
        Host.Advance(0.1f);
        Assert.Equal(0, AudioSettingsNGUI.soundStatus);
        Assert.Equal(0, AudioSettingsNGUI.musicStatus);
        Assert.True(MainScreen.instance.mainMenuMusic.mute);
        Assert.Equal("Sound Off", AudioSettingsNGUI.instance.soundText.text);
        Fixture.Click("Sound Button");
        Assert.NotNull(GameObject.Find("One shot audio"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound Status"));
        Assert.True(MainScreen.instance.mainMenuMusic.mute);
    }

    [Fact]
    public void AudioButtonSilencesTheListenerAndRestoreAsksTheStore()
    {
        Fixture.Boot();
        // The no-ads product is marked owned before restoring, so the restore sets No Ads Unlocked
        // to 1 within a frame.
        Unibiller.OwnedForTest.Add(GlobalObject.noAdvertisement);
        SettingScreenScript.instance.RestoreAllPurchasesClicked();
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("No Ads Unlocked"));
        var audio = Object.FindObjectOfType<AudioOnOffScript>();
        Assert.Equal(1f, AudioListener.volume);
        // The button silences everything through AudioListener.volume, 1 to 0, shows the off
        // sprite and saves Audio Status as 0.
        audio.OnAudioButtonClicked();
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(audio.audioOffSprite.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Audio Status"));
    }
}
