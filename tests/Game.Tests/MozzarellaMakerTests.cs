/*
 * Builds the mozzarella sticks maker scene in code and plays its screens with simulated clicks,
 * drags, tilts and time. Register gives MakerScene the manager component and one builder per
 * screen; when screen numbers are given only those are built, so a test can Open straight onto one
 * screen. Each builder creates the objects its screen manager expects and fills its fields, and
 * the coating screens share Sticks, which lays out four draggable sticks and the bowl box and lets
 * each screen add its own dip or coat script. Stick, Dip, Roll and Alpha then find these objects
 * by name to drive and check them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static MakerScene;

public class MozzarellaMakerTests
{
    const string Scene = "MozarellaSticksMaker";

    /// The maker scene and its seven screens (only those named, when given) under the folder.
    static void Register(string folder = "MS", params int[] only)
    {
        // Every build puts the same manager on the maker object; the list pairs screen numbers 1,
        // 2, 4 and 6 to 9 with their builders.
        MakerScene.Register(Scene, folder, m => m.Maker.AddComponent<MozzarellaMakerManagerScript>());
        NumberedScreens(folder, "MS", only, (1, S1), (2, S2), (4, S4), (6, S6), (7, S7), (8, S8), (9, S9));
    }

    static void S1(GameObject s)
    {
        var m = s.AddComponent<MSScreen1Manager>();
        // Egg fills the screen's crack and yolk fields through its out parameters.
        m.fullEgg = Egg(s, Obj("Egg", s, -2, 2), m, out m.eggCrack1, out m.eggCrack2, out m.eggYork);
        m.waterBottle = Obj("Water Bottle", s, 2, 2);
        // The bottle is tilted to pour; the first-screen test finds that tilting the other way
        // pours nothing and that the bottle hides once it is empty.
        m.waterBottle.AddComponent<TiltObject>();
        m.waterPourImage = Obj("Water Pour", m.waterBottle);
        m.targetLiquidWater = Obj("Water In Bowl", s).transform;
        m.pouringAngle = 60;
        m.fillingSpeed = 1;
        m.waterAnimation = Anim(Obj("Water Toy", s), 15, 0);
    }

    static void S2(GameObject s)
    {
        var m = s.AddComponent<MSScreen2Manager>();
        // Screen 2 mixes by alpha and screen 4 by scale, both with the paid mixer.
        m.mixScript = Mixer(s, Rendered("Batter", s), IngredientMixingScreen.MixingType.Alpha, 0.5f, paidMixer: true);
        m.liquidAnimations = new[] { Anim(Obj("Liquid", s), 15, 0) };
    }

    static void S4(GameObject s)
    {
        var m = s.AddComponent<MSScreen4Manager>();
        m.mixScript = Mixer(s, Rendered("Batter", s), IngredientMixingScreen.MixingType.Scale, 0.5f, paidMixer: true);
        m.elementTranslationScript = Bits(s, 1, "Bit 1", "Bit 2");
        m.liquidAnimation = Anim(Obj("Liquid", s), 15, 0);
    }

    /// Four sticks below a coating bowl (the box from (-1.5, 2) to (1.5, 0.5)); dip adds the parts each needs.
    static Renderer[] Sticks(GameObject s, Action<GameObject, Transform, Transform> dip)
    {
        // Both the dip and the coat scripts receive these two corners.
        var topLeft = Obj("Bowl Top Left", s, -1.5f, 2).transform;
        var bottomRight = Obj("Bowl Bottom Right", s, 1.5f, 0.5f).transform;
        return Enumerable.Range(0, 4).Select(i =>
        {
            // Sticks sit at x -1.5, -0.5, 0.5 and 1.5, y -2; a stick dropped outside the bowl is
            // expected back at its place.
            var stick = Rendered("Stick " + i, s, i - 1.5f, -2);
            Draggable(stick.gameObject, 3, 0, back: true);
            dip(stick.gameObject, topLeft, bottomRight);
            return stick;
        }).ToArray();
    }

    static void S6(GameObject s)
    {
        var m = s.AddComponent<MSScreen6Manager>();
        // Screen 6 also needs the stick item prefab for the choice list, and each dipped stick
        // gets a done spot straight above it at y 3.
        m.mozarellaStickPrefab = Item<MozzarellaStickItem>("MS Stick");
        m.sticks = Sticks(s, (g, topLeft, bottomRight) =>
        {
            g.AddComponent<RandomSpaceMovement>();
            // When a dip completes, the script calls UpdateStickCoatingCount on the manager by
            // name, and four such calls end the screen.
            var d = g.AddComponent<StickDipScript>();
            (d.topLeft, d.bottomRight, d.scriptToCallWhenDone, d.methodToCallWhenDone) = (topLeft, bottomRight, m, "UpdateStickCoatingCount");
            d.correctImage = Obj("Tick", g);
            d.finalPos = Obj(g.name + " Done", s, g.transform.localPosition.x, 3).transform;
        });
    }

    /// <summary>
    /// Screens 7 and 8 coat by dragging rather than dipping and report to the same method.
    /// </summary>
    static void Coat(GameObject s, MonoBehaviour m) => Sticks(s, (g, topLeft, bottomRight) =>
    {
        var d = g.AddComponent<DragAndCoatScript>();
        (d.topLeft, d.bottomRight, d.scriptToCallWhenDone, d.methodToCallWhenDone) = (topLeft, bottomRight, m, "UpdateStickCoatingCount");
        d.correctImage = Obj("Tick", g);
    });

    static void S7(GameObject s)
    {
        var m = s.AddComponent<MSScreen7Manager>();
        m.breadCrumbSpread = Rendered("Crumbs", s, 0, 1);
        Coat(s, m);
    }

    static void S8(GameObject s) => Coat(s, s.AddComponent<MSScreen8Manager>());

    static void S9(GameObject s) => s.AddComponent<MSScreen9Manager>().stickTextures = new[] { Rendered("Plated Stick", s).gameObject, Rendered("Plated Stick 2", s).gameObject };

    static GameObject Stick(int i) => Part("Stick " + i);

    /// <summary>
    /// Finds a choice item by its itemIndex, not by its place in the list.
    /// </summary>
    static GameObject StickItem(int i) => UnityEngine.Object.FindObjectsOfType<MozzarellaStickItem>().First(s => s.itemIndex == i).gameObject;

    /// Drags stick i into the bowl and lets go there.
    static void Dip(int i) => Drop(Stick(i), new Vector3(0, 1.2f));

    /// Drags stick i to and fro inside the bowl for about this long.
    static void Roll(int i, float seconds) => Stir(seconds, Stick(i), 0.6f, 1.2f, 0.2f);

    /// <summary>
    /// A stick starts at alpha 1, and dipping brings it to about 0.
    /// </summary>
    static float Alpha(GameObject g) => Tint(g).a;

    [Fact]
    public void MozzarellaSticksGoFromTheBoothThroughEveryScreenToEating()
    {
        Fixture.Boot();
        // The maker is bought first so its booth opens.
        GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.mozzarellaSticksMaker);
        Register();
        var m = FromBooth(GameType.MozarellaSticksMaker);

        Host.Click(Part("Egg")); // 1: crack the egg, pour the water
        Tilt(2);
        Assert.True(WaitDone());

        Next(); // 2: mix
        Stir(3, settle: 0.2f);
        Assert.True(WaitDone(1));

        Next(); // 4: mix again
        Stir(3, settle: 0.2f);
        Assert.True(WaitDone(1));

        Next(); // 6: a mystery stick, dipped four times
        Host.Advance(1);
        // The mystery pick costs 3 of the 50 boot coins, leaving 47, and chooses a texture index
        // from 4 to 9.
        Press(m.Mystery);
        Host.Advance(2.5f);
        Assert.Equal(47, Game.NumCoins);
        int index = MozzarellaMakerManagerScript.instance.currentlySelectedStickTextIndex;
        Assert.InRange(index, 4, 9);
        for (int i = 0; i < 4; i++) Dip(i);
        Assert.True(WaitDone(5));
        Assert.Equal(0, Alpha(Stick(3)), 1);

        // On both crumb screens each stick is rolled for 4.5 s.
        for (int screen = 7; screen <= 8; screen++) // 7 and 8: roll each in the crumbs
        {
            Next();
            for (int i = 0; i < 4; i++) Roll(i, 4.5f);
            Assert.True(WaitDone(1));
        }

        Next(); // 9: decorate, then eat
        Assert.True(m.Gui.decorationScreenGUI.activeSelf);
        // The plated stick wears the texture chosen on screen 6.
        Assert.Equal("MozzarellaStick_" + index, Part("Plated Stick").GetComponent<Renderer>().material.mainTexture.name);
        Eat();
        Fixture.NoErrors();
    }

    [Fact]
    public void FourDippedSticksEndTheScreenAndAnotherChoiceStartsTheCountAgain()
    {
        Fixture.Fresh();
        Register("MS6", 6);
        var m = Open(Scene);
        Host.Advance(1);
        // Item index 1 gives MozzarellaStick_2, so texture numbers run one above item indexes.
        Fixture.Click(UnityEngine.Object.FindObjectsOfType<MozzarellaStickItem>().First(i => i.itemIndex == 1).gameObject);
        Host.Advance(2.5f);
        Assert.Equal("MozzarellaStick_2", Stick(0).GetComponent<Renderer>().material.mainTexture.name);
        // x -2.5 lies left of the bowl box, so the stick returns to its place uncoated.
        Drop(Stick(0), new Vector3(-2.5f, 1));
        Host.Advance(3); // beside the bowl: back in place, not coated
        Assert.Equal(1, Alpha(Stick(0)));
        Assert.True(Stick(0).transform.position == new Vector3(-1.5f, -2));
        for (int i = 0; i < 3; i++) Dip(i);
        // Three of four dips do not end the screen, and a dipped stick's collider stays off.
        Assert.False(WaitDone(5));
        Assert.False(Stick(0).GetComponent<Collider>().enabled);

        // A new choice restores every stick to alpha 1 with its collider on and starts the count
        // again.
        Press(m.Selection.selectionButton); // choosing again: four sticks to dip again
        Fixture.Click(UnityEngine.Object.FindObjectsOfType<MozzarellaStickItem>().First(i => i.itemIndex == 0).gameObject);
        Host.Advance(2.5f);
        Assert.Equal(1, Alpha(Stick(0)));
        Assert.True(Stick(0).GetComponent<Collider>().enabled);
        Dip(2); // a dip, another 1.8 s on, a choice 1 s later: neither dip counts for it (one's done-call lands before the reset, one's after)
        Host.Advance(1.5f);
        Dip(3);
        Host.Advance(1);
        Press(m.Selection.selectionButton);
        Fixture.Click(StickItem(2));
        Host.Advance(2.5f);
        for (int i = 0; i < 3; i++) Dip(i);
        Assert.False(WaitDone(5));
        Dip(3);
        Assert.True(WaitDone(5));
        Assert.Contains(m.Elation.elations, e => e.activeSelf);
    }

    [Fact]
    public void ARefusedMysteryKeepsTheCountAndTheNextPickFreeAndAPaidOneReachesTheLastStick()
    {
        Fixture.Fresh();
        Register("MS6", 6);
        var m = Open(Scene);
        Host.Advance(1);
        RefusedMysteryThenPick(StickItem(1));
        Assert.Equal("MozzarellaStick_2", Stick(0).GetComponent<Renderer>().material.mainTexture.name);
        for (int i = 0; i < 3; i++) Dip(i);
        Assert.False(WaitDone(5));
        Game.NumCoins = 2; // refused: the three dips still count
        Press(m.Mystery);
        Dip(3);
        Assert.True(WaitDone(5));

        Game.NumCoins = 60;
        // Seeding Random makes the twelve paid picks repeatable; at 3 coins each out of 60,
        // together they cover every index from 4 to 9.
        UnityEngine.Random.InitState(1);
        var picks = Enumerable.Range(0, 12).Select(_ =>
        {
            Press(m.Mystery);
            Host.Advance(2);
            return MozzarellaMakerManagerScript.instance.currentlySelectedStickTextIndex;
        }).ToArray();
        Assert.Equal(new[] { 4, 5, 6, 7, 8, 9 }, picks.Distinct().OrderBy(i => i));
    }

    [Fact]
    public void CrumbsCoatOnlyAMovingStickInsideTheBowlAndThinOutPerStick()
    {
        Fixture.Fresh();
        Register("MS7", 7);
        var m = Open(Scene);
        float held = DragReading(Stick(0), k => new Vector3(0, 1.2f), () => Alpha(Stick(0))); // held still in the bowl
        Assert.Equal(held, Alpha(Stick(0)));
        // Moving inside the bowl is what coats: two seconds of rolling bring the alpha at least
        // 0.3 below the held value.
        Host.Advance(1);
        Roll(0, 2);
        Assert.InRange(Alpha(Stick(0)), 0.3f, held - 0.3f);
        Roll(0, 2.5f);
        // After stick 0's 4.5 s in total the crumbs read 0.875; each finished stick takes 0.125,
        // so all four leave 1 - 4 × 0.125 = 0.5.
        Assert.Equal(0.875f, Alpha(Part("Crumbs")), 3);
        for (int i = 1; i < 3; i++) Roll(i, 4.5f);
        Assert.False(WaitDone(1));
        Roll(3, 4.5f);
        Assert.True(WaitDone(1));
        Assert.Equal(0.5f, Alpha(Part("Crumbs")), 3);
    }

    [Fact]
    public void TheWaterAloneDoesNotEndTheFirstScreen()
    {
        Fixture.Fresh();
        Register("MS1", 1);
        Open(Scene);
        TiltBack(2); // the other way nothing pours
        Assert.Equal(0, Part("Water In Bowl").transform.localScale.y);
        // Tilting the right way empties and hides the bottle, but the screen ends only once the
        // egg has been clicked as well.
        Tilt(3);
        Assert.False(Part("Water Bottle").activeSelf);
        Assert.False(WaitDone(1));
        Host.Click(Part("Egg"));
        Assert.True(WaitDone(1.5f));
    }
}
