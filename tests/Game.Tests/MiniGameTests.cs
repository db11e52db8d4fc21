/*
 * Builds the two mini game scenes in code through MiniGameScene, with per-game parts that wire
 * each game's controllers to the shared game, scoreboard and timer events, then plays rounds with
 * simulated input, collisions and time. Register must come before Load or FromBooth, which build
 * the scene and apply the registered part builder; FromBooth enters through the main menu's booth
 * after Boot, while Load opens the scene directly after Fresh. DartThrow sets the static board
 * each time its scene is built, and Throw and the scoring theory read it, so both need a DartThrow
 * scene loaded first. Get and Set take fields by their string names, so renaming a field breaks
 * these tests rather than the build.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static Fixture;
using S = MiniGameScene;

/// Jobs 18-20: the mini game flow (paywall, prizes, toybox), dart throw and down a clown.
public class MiniGameTests
{
    /// <summary>
    /// Holds the dartboard of the most recently built DartThrow scene.
    /// </summary>
    static GameObject board;

    /// Dart throw's game part: the darts controller with its dart prefab and the dartboard 5 units ahead.
    static void DartThrow(S.Parts s)
    {
        // Dart throw keeps its score on the scoreboard rather than on a timer.
        s.UseScoreboard();
        // The dart prefab is tagged Projectile so the board counts it, and it is kinematic with no
        // gravity and its box collider off, so it stays in hand until thrown.
        var dart = new GameObject("Dart") { tag = "Projectile" };
        var body = dart.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        dart.AddComponent<BoxCollider>().enabled = false;
        // The entry tween slides the dart from y -3 to -1 after a 0.3 s delay; the spin tween
        // starts disabled.
        var entry = dart.AddComponent<TweenPosition>();
        entry.from = new Vector3(0, -3, 0);
        entry.to = new Vector3(0, -1, 0);
        entry.delay = entry.duration = 0.3f;
        var spin = dart.AddComponent<TweenRotation>();
        spin.enabled = false;
        // Set returns its target, so the calls nest to fill two private fields on the same Dart,
        // and the tip gets its own collider on a child.
        Set(Set(dart.AddComponent<Dart>(), "_spinTween", spin), "_tipCollider", Scenes.Obj("Tip", dart).AddComponent<BoxCollider>());
        Host.RegisterAsset("DartThrow/Dart", dart);

        // The controller instantiates each new dart from this registered prefab.
        var darts = Set(Scenes.Obj("Darts").AddComponent<DartsController>(), "_dartPrefab", dart);
        board = Scenes.Obj("Dartboard");
        // Board centre at (0, 1, 5), thin in z; Throw and the scoring theory place hits at offsets
        // from this position, half a unit in front of it.
        board.transform.position = new Vector3(0, 1, 5);
        board.transform.localScale = new Vector3(1, 1, 0.1f);
        board.AddComponent<BoxCollider>();
        var dartboard = Set(board.AddComponent<Dartboard>(), "_scoreLabel", board.AddComponent<UILabel>());
        dartboard._centerTransform = Scenes.Obj("Center", board).transform;
        ((UnityEvent<int>)Get(dartboard, "_onHit")).AddListener(s.Board.OffsetScore);
        ((UnityEvent)Get(darts, "_onFinish")).AddListener(s.Game.FinishGame);
        // With the two listeners above, board hits add to the scoreboard and the controller's
        // finish ends the game, while the game's start and active-state events drive the
        // controller.
        s.Game.OnGameStarted.AddListener(darts.StartGame);
        s.Game.OnActiveStateChanged.AddListener(darts.SetActive);
    }

    /// Down a clown's game part: the blaster with its ball prefab, and three clowns 5.2 units ahead.
    static void DownAClown(S.Parts s)
    {
        // Down a clown runs against the timer, which also keeps the score.
        s.UseTimer();
        // The ball prefab is tagged Projectile so the clowns count it, and has a 3 s lifespan and
        // a registered burst prefab.
        var ball = new GameObject("Ball") { tag = "Projectile" };
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<BoxCollider>();
        Set(Set(ball.AddComponent<BurstProjectile>(), "_lifeSpan", 3f), "_burstPrefab", Host.RegisterAsset("DownAClown/Burst", new GameObject("Burst")));
        var blaster = Scenes.Obj("Blaster").AddComponent<ClownBlaster>();
        blaster._shootPoint = Scenes.Obj("Shoot Point", blaster.gameObject).transform;
        // Shots start from (0, -4, 0); the hit test checks that the ball's velocity points from
        // here toward the clicked clown.
        blaster._shootPoint.position = new Vector3(0, -4, 0);
        blaster._camera = s.Camera;
        Set(blaster, "_ballPrefab", Host.RegisterAsset("DownAClown/Ball", ball));
        s.Game.OnActiveStateChanged.AddListener(blaster.SetActive);
        // Three clowns at x -2, 0 and 2, depth 5.2; each pops up from zero height over 0.3 s, has
        // a splat child with its own tweens and adds its hits to the timer's score.
        for (int i = 0; i < 3; i++)
        {
            var go = Scenes.Obj("Clown " + i);
            go.transform.position = new Vector3(i * 2 - 2, 0, 5.2f);
            go.AddComponent<BoxCollider>();
            var pop = go.AddComponent<TweenScale>();
            pop.from = new Vector3(1, 0, 1);
            pop.duration = 0.3f;
            var splat = Scenes.Obj("Splat", go);
            Set(Set(splat.AddComponent<MessagePop>(), "_positionTween", splat.AddComponent<TweenPosition>()), "_scaleTween", splat.AddComponent<TweenScale>());
            var clown = Set(Set(go.AddComponent<ClownPopup>(), "_popTween", pop), "_hitObj", Scenes.Obj("Hit", go));
            Set(Set(clown, "_splatSprite", splat.AddComponent<SpriteRenderer>()), "_whackSprites", new[] { Resources.Load<Sprite>("Whack") });
            ((UnityEvent)Get(clown, "_onHit")).AddListener(s.Timer.IncrementScore);
            // Every clown follows the game's active state, so opening the toybox makes them
            // unhittable.
            s.Game.OnActiveStateChanged.AddListener(clown.SetActive);
        }
    }

    /// <summary>
    /// The controller's private current dart, the one in hand.
    /// </summary>
    static Dart CurrentDart() => (Dart)Get(Object.FindObjectOfType<DartsController>(), "_currentDart");

    /// Swipes the dart in hand upward and lands it on the board at (x, y) from its centre.
    static void Throw(float x, float y)
    {
        var dart = CurrentDart().gameObject;
        Host.MouseDown(dart, new Vector3(500, 100));
        Host.MouseUp(dart, new Vector3(520, 400));
        dart.transform.position = board.transform.position + new Vector3(x, y, -0.5f);
        Host.Collide(dart, board);
    }

    static string Prize() => ((UILabel)Get(Object.FindObjectOfType<PrizePopup>(), "_prizeLabel")).text;

    static ClownPopup Clown() => GameObject.Find("Clown 0").GetComponent<ClownPopup>();

    /// <summary>
    /// Steps single frames, at most 200, until the clown's collider is on, which is when it can be
    /// hit.
    /// </summary>
    static void UntilUp(ClownPopup clown)
    {
        for (int i = 0; i < 200 && !clown.GetComponent<Collider>().enabled; i++) Host.Frame();
    }

    [Fact]
    public void PlayingFromTheBoothUsesAPlayWinsAPrizeTheToyboxUnlocksAndLeaveGoesHome()
    {
        Fixture.Boot();
        // No extra parts: only the shared mini game layout.
        S.Register("DownAClown", null);
        var s = S.FromBooth("DownAClown");
        // From the booth: 3 plays, a cost of 5, and the 50 boot coins in both coin labels.
        Assert.Equal(new[] { "3", "5", "50", "50" }, new[] { s.PlaysLabel.text, s.CostLabel.text, s.CoinsLabel.text, s.CoinBarLabel.text });
        // Starting spends one play, 3 to 2, and saves the count under MiniGamePaywall_DownAClown.
        S.StartRound();
        Assert.True(s.Game.PlayingGame);
        Assert.Equal("2", s.PlaysLabel.text);
        Assert.Equal(2, PlayerPrefs.GetInt("MiniGamePaywall_DownAClown"));

        // The toybox pauses with timeScale 0; closing it resumes within half a second.
        Fixture.Click("Toybox Button");
        Assert.True(s.Game.Paused);
        Assert.Equal(0, Time.timeScale);
        Fixture.Click("Close Toybox Button");
        Host.Advance(0.5f);
        Assert.False(s.Game.Paused);
        Assert.Equal(1, Time.timeScale);

        // Finishing shows a prize and brings the start button back. The toybox then lists three
        // toys, two locked and the won one named, and the last character of the prize's name picks
        // the saved toy key.
        s.Game.FinishGame();
        Host.Frame();
        string won = Prize();
        Assert.True(GameObject.Find("Start Button").activeSelf);
        Fixture.Click("Close Prize Button");
        Host.Advance(0.5f);
        Fixture.Click("Toybox Button");
        Host.Frame();
        var names = Object.FindObjectsOfType<ToyItem>().Select(t => ((UILabel)Get(t, "_nameLabel")).text).OrderBy(n => n);
        Assert.Equal(new[] { ToyItem.LockedName, ToyItem.LockedName, won }.OrderBy(n => n), names);
        Assert.Equal(1, PlayerPrefs.GetInt("DownAClown_DownAClown_toy" + won[^1]));

        // Leaving returns to Main Menu within three frames with timeScale back at 1.
        Fixture.Click("Leave Button");
        Host.RunFrames(3);
        Assert.Equal("Main Menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
        Fixture.NoErrors();
    }

    [Fact]
    public void WithNoPlaysLeftStartBuysThreeForFiveCoinsOrOpensTheCoinStoreWhenShort()
    {
        // Fresh starts without the boot; Host.Build registers the coin store popup so a short
        // purse has a popup to open.
        Fixture.Fresh();
        Host.Build(() => Host.RegisterAsset("Popups/Popup_CoinStore", new GameObject("Coin Store")).AddComponent<CoinStorePopup>());
        S.Register("DartThrow", null);
        S.Register("DownAClown", null);
        // With 0 plays saved, starting buys plays: 50 - 5 = 45 coins, 3 plays bought and one used,
        // leaving 2.
        PlayerPrefs.SetInt("MiniGamePaywall_DartThrow", 0);
        var s = S.Load("DartThrow");
        S.StartRound();
        Assert.Equal(45, Game.NumCoins);
        Assert.Equal(("45", "2", 2), (s.CoinsLabel.text, s.PlaysLabel.text, PlayerPrefs.GetInt("MiniGamePaywall_DartThrow")));

        s = S.Load("DownAClown");
        Assert.Equal("3", s.PlaysLabel.text);
        // 4 coins are one short of the cost of 5, so starting opens the coin store and changes
        // neither coins nor plays.
        s.Game.NumPlays = 0;
        Game.NumCoins = 4;
        S.StartRound();
        Assert.False(s.Game.PlayingGame);
        Assert.NotNull(Object.FindObjectOfType<CoinStorePopup>());
        Assert.Equal((4, "0"), (Game.NumCoins, s.PlaysLabel.text));
    }

    [Fact]
    public void WithoutThePaywallStartNeedsNoPlaysAndAMissingNameStopsAwake()
    {
        Fixture.Fresh();
        // The part builders switch off DartThrow's paywall and blank DownAClown's name; without
        // the paywall the Paywall panel is hidden, a round starts with no plays and no play count
        // is saved.
        S.Register("DartThrow", s => Set(s.Game, "_usePaywall", false));
        S.Register("DownAClown", s => Set(s.Game, "_miniGameName", ""));
        var p = S.Load("DartThrow");
        Assert.False(GameObject.Find("UI Root").transform.FindChild("Paywall").gameObject.activeSelf);
        S.StartRound();
        Assert.True(p.Game.PlayingGame);
        Assert.False(PlayerPrefs.HasKey("MiniGamePaywall_DartThrow"));
        // The blank name logs the inspector error while the scene loads.
        S.Load("DownAClown");
        Assert.Contains(Host.Errors, e => e.Contains("No _miniGameName has been set in the Inspector."));
    }

    [Fact]
    public void DartThrowFromItsBoothScoresThreeDartsThenGivesAPrize()
    {
        Fixture.Boot();
        S.Register("DartThrow", DartThrow);
        var s = S.FromBooth("DartThrow");
        S.StartRound();
        // Each throw waits a second for the next dart; three throws total 95 points and leave
        // three darts in the scene.
        Host.Advance(1);
        Throw(0, 0);
        Host.Advance(1);
        Throw(0.1f, 0);
        Host.Advance(1);
        Throw(0, 0.3f);
        Assert.Equal(95, s.Board.Score);
        Assert.Equal(3, Object.FindObjectsOfType<Dart>().Length);
        // The prize popup is expected between 0.9 and 1.1 s after the third dart, once the game
        // has stopped.
        Host.Advance(0.9f);
        Assert.Null(Object.FindObjectOfType<PrizePopup>());
        Host.Advance(0.2f);
        Assert.StartsWith("DartThrow Prize", Prize());
        Assert.False(s.Game.PlayingGame);
        Fixture.NoErrors();
    }

    [Fact]
    public void ADartFliesOnlyOnALongEnoughSwipeAndItsFirstContactBringsTheNextWhichIsTouchableAfterItsEntry()
    {
        Fixture.Fresh();
        S.Register("DartThrow", DartThrow);
        S.Load("DartThrow");
        S.StartRound();
        Host.Advance(1);
        var dart = CurrentDart();
        var body = dart.GetComponent<Rigidbody>();
        // A swipe of (20, 20) leaves the dart kinematic, so it does not fly; the longer swipe
        // below launches it with the asserted velocity.
        Host.MouseDown(dart.gameObject, new Vector3(500, 100));
        Host.MouseUp(dart.gameObject, new Vector3(520, 120));
        Assert.True(body.isKinematic);
        Host.MouseDown(dart.gameObject, new Vector3(512, 100));
        Host.MouseUp(dart.gameObject, new Vector3(614.4f, 407.2f));
        Assert.False(body.isKinematic);
        Assert.Equal(new Vector3(0.5f, 1.6f, 5f).ToString(), body.velocity.ToString());
        // Two contacts bring only one new dart, which shows that only the first contact counts;
        // the stuck dart is kinematic again.
        Host.Collide(dart.gameObject, board);
        Host.Collide(dart.gameObject, board);
        Assert.Equal(2, Object.FindObjectsOfType<Dart>().Length);
        Assert.True(body.isKinematic);
        var next = CurrentDart().GetComponent<Collider>();
        Host.Advance(0.45f);
        Assert.False(next.enabled);                      // off until its entry tween (0.3 s delay + 0.3 s) ends
        Host.Advance(0.3f);
        Assert.True(next.enabled);
    }

    /// <summary>
    /// Each case places the hit at (x, y) from the board's centre and gives the expected score;
    /// (0.01, 0.01) scores 50 and (0.5, 0) scores nothing.
    /// </summary>
    [Theory]
    [InlineData(0.3f, 0, 6)]
    [InlineData(-0.052f, 0.295f, 5)]
    [InlineData(0.3f, -0.02f, 6)]
    [InlineData(0, -0.3f, 3)]
    [InlineData(-0.2f, 0, 33)]
    [InlineData(0.1f, 0, 25)]
    [InlineData(0.01f, 0.01f, 50)]
    [InlineData(0.5f, 0, 0)]
    public void TheDartboardScoresAProjectileBySectorAndRing(float x, float y, int score)
    {
        Fixture.Fresh();
        S.Register("DartThrow", DartThrow);
        var s = S.Load("DartThrow");
        // An untagged object scores nothing; the same object, tagged Projectile, then scores the
        // case's value.
        var thing = new GameObject("Thing");
        thing.transform.position = board.transform.position + new Vector3(x, y, -0.5f);
        Host.Collide(thing, board);
        Assert.Equal(0, s.Board.Score);
        thing.tag = "Projectile";
        Host.Collide(thing, board);
        Assert.Equal(score, s.Board.Score);
    }

    [Fact]
    public void DownAClownFromItsBoothHitsARaisedClownAndEndsAfterThirtySeconds()
    {
        Fixture.Boot();
        S.Register("DownAClown", DownAClown);
        var s = S.FromBooth("DownAClown");
        S.StartRound();
        var clown = Clown();
        UntilUp(clown);
        // Pressing fires the ball at once; the test checks that it flies within a small angle of
        // the line from the shoot point to the clown.
        Host.MouseDown(clown.gameObject);
        var ball = GameObject.Find("Ball(Clone)");
        Assert.True(Vector3.Dot(ball.GetComponent<Rigidbody>().velocity.normalized, (clown.transform.position - new Vector3(0, -4, 0)).normalized) > 0.999f);
        Host.MouseUp(clown.gameObject);
        // The hit shows 01 on the timer's label, turns on the splat and destroys the ball, which
        // then compares as false.
        Host.Collide(ball, clown.gameObject);
        Assert.Equal("01", ((UILabel)Get(s.Timer, "_scoreLabel")).text);
        Assert.True(clown.transform.FindChild("Splat").gameObject.activeSelf);
        Assert.False(ball);
        // After 30 s the timer ends the round and a prize appears.
        Host.Advance(30);
        Assert.StartsWith("DownAClown Prize", Prize());
        Fixture.NoErrors();
    }

    [Fact]
    public void AClownCanBeHitOnlyWhileUpAndRetractsAfterAHit()
    {
        Fixture.Fresh();
        S.Register("DownAClown", DownAClown);
        var s = S.Load("DownAClown");
        S.StartRound();
        var clown = Clown();
        var ball = new GameObject("Shot") { tag = "Projectile" };
        // Hits before the clown is up do not count; once up, one hit scores, the clown is down
        // again 0.25 s later, and then it rises again.
        Host.Collide(ball, clown.gameObject);
        Assert.Equal(0, s.Timer.Score);
        UntilUp(clown);
        Host.Collide(ball, clown.gameObject);
        Assert.Equal(1, s.Timer.Score);
        Host.Advance(0.25f);
        Assert.False(clown.GetComponent<Collider>().enabled);
        UntilUp(clown);
        Assert.True(clown.GetComponent<Collider>().enabled);
        // a clown deactivated while up (the toybox opens) can't be hit, and stays down
        Fixture.Click("Toybox Button");
        Host.Collide(new GameObject("Shot") { tag = "Projectile" }, clown.gameObject);
        Assert.Equal(1, s.Timer.Score);
        Host.Advance(10);
        Assert.False(clown.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void TheTimerHaltsWhileTheToyboxIsOpenSoundsInTheLastFiveSecondsAndEndsTheRound()
    {
        Fixture.Fresh();
        // A clip is registered under "timer" so the last-seconds sound has something to play.
        Host.RegisterAsset("timer", AudioClip.Create("timer", 30, 1, 10, false));
        S.Register("DownAClown", DownAClown);
        var s = S.Load("DownAClown");
        S.StartRound();
        var hand = (Transform)Get(s.Timer, "_clockHand");
        // 20 of the 30 s have run, with the hand near 240 degrees; 10 s with the toybox open leave
        // it where it is.
        Host.Advance(20);
        Fixture.Click("Toybox Button");
        float angle = hand.localEulerAngles.z;
        Host.Advance(10);
        Assert.Equal(angle, hand.localEulerAngles.z);
        Assert.InRange(angle, 239, 241);
        Fixture.Click("Close Toybox Button");
        // The sound plays in the last five seconds of playing time: none at 24.5 s, a one-shot by
        // 25.5 s; 5 s later, at 30.5 s, the round is over with the hand at 180.
        Host.Advance(4.5f);
        Assert.Null(GameObject.Find("One shot audio"));
        Host.Advance(1);
        Assert.NotNull(GameObject.Find("One shot audio"));
        Assert.True(s.Game.PlayingGame);
        Host.Advance(5);
        Assert.False(s.Game.PlayingGame);
        Assert.Equal(180, hand.localEulerAngles.z, 1);
    }
}
