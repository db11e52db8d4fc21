using System;
using System.Linq;
using UnityEngine;
using static Fixture;

/// <summary>
/// The shared mini game scene builder. Use: after Fixture.Fresh()/Boot(), MiniGameScene.Register("DartThrow", s => {...});
/// then MiniGameScene.FromBooth("DartThrow") (booted: taps that booth, waits for the scene) or Load("DartThrow"),
/// and StartRound() to press Start. MiniGameScene.Current is the loaded scene's parts.
/// Every scene holds: a camera tagged MainCamera; a "UI Root" (tag Root) with MiniGame (paywall on, name = scene name,
/// home "Main Menu", 3 prizes), its "Paywall" panel (coins/plays/cost labels, "Buy Plays Button", "Coin Store Button"),
/// "Start Button", "Toybox Button", "Leave Button", a Scoreboard, a ScoreTimer and a CommonCoinStuffs coin bar; and the
/// prefabs "Popups/Popup_Prize" ("Close Prize Button") and "Popups/Popup_Toybox" ("Close Toybox Button", toys "Toy 0..2").
/// The callback builds the game part before anything wakes: add objects, set inspector fields with
/// Fixture.Set(obj, "_field", value), wire events (s.Game.OnGameStarted.AddListener(...)); s.UseScoreboard() and
/// s.UseTimer() wire the shared score parts the usual way.
/// </summary>
public static class MiniGameScene
{
    public const int PrizeCount = 3;

    public class Parts
    {
        public string Name;
        public Camera Camera;
        public GameObject Root;
        public MiniGame Game;
        public Scoreboard Board;
        public ScoreTimer Timer;
        public PrizeModel Prizes;
        public UILabel CoinsLabel, PlaysLabel, CostLabel, CoinBarLabel;

        /// Start resets the scoreboard.
        public void UseScoreboard() => Game.OnGameStarted.AddListener(Board.Reset);

        /// Start starts the timer, pause/resume pause it, its end resets it and finishes the round.
        public void UseTimer()
        {
            Game.OnGameStarted.AddListener(Timer.StartTimer);
            Game.OnGamePaused.AddListener(() => Timer.Pause(true));
            Game.OnGameResumed.AddListener(() => Timer.Pause(false));
            Timer.OnFinished.AddListener(Timer.Reset);
            Timer.OnFinished.AddListener(Game.FinishGame);
        }
    }

    /// The parts of the mini game scene built last.
    public static Parts Current;

    /// Registers the scene under name (a GameType member name) and the prize and toybox popups.
    public static void Register(string name, Action<Parts> build)
    {
        Host.Build(() =>
        {
            var toybox = Host.RegisterAsset("Popups/Popup_Toybox", ToyboxPrefab());
            Host.RegisterAsset("Popups/Popup_Prize", PrizePrefab(toybox.GetComponent<ToyboxPopup>()));
        });
        Host.RegisterScene(name, () => Build(name, build));
    }

