/*
 * Drives skee ball and pizza catch end to end on the shared mini game scene. Each builder
 * (SkeeBall, PizzaCatch) is registered under a level name, creates the game objects, wires the
 * controllers' events to the scene's scoreboard or timer, and stores the pieces in static fields.
 * Each test refreshes or boots the fixture, registers a builder, loads or opens its level and
 * starts a round. It then advances simulated time and feeds swipes, triggers, collisions and tilt
 * through Host, asserting on velocities, scores, positions and popups. The static fields hold only
 * the objects built by the builder that ran most recently, so helpers are valid only after it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static Fixture;
using static MiniGameScene;

/// Skee ball and pizza catch on the shared mini game scene, their game parts built as the scene files set them.
public class SkeeBallPizzaCatchTests
{
    /// <summary>
    /// Gives the named, optionally tagged object a BoxCollider so Host trigger and collision calls
    /// have a collider to act on.
    /// </summary>
    static GameObject Solid(string name, string tag = null)
    {
        var go = Scenes.Obj(name, null, tag);
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>
    /// Filled in by SkeeBall; hand is the container the controller puts the throwable ball into,
    /// and Ball and Body read its first child.
    /// </summary>
    static SkeeBallController skee;
    static Transform hand;

    /// Lane with the controller, its ball prefab (tagged Projectile), hoops of 10 and 50, the retainer and the ground.
    static void SkeeBall(Parts s)
    {
        s.UseScoreboard();
        var ball = Scenes.Obj("SkeeBall", null, "Projectile");
        // The Projectile tag is what the hoop test shows a hoop needs before it scores: the
        // Ground-tagged object entering a hoop scores nothing.
        foreach (var t in new[] { typeof(SkeeBall), typeof(TrailRenderer), typeof(Rigidbody), typeof(BoxCollider) }) ball.AddComponent(t);
        // Registered under its prefab path as well as written into the controller's prefab field.
        Host.RegisterAsset("Prefabs/SkeeBall", ball);
        skee = Scenes.Obj("SkeeBall Controller").AddComponent<SkeeBallController>();
        Set(skee, "_skeeBallItemPrefab", ball);
        Set(skee, "_skeeBallQueueContainer", Scenes.Obj("Ball Queue").transform);
        Set(skee, "_skeeBallPlayerContainer", hand = Scenes.Obj("Player Hand").transform);
        ((UnityEvent)Get(skee, "_onGameFinished")).AddListener(s.Game.FinishGame);
        s.Game.OnGameStarted.AddListener(skee.StartGame);
        // Each hoop is a solid with a HoopTrigger whose private score is set to 10 or 50. Set
        // returns the component, so Get can read its score event, which adds that amount to the
        // scoreboard.
        foreach (int points in new[] { 10, 50 })
            ((HoopEvent)Get(Set(Solid("Hoop " + points).AddComponent<HoopTrigger>(), "_score", points), "_onScore")).AddListener(s.Board.OffsetScore);
        Solid("Collider_Retainer");
        Solid("Ground", "Ground");
    }

    /// <summary>
    /// Throws while the hand is empty, so callers must first advance past the first pop, about 1.1
    /// s after the start as the queue test shows.
    /// </summary>
    static GameObject Ball => hand.GetChild(0).gameObject;
    static Rigidbody Body => Ball.GetComponent<Rigidbody>();

    /// A swipe on the ball in hand, in screen fractions.
    static void Swipe(float dx, float dy)
    {
        // Presses at pixel (100, 100) and releases dx screen widths right and dy heights up. For
        // example, (0.125, 0.5) is expected to give velocity (37.5, 0, 400).
        var ball = Ball;
        Host.MouseDown(ball, new Vector3(100, 100));
        Host.MouseUp(ball, new Vector3(100 + dx * Screen.width, 100 + dy * Screen.height));
    }

    static void Enter(string name) => Host.TriggerEnter(Ball, GameObject.Find(name));

    /// <summary>
    /// Loads the skee level directly, starts a round and advances 1.2 s so the first ball is
    /// already in hand and kinematic.
    /// </summary>
    static Parts SkeeRound()
    {
        Fixture.Fresh();
        Register("SkeeBall", SkeeBall);
        var s = Load("SkeeBall");
        StartRound();
        Host.Advance(1.2f);
        return s;
    }

    [Fact]
    public void SkeeBallFromItsBoothThrowsThreeBallsScoresHoopsAndGivesAPrize()
    {
        Fixture.Boot();
        Register("SkeeBall", SkeeBall);
        var s = FromBooth("SkeeBall");
        Assert.Equal("SkeeBall", Application.loadedLevelName);
        StartRound();
        // The hand is empty right after the start; the ball arrives only after the one-second pop.
        Assert.Equal(0, hand.childCount);
        Host.Advance(1.2f);
        Assert.True(Body.isKinematic);

        Swipe(0.125f, 0.5f);
        Assert.False(Body.isKinematic);
        Assert.Equal(new Vector3(37.5f, 0, 400), Body.velocity);
        Enter("Hoop 50");
        Assert.Equal("50", ((UILabel)Get(s.Board, "_scoreLabel")).text);

        // A longer swipe throws faster: three quarters of the screen height gives z 525, against
        // 400 for half.
        Swipe(0, 0.75f);
        Assert.Equal(525, Body.velocity.z);
        Enter("Hoop 10");
        // The third ball hits nothing. By 5.1 s it is gone and the queue is spent, so the round
        // ends with 50 + 10 = 60 and a prize popup.
        Swipe(0, 0.75f);
        Host.Advance(5.1f);
        Assert.Equal(0, hand.childCount);
        Assert.Equal(60, s.Board.Score);
        Assert.NotNull(Object.FindObjectOfType<PrizePopup>());
        Assert.False(s.Game.PlayingGame);
        Assert.True(GameObject.Find("Start Button").activeSelf);
        Assert.Equal("2", s.PlaysLabel.text);
        Fixture.NoErrors();
    }

    [Fact]
    public void SkeeBallQueuesABallAFramePopsTheFirstAfterASecondAndFinishesOnlyAfterTheThird()
    {
        Fixture.Fresh();
        Register("SkeeBall", SkeeBall);
        Load("SkeeBall");
        StartRound();
        // One ball is queued per frame; after two frames all three exist, at z 0, 2 and 4.
        Host.RunFrames(2);
        var balls = Object.FindObjectsOfType<SkeeBall>();
        Assert.Equal(new[] { 0f, 2f, 4f }, balls.Select(b => b.transform.position.z).OrderBy(z => z).ToArray());
        // At 0.8 s nothing is in hand yet; by 1.1 s the first ball sits at the hand's origin.
        Host.Advance(0.8f);
        Assert.Equal(0, hand.childCount);
        Host.Advance(0.3f);
        Assert.Equal(Vector3.zero, Ball.transform.localPosition);

        // The first two balls reaching the ground keep the round going with another ball in hand;
        // only the third ends it.
        for (int i = 0; i < 2; i++) { Swipe(0, 0.5f); Enter("Ground"); }
        Assert.True(Current.Game.PlayingGame);
        Assert.Equal(1, hand.childCount);
        Swipe(0, 0.5f);
        Enter("Ground");
        Assert.False(Current.Game.PlayingGame);
        Fixture.NoErrors();
    }

    [Fact]
    public void ASkeeBallSwipeUnderFivePercentOfTheScreenIsIgnoredAndABackwardOneStillThrowsForward()
    {
        SkeeRound();
        // A swipe of 3 % on both axes is under the 5 % threshold, so the ball stays kinematic and
        // still.
        Swipe(0.03f, 0.03f);
        Assert.True(Body.isKinematic);
        Assert.Equal(Vector3.zero, Body.velocity);
        // A down-left swipe still throws forward at z 400. Only the sideways part keeps its sign,
        // at the same ratio as 0.125 to 37.5: -0.0625 gives -18.75.
        Swipe(-0.0625f, -0.25f);
        Assert.Equal(new Vector3(-18.75f, 0, 400), Body.velocity);
        var thrown = Ball;
        // The thrown ball is alive at 4.8 s and gone by 5.1 s, when Body already reads a new
        // kinematic ball in hand.
        Host.Advance(4.8f);
        Assert.True(thrown);
        Host.Advance(0.3f);
        Assert.False(thrown);
        Assert.True(Body.isKinematic);
    }

    [Fact]
    public void TheRetainerKeepsTheSkeeBallAndTurnsItBackAndHoopsScoreOnlyProjectiles()
    {
        var s = SkeeRound();
        Swipe(0, 0.5f);
        var ball = Ball;
        // Entering and then leaving the retainer keeps the ball alive and reverses its forward
        // speed to -400.
        Enter("Collider_Retainer");
        Host.TriggerExit(ball, GameObject.Find("Collider_Retainer"));
        Assert.True(ball);
        Assert.Equal(-400, Body.velocity.z);

        var hoop = GameObject.Find("Hoop 10");
        // A Ground-tagged object entering the hoop scores nothing. The ball scores 10 and is
        // destroyed, and Body then reads the next ball in hand.
        Host.TriggerEnter(hoop, GameObject.Find("Ground"));
        Assert.Equal(0, s.Board.Score);
        Host.TriggerEnter(hoop, ball);
        Assert.Equal(10, s.Board.Score);
        Assert.False(ball);
        Assert.True(Body.isKinematic);
    }

    [Fact]
    public void OnlyTheSkeeBallInHandCanBeThrownAndOnlyOnce()
    {
        SkeeRound();
        // A ball still in the queue, not in hand: a half-screen swipe on it must leave it still.
        var queued = Object.FindObjectsOfType<SkeeBall>().First(b => b.transform.parent != hand).gameObject;
        Host.MouseDown(queued, new Vector3(100, 100));
        Host.MouseUp(queued, new Vector3(100, 100 + Screen.height / 2));
        Assert.Equal(Vector3.zero, queued.GetComponent<Rigidbody>().velocity);
        var ball = Ball;
        Swipe(0, 0.5f);
        // A second swipe through Ball must leave the first throw's velocity of (0, 0, 400)
        // unchanged.
        Swipe(0, 0.5f);
        Assert.Equal(new Vector3(0, 0, 400), ball.GetComponent<Rigidbody>().velocity);
        // After the thrown ball's lifetime, the queued ball swiped earlier still exists.
        Host.Advance(5.1f);
        Assert.True(queued);
        Fixture.NoErrors();
    }

    /// <summary>
    /// Filled in by PizzaCatch; ground is the object whose collisions count as a pizza reaching the
    /// floor.
    /// </summary>
    static PizzaGenerator generator;
    static PizzaCatcher catcher;
    static GameObject tiltHint, ground;

    /// The camera looks along +z (screen right is world +x), the generator with its smoke and pizza prefab above, the
    /// catcher with its walk animation and tilt hint below, and the ground.
    static void PizzaCatch(Parts s)
    {
        s.UseTimer();
        // The camera sits back at z -10, so the catcher and generator at z 2 lie in front of it.
        s.Camera.transform.position = new Vector3(0, 0, -10);
        var pizza = Scenes.Obj("Pizza");
        foreach (var t in new[] { typeof(DroppingPizza), typeof(Renderer), typeof(Rigidbody), typeof(BoxCollider) }) pizza.AddComponent(t);
        Host.RegisterAsset("Prefabs/Pizza", pizza);

        catcher = Solid("Pizza Boy").AddComponent<PizzaCatcher>();
        catcher.transform.position = new Vector3(0, -3, 2);
        var walk = catcher.gameObject.AddComponent<PackedSprite>();
        walk.animations = new[] { new UVAnimation_Auto { name = "Walk", frameCount = 8, loopCycles = -1 } };
        Set(catcher, "_animations", walk);
        Set(catcher, "_mainCamera", s.Camera);
        // The tilt hint is parented to the scene root and handed to the catcher to show or hide.
        tiltHint = Scenes.Obj("Tilt Device", s.Root);
        tiltHint.AddComponent<TiltObject>();
        Set(catcher, "_tiltDevice", tiltHint);

        generator = Scenes.Obj("Pizza Generator").AddComponent<PizzaGenerator>();
        generator.transform.position = new Vector3(0, 3.8f, 2);
        Set(generator, "_pizzaPrefab", pizza);
        Set(generator, "_pizzaSmoke", Scenes.Obj("Smoke", generator.gameObject).AddComponent<ParticleSystem>());
        // Each single-listener event adds one to the timer's score for a catch and takes one away
        // for a drop.
        Set(generator, "_onPizzaCaught", Event(s.Timer.IncrementScore));
        Set(generator, "_onPizzaDropped", Event(s.Timer.DecrementScore));
        ground = Solid("Ground", "Ground");

        // UnityEvent calls listeners in the order they were added, so a start resets both parts
        // before activating them. Pause deactivates them, resume reactivates them, and the timer's
        // end deactivates them so the catcher stops walking.
        s.Game.OnGameStarted.AddListener(generator.Reset);
        s.Game.OnGameStarted.AddListener(catcher.Reset);
        s.Game.OnGameStarted.AddListener(generator.Activate);
        s.Game.OnGameStarted.AddListener(catcher.Activate);
        s.Game.OnGamePaused.AddListener(generator.Deactivate);
        s.Game.OnGamePaused.AddListener(catcher.Deactivate);
        s.Game.OnGameResumed.AddListener(generator.Activate);
        s.Game.OnGameResumed.AddListener(catcher.Activate);
        s.Timer.OnFinished.AddListener(generator.Deactivate);
        s.Timer.OnFinished.AddListener(catcher.Deactivate);
    }

    /// <summary>
    /// Wraps one action in a new UnityEvent so it can be written into a serialized event field
    /// through Set.
    /// </summary>
    static UnityEvent Event(UnityAction call)
    {
        var e = new UnityEvent();
        e.AddListener(call);
        return e;
    }

    static DroppingPizza[] Pizzas() => Object.FindObjectsOfType<DroppingPizza>();

    /// Runs until the generator's next tick has dropped a new pizza, and returns it.
    static DroppingPizza NextPizza()
    {
        int before = Pizzas().Length;
        // Steps one frame at a time until the DroppingPizza count grows, giving up after 300
        // frames, then returns the last pizza found.
        for (int i = 0; i < 300 && Pizzas().Length == before; i++) Host.Frame();
        return Pizzas().Last();
    }

    static Parts PizzaRound()
    {
        Fixture.Fresh();
        Register("PizzaCatch", PizzaCatch);
        var s = Load("PizzaCatch");
        StartRound();
        return s;
    }

    [Fact]
    public void PizzaCatchOnceBoughtOpensFromItsBoothAndCountsCaughtAndDroppedPizzasUntilTheTimeIsUp()
    {
        Fixture.Boot();
        Register("PizzaCatch", PizzaCatch);
        Fixture.OpenBoothMap();
        var booth = Fixture.Booth(GameType.PizzaCatch);
        // While locked, the booth click leads to the Main Menu. A test purchase unlocks it at
        // once, and a second click loads PizzaCatch.
        Assert.True(booth.lockSprite.gameObject.activeSelf);
        Fixture.Click(booth.gameObject);
        Host.Advance(1);
        Assert.Equal("Main Menu", Application.loadedLevelName);
        Unibiller.SetPriceForTest(GlobalObject.pizzaCatchMiniGame, "$1.99", "USD");
        Unibiller.CompletePurchaseForTest(GlobalObject.pizzaCatchMiniGame);
        Assert.False(booth.lockSprite.gameObject.activeSelf);
        Fixture.Click(booth.gameObject);
        Host.Advance(1);
        Assert.Equal("PizzaCatch", Application.loadedLevelName);

        var s = Current;
        StartRound();
        // Tilting left first makes the later right tilt a change of direction.
        Host.SetTilt(new Vector3(-0.2f, 0, 0));
        var first = NextPizza();
        // The second pizza lands on the caught first one. It counts as a catch ("02") and becomes
        // a child of the first pizza.
        Host.Collide(first.gameObject, catcher.gameObject);
        var second = NextPizza();
        Host.Collide(second.gameObject, first.gameObject);
        Assert.Equal("02", ((UILabel)Get(s.Timer, "_scoreLabel")).text);
        Assert.Same(first.transform, second.transform.parent);
        // The second pizza had been caught, so reaching the ground now costs a point, leaving 1.
        Host.Collide(second.gameObject, ground);
        Assert.Equal(1, s.Timer.Score);
        Host.SetTilt(new Vector3(0.2f, 0, 0));
        // A right tilt moves the catcher in +x, and the stacked first pizza keeps the same offset
        // from it to three decimals.
        float x = catcher.transform.position.x, offset = first.transform.position.x - x;
        Host.Frame();
        Assert.True(catcher.transform.position.x > x);
        Assert.Equal(offset, first.transform.position.x - catcher.transform.position.x, 3);

        // Thirty seconds run the timer out and the game ends with a prize. The timer's finish also
        // deactivates the catcher, so it stays put for five more seconds.
        Host.Advance(30);
        Assert.False(s.Game.PlayingGame);
        Assert.NotNull(Object.FindObjectOfType<PrizePopup>());
        x = catcher.transform.position.x;
        Host.Advance(5);
        Assert.Equal(x, catcher.transform.position.x);
        Fixture.NoErrors();
    }

    [Fact]
    public void APizzaCountsCaughtOnceLandedAndDroppedOnlyIfItWasCaughtFirst()
    {
        var s = PizzaRound();
        var straight = NextPizza();
        // A pizza reaching the ground without having been caught is destroyed and costs nothing.
        Host.Collide(straight.gameObject, ground);
        Assert.False(straight);
        Assert.Equal(0, s.Timer.Score);

        var pizza = NextPizza();
        var queue = pizza.GetComponent<Renderer>().material.renderQueue;
        // Two collisions with the catcher land the pizza only once: the render queue rises by
        // exactly one and the score by one.
        Host.Collide(pizza.gameObject, catcher.gameObject);
        Host.Collide(pizza.gameObject, catcher.gameObject);
        Assert.Equal(PizzaState.Landed, pizza.State);
        Assert.Equal(queue + 1, pizza.GetComponent<Renderer>().material.renderQueue);
        Assert.Same(catcher.transform, pizza.transform.parent);
        Assert.Equal(1, s.Timer.Score);
        // A landed pizza reaching the ground counts as dropped, taking the score back to 0.
        Host.Collide(pizza.gameObject, ground);
        Assert.Equal(0, s.Timer.Score);
        Fixture.NoErrors();
    }

    [Fact]
    public void ThePizzaGeneratorTurnsAndDropsAPizzaOnEachTickOnlyWhileActiveStaysWithinItsBordersAndResetClearsIt()
    {
        PizzaRound();
        // The border is the world x of the screen's right edge plus 1.5. Every tick flips the
        // generator's direction (1, -1, ...), and each drop stays within plus or minus that
        // border, at the generator's y 3.8 and z 2.
        float borderX = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 1.5f;
        var xs = Enumerable.Range(0, 6).Select(i => { var p = NextPizza(); return (p.transform.position.x, (float)Get(generator, "_direction")); }).ToArray();
        Assert.Equal(new[] { 1f, -1f, 1f, -1f, 1f, -1f }, xs.Select(p => p.Item2));
        Assert.All(xs, p => Assert.InRange(p.x, -borderX, borderX));
        Assert.Equal(6, Pizzas().Length);
        Assert.All(Pizzas(), p => Assert.Equal(new Vector2(3.8f, 2), new Vector2(p.transform.position.y, p.transform.position.z)));

        // While deactivated, no pizzas are added over 10 s. After one pizza has reached the
        // ground, Reset removes all of them by the next frame and returns the generator to x 0.
        generator.Deactivate();
        Host.Advance(10);
        Assert.Equal(6, Pizzas().Length);
        Host.Collide(Pizzas()[0].gameObject, ground);
        generator.Reset();
        Host.Frame();
        Assert.Empty(Pizzas());
        Assert.Equal(0, generator.transform.position.x);
        Fixture.NoErrors();
    }

    [Fact]
    public void TheCatcherKeepsItsDirectionInsideTheTiltDeadZoneHidesTheHintOnItsFirstMoveAndStopsAtTheBorder()
    {
        PizzaRound();
        var walk = catcher.GetComponent<PackedSprite>();
        // The hint is already hidden once the round has started, and the walk animation is
        // playing.
        Assert.False(tiltHint.activeSelf);
        Assert.True(walk.IsAnimating());
        float x = catcher.transform.position.x;
        // Tilts of size 0.009 sit inside the dead zone and keep the current direction, which is
        // rightward at the start. A tilt of 0.011 turns the catcher: -0.011 sends it left, and a
        // later +0.009 still moves it left.
        Host.SetTilt(new Vector3(-0.009f, 0, 0));
        Host.Frame();
        Assert.True(catcher.transform.position.x > x);
        Host.SetTilt(new Vector3(-0.011f, 0, 0));
        Host.Frame();
        x = catcher.transform.position.x;
        Host.SetTilt(new Vector3(0.009f, 0, 0));
        Host.Frame();
        Assert.True(catcher.transform.position.x < x);
        // Five seconds of right tilt walk the catcher to the world x of the screen's right edge.
        // There it stops, and so does its animation.
        Host.SetTilt(new Vector3(0.011f, 0, 0));
        Host.Advance(5);
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, catcher.transform.position.x, 3);
        Assert.False(walk.IsAnimating());

        // Reset puts the catcher back at the position the builder gave it.
        catcher.Reset();
        Assert.Equal(new Vector3(0, -3, 2), catcher.transform.position);
        Fixture.NoErrors();
    }

    [Fact]
    public void TiltingRightWalksTheCatcherTowardTheScreensRightEdgeAndTheGeneratorMovesSmoothly()
    {
        PizzaRound();
        // After a left tilt, one frame of right tilt moves the catcher 1 to 50 screen pixels to
        // the right. The generator moves only 0.001 to 0.1 in that frame, with no jump.
        Host.SetTilt(new Vector3(-0.2f, 0, 0));
        Host.Frame();
        float x = Camera.main.WorldToScreenPoint(catcher.transform.position).x, g = generator.transform.position.x;
        Host.SetTilt(new Vector3(0.2f, 0, 0));
        Host.Frame();
        Assert.InRange(Camera.main.WorldToScreenPoint(catcher.transform.position).x - x, 1, 50);
        Assert.InRange(Mathf.Abs(generator.transform.position.x - g), 0.001f, 0.1f);
    }
}
