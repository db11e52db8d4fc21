/*
 * Builds the two scenes from plain GameObjects: Register hands the builders to Host without
 * running them, and each builder makes objects with Obj, wires NGUI clicks with Button and then
 * fills the fields the game's scripts read. Every field is set after its AddComponent returns;
 * when a builder runs inside Engine.Build, Awake and OnEnable wait until the build ends, so
 * scripts wake with those fields already set. MainMenu makes its camera first and hands that
 * camera's transform to the booth screen.
 */
using UnityEngine;

/// <summary>
/// The engine's part for the first two scenes: builds "First Scene" and "Main Menu" in code, with the
/// inspector fields set as the scene files would set them. The tests build their scenes on top of these.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("First Scene", FirstScene);
        Host.RegisterScene("Main Menu", MainMenu);
    }

    /// <summary>
    /// A null parent leaves a root object; SetParent with false keeps the new object's local
    /// values, so a child sits at its parent's origin. A tag given here must be one the project
    /// defines.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// A child with an NGUI button whose click runs target's method, as the scene's inspector wires it.
    public static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method)
    {
        // EventDelegate names the method as a string, so it must match a method on target's type;
        // no collider is added here, unlike in BoothItemPrefab.
        var go = Obj(name, parent);
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
        return go;
    }

    public static Camera MainCamera()
    {
        // Tagged MainCamera so that Camera.main finds it; each scene builds its own camera and
        // audio listener.
        var cam = Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
        cam.gameObject.AddComponent<AudioListener>();
        return cam;
    }

    static void FirstScene()
    {
        MainCamera();
        var global = Obj("GlobalObject");
        var globalObject = global.AddComponent<GlobalObject>();
        globalObject.loadingBar = Obj("Loading Bar", global).AddComponent<UISlider>();
        global.AddComponent<InAppBridge>();
        global.AddComponent<NativeAlertManager>();
        Obj("TTCommon").AddComponent<TTCommon>();
    }

    static void MainMenu()
    {
        var camera = MainCamera();
        camera.gameObject.AddComponent<MainMenuCameraMovement>();
        var root = Obj("UI Root", null, "Root");
        root.AddComponent<UIPanel>();

        var main = Obj("Main Screen", root);
        var mainScreen = main.AddComponent<MainScreen>();
        // Resources.Load gives null when no clip exists at that path, leaving the music source
        // without a clip.
        var music = Obj("Menu Music", main, "Music").AddComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("Sounds/MenuMusic");
        mainScreen.mainMenuMusic = music;
        var play = Button("Play Button", main, mainScreen, "PlayButtonClicked");
        // An NGUI tween animates while it is enabled, so the play tween starts switched off.
        mainScreen.playTween = play.AddComponent<TweenScale>();
        mainScreen.playTween.enabled = false;
        // A bare GameObject is handed to Host.RegisterAsset under this path, and the field keeps
        // what that call returns.
        mainScreen.playButtonEffect = Host.RegisterAsset("Effects/PlayButtonEffect", new GameObject("PlayButtonEffect"));
        mainScreen.particlesCamera = Obj("Particles Camera", main);
        Button("Settings Button", main, mainScreen, "SettingsButtonClicked");
        mainScreen.resetContainer = Obj("Reset Container", main).transform;
        // Deactivating resetContainer also hides the reset button inside it and stops its clicks.
        Button("Reset Button", mainScreen.resetContainer.gameObject, mainScreen, "ResetButtonClicked");
        mainScreen.buyAllButton = Button("Buy All Button", main, mainScreen, "BuyAllButtonClicked");
        mainScreen.makerStoreButton = Button("Maker Store Button", main, mainScreen, "MakerStoreButtonClicked");
        Button("Coin Store Button", main, mainScreen, "CoinStoreButtonClicked");
        // The more-games button starts inactive and takes no clicks until something activates it.
        mainScreen.moreGamesButton = Button("More Games Button", main, mainScreen, "OnSelterexRayButtonClicked");
        mainScreen.moreGamesButton.SetActive(false);
        Button("Privacy Policy Button", main, mainScreen, "PrivacyPolicyClicked");
        mainScreen.totalCoinsLeftText = Obj("Coins Label", main).AddComponent<UILabel>();

        var effects = main.AddComponent<MainMenuEffects>();
        // MainMenuEffects shares the play and maker-store button objects with MainScreen.
        effects.playButton = play;
        effects.storeButton = mainScreen.makerStoreButton;
        effects.boy = Obj("Boy", main);
        effects.bird = Obj("Bird", main);
        effects.title = Obj("Title", main);
        effects.whopSound = Obj("Whop", main).AddComponent<AudioSource>();
        effects.boyRandomPosScript = effects.boy.AddComponent<SmoothRandomPosition>();
        effects.birdRandomPosScript = effects.bird.AddComponent<SmoothRandomPosition>();
        effects.boyRandomPosScript.enabled = effects.birdRandomPosScript.enabled = false;

        var booth = Obj("Booth Selection Screen", root);
        var boothScreen = booth.AddComponent<BoothSelectionScreen>();
        var book = Obj("Book", booth);
        boothScreen.boothMenuAnimation = book.AddComponent<Animation>();
        book.AddComponent<Renderer>();
        boothScreen.myCamera = camera.transform;
        boothScreen.bookOpenCloseEffect = Obj("Book Effect", booth);
        var scroll = Obj("Scroll View", booth);
        boothScreen.scrollView = scroll.AddComponent<UIScrollView>();
        // The booth screen and the item generation both get these same SpringPanel and
        // UIScrollView instances.
        boothScreen.springPanelScript = scroll.AddComponent<SpringPanel>();
        var generation = boothScreen.boothItemGenerationScript = booth.AddComponent<BoothItemGeneration>();
        generation.itemPrefab = BoothItemPrefab();
        generation.autoPopulate = true;
        // 5 columns by 3 rows give 15 cells, while the item count follows
        // Variables.boothSelect.Length, so a longer array changes the count without edits here.
        generation.noOfColumns = 5;
        generation.noOfRows = 3;
        generation.totalNoOfItems = Variables.boothSelect.Length;
        generation.firstItemPos = Obj("First Item Position", scroll).transform;
        generation.springPanelScript = boothScreen.springPanelScript;
        generation.scrollView = boothScreen.scrollView;
        // The names Back Button and Buy All Button also appear under other screens;
        // GameObject.Find by a bare name returns the first active match, so lookups need the
        // parent path.
        Button("Back Button", booth, boothScreen, "BackButtonClicked");
        Button("Buy All Button", booth, boothScreen, "BuyAllButtonClicked");

        var settings = Obj("Settings Screen", root);
        settings.transform.position = new Vector3(20, 0, 0);
        var settingsScript = settings.AddComponent<SettingScreenScript>();
        settingsScript.restoreButton = Button("Restore Button", settings, settingsScript, "RestoreAllPurchasesClicked");
        settingsScript.restoreStuffs = new[] { settingsScript.restoreButton };
        Button("Back Button", settings, settingsScript, "BackButtonClicked");
        var audio = settings.AddComponent<AudioSettingsNGUI>();
        // Button returns the new GameObject, so UIToggle sits beside its UIButton, and the toggle
        // is what gets stored.
        audio.soundButton = Button("Sound Button", settings, audio, "SoundONOFFButtonClicked").AddComponent<UIToggle>();
        audio.soundText = Obj("Sound Label", audio.soundButton.gameObject).AddComponent<UILabel>();
        audio.musicButton = Button("Music Button", settings, audio, "MusicONOFFButtonClicked").AddComponent<UIToggle>();
        audio.musicText = Obj("Music Label", audio.musicButton.gameObject).AddComponent<UILabel>();
        var audioOnOff = Obj("Audio Button", settings).AddComponent<AudioOnOffScript>();
        audioOnOff.audioOnSprite = Obj("Audio On", audioOnOff.gameObject);
        audioOnOff.audioOffSprite = Obj("Audio Off", audioOnOff.gameObject);
        audioOnOff.themeMusic = Obj("Theme Music", audioOnOff.gameObject).AddComponent<AudioSource>();

        // The handler is its own root object and is linked to the main and booth screens only.
        var handler = Obj("Main Menu Screen Handler").AddComponent<MainMenuScreenHandler>();
        handler.mainScreenScript = mainScreen;
        handler.boothSelectionScreen = boothScreen;
        Obj("Daily Reward Handler").AddComponent<DailyRewardHandler>();
    }

    /// The booth prefab BoothItemGeneration lays out: its picture, lock, mystery mark and confetti.
    static GameObject BoothItemPrefab()
    {
        var item = new GameObject("Booth Item");
        var boothItem = item.AddComponent<BoothItem>();
        // Clicks call ItemClicked on the item's own BoothItem; the BoxCollider is what NGUI's
        // raycasts hit, and the Button helper never adds one.
        item.AddComponent<UIButton>().onClick.Add(new EventDelegate(boothItem, "ItemClicked"));
        item.AddComponent<BoxCollider>();
        boothItem.imageSprite = Obj("Image", item).AddComponent<UISprite>();
        boothItem.lockSprite = Obj("Lock", item).AddComponent<UISprite>();
        boothItem.mysteryQuestionMark = Obj("Mystery", item);
        boothItem.confetti = Obj("Confetti", item);
        return Host.RegisterAsset("Prefabs/Booth Item", item);
    }
}