    static void Build(string name, Action<Parts> build)
    {
        var s = Current = new Parts { Name = name, Camera = Scenes.MainCamera() };
        s.Root = Scenes.Obj("UI Root", null, "Root");
        s.Root.AddComponent<UIPanel>();
        var game = s.Game = Scenes.Obj("Mini Game", s.Root).AddComponent<MiniGame>();
        var paywall = Scenes.Obj("Paywall", s.Root);
        s.CoinsLabel = Label("Coins Label", paywall);
        s.PlaysLabel = Label("Plays Label", paywall);
        s.CostLabel = Label("Cost Label", paywall);
        Scenes.Button("Buy Plays Button", paywall, game, "OnPurchaseMorePlaysClicked");
        Scenes.Button("Coin Store Button", paywall, game, "OpenCoinStore");
        Scenes.Button("Toybox Button", s.Root, game, "OpenToybox");
        Scenes.Button("Leave Button", s.Root, game, "LeaveGame");
        var atlas = Scenes.Obj("Prize Atlas").AddComponent<UIAtlas>();
        s.Prizes = Set(new PrizeModel(), "_atlas", atlas);
        Set(s.Prizes, "_definitions", Enumerable.Range(0, PrizeCount)
            .Select(i => Set(Set(new PrizeDefinition(), "_prizeName", name + " Prize " + i), "_spriteName", name + "_toy" + i)).ToArray());
        Set(game, "_usePaywall", true);
        Set(game, "_miniGameName", name);
        Set(game, "_homeSceneName", "Main Menu");
        Set(game, "_numCoinsLabel", s.CoinsLabel);
        Set(game, "_numPlaysLabel", s.PlaysLabel);
        Set(game, "_morePlaysCostLabel", s.CostLabel);
        Set(game, "_startButtonObj", Scenes.Button("Start Button", s.Root, game, "StartGame"));
        Set(game, "_paywallObjs", new[] { paywall });
        Set(game, "_prizeModel", s.Prizes);

        s.Board = Scenes.Obj("Scoreboard", s.Root).AddComponent<Scoreboard>();
        Set(s.Board, "_scoreLabel", Label("Score Label", s.Board.gameObject));
        s.Timer = Scenes.Obj("Score Timer", s.Root).AddComponent<ScoreTimer>();
        Set(s.Timer, "_scoreLabel", Label("Timer Score Label", s.Timer.gameObject));
        Set(s.Timer, "_clockHand", Scenes.Obj("Clock Hand", s.Timer.gameObject).transform);
        var coinBar = Scenes.Obj("Coin Bar", s.Root).AddComponent<CommonCoinStuffs>();
        Set(coinBar, "_label", s.CoinBarLabel = Label("Coin Bar Label", coinBar.gameObject));
        build?.Invoke(s);
    }

    /// A popup prefab root with its opening tween and a close button.
    static T PopupPrefab<T>(string name, string closeButton) where T : Popup
    {
        var popup = PopupWithTween<T>(new GameObject(name), 0.25f, Vector3.one);
        Scenes.Button(closeButton, popup.gameObject, popup, "Dismiss");
        return popup;
    }

    static GameObject PrizePrefab(ToyboxPopup toybox)
    {
        var popup = PopupPrefab<PrizePopup>("Popup_Prize", "Close Prize Button");
        Set(popup, "_prizeSprite", Scenes.Obj("Prize Sprite", popup.gameObject).AddComponent<UISprite>());
        Set(popup, "_prizeLabel", Label("Prize Label", popup.gameObject));
        Set(popup, "_toyboxPopupPrefab", toybox);
        return popup.gameObject;
    }

    static GameObject ToyboxPrefab()
    {
        var popup = PopupPrefab<ToyboxPopup>("Popup_Toybox", "Close Toybox Button");
        var content = Scenes.Obj("Content", popup.gameObject);
        Set(popup, "_contentTransform", content.transform);
        for (int i = 0; i < PrizeCount; i++)
        {
            var toy = Scenes.Obj("Toy " + i, content).AddComponent<ToyItem>();
            Set(toy, "_nameLabel", Label("Name", toy.gameObject));
            Set(toy, "_iconSprite", Scenes.Obj("Icon", toy.gameObject).AddComponent<UISprite>());
            var mystery = Scenes.Obj("Mystery", toy.gameObject);
            mystery.AddComponent<TweenScale>();
            Set(toy, "_mysteryObj", mystery);
        }
        return popup.gameObject;
    }

    /// Booted game: taps the named booth on the booth map (as the player would) and runs frames until the scene is up.
    public static Parts FromBooth(string name)
    {
        OpenBoothMap(1.5f);
        Click(Booth(Enum.Parse<GameType>(name)).gameObject);
        WaitForScene(name, 2);
        return Current;
    }

    /// Loads the scene straight away (no booth) and runs a frame.
    public static Parts Load(string name)
    {
        Application.LoadLevel(name);
        Host.RunFrames(2);
        return Current;
    }

    /// Presses Start and runs a frame.
    public static void StartRound()
    {
        Fixture.Click("Start Button");
        Host.Frame();
    }
}
