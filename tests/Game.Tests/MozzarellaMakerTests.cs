using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MozzarellaMakerTests
{
    const string Scene = "MozarellaSticksMaker";

    /// The maker scene and its seven screens (only those named, when given) under the folder.
    static void Register(string folder = "MS", params int[] only)
    {
        MakerScene.Register(Scene, folder, m => m.Maker.AddComponent<MozzarellaMakerManagerScript>());
        var screens = new (int n, Action<GameObject> build)[] { (1, S1), (2, S2), (4, S4), (6, S6), (7, S7), (8, S8), (9, S9) };
        foreach (var (n, build) in screens)
            if (only.Length == 0 || only.Contains(n)) MakerScene.Screen(folder, "MS" + n, build);
    }

    static void S1(GameObject s)
    {
        var m = s.AddComponent<MSScreen1Manager>();
        m.fullEgg = Food.Egg(s, m, out m.eggCrack1, out m.eggCrack2, out m.eggYork);
        m.waterBottle = Food.Obj(s, "Water Bottle", 2, 2);
        m.waterBottle.AddComponent<TiltObject>();
        m.waterPourImage = Food.Obj(m.waterBottle, "Water Pour");
        m.targetLiquidWater = Food.Obj(s, "Water In Bowl").transform;
        m.pouringAngle = 60;
        m.fillingSpeed = 1;
        m.waterAnimation = Food.Anim(s, "Water Toy");
    }

    static void S2(GameObject s)
    {
        var m = s.AddComponent<MSScreen2Manager>();
        m.mixScript = Food.Mixer(s, Food.R(s, "Batter"), IngredientMixingScreen.MixingType.Alpha);
        m.liquidAnimations = new[] { Food.Anim(s, "Liquid") };
    }

    static void S4(GameObject s)
    {
        var m = s.AddComponent<MSScreen4Manager>();
        m.mixScript = Food.Mixer(s, Food.R(s, "Batter"), IngredientMixingScreen.MixingType.Scale);
        m.elementTranslationScript = Food.Bits(s);
        m.liquidAnimation = Food.Anim(s, "Liquid");
    }

    /// Four sticks below a coating bowl (the box from (-1.5, 2) to (1.5, 0.5)); dip adds the parts each needs.
    static Renderer[] Sticks(GameObject s, Action<GameObject, Transform, Transform> dip)
    {
        var topLeft = Food.Obj(s, "Bowl Top Left", -1.5f, 2).transform;
        var bottomRight = Food.Obj(s, "Bowl Bottom Right", 1.5f, 0.5f).transform;
        return Enumerable.Range(0, 4).Select(i =>
        {
            var stick = Food.R(s, "Stick " + i, i - 1.5f, -2);
            Food.Draggable(stick.gameObject);
            dip(stick.gameObject, topLeft, bottomRight);
            return stick;
        }).ToArray();
    }

    static void S6(GameObject s)
    {
        var m = s.AddComponent<MSScreen6Manager>();
        m.mozarellaStickPrefab = MakerScene.Item<MozzarellaStickItem>("MS Stick");
        m.sticks = Sticks(s, (g, topLeft, bottomRight) =>
        {
            g.AddComponent<RandomSpaceMovement>();
            var d = g.AddComponent<StickDipScript>();
            (d.topLeft, d.bottomRight, d.scriptToCallWhenDone, d.methodToCallWhenDone) = (topLeft, bottomRight, m, "UpdateStickCoatingCount");
            d.correctImage = Food.Obj(g, "Tick");
            d.finalPos = Food.Obj(s, g.name + " Done", g.transform.localPosition.x, 3).transform;
        });
    }

    static void Coat(GameObject s, MonoBehaviour m) => Sticks(s, (g, topLeft, bottomRight) =>
    {
        var d = g.AddComponent<DragAndCoatScript>();
        (d.topLeft, d.bottomRight, d.scriptToCallWhenDone, d.methodToCallWhenDone) = (topLeft, bottomRight, m, "UpdateStickCoatingCount");
        d.correctImage = Food.Obj(g, "Tick");
    });

    static void S7(GameObject s)
    {
        var m = s.AddComponent<MSScreen7Manager>();
        m.breadCrumbSpread = Food.R(s, "Crumbs", 0, 1);
        Coat(s, m);
    }

    static void S8(GameObject s) => Coat(s, s.AddComponent<MSScreen8Manager>());

    static void S9(GameObject s) => s.AddComponent<MSScreen9Manager>().stickTextures = new[] { Food.R(s, "Plated Stick").gameObject, Food.R(s, "Plated Stick 2").gameObject };

    static GameObject P(string name) => MakerScene.Part(name);

    static GameObject Stick(int i) => P("Stick " + i);

    /// Drags stick i into the bowl and lets go there.
    static void Dip(int i) => Food.Drop(Stick(i), new Vector3(0, 1.2f));

    /// Drags stick i to and fro inside the bowl for about this long.
    static void Roll(int i, float seconds)
    {
        MakerScene.Drag(Stick(i), new[] { Stick(i).transform.position }
            .Concat(Enumerable.Range(0, (int)(seconds * 30)).Select(k => new Vector3(k % 6 < 3 ? -0.6f : 0.6f, 1.2f))).ToArray());
        Host.Advance(0.2f);
    }

    static float Alpha(GameObject g) => g.GetComponent<Renderer>().material.GetColor("_TintColor").a;

    [Fact]
    public void MozzarellaSticksGoFromTheBoothThroughEveryScreenToEating()
    {
        Fixture.Boot();
        GlobalObject.instance.PurchaseSuccessfulID(GlobalObject.mozzarellaSticksMaker);
        Register();
        var m = Food.FromBooth(GameType.MozarellaSticksMaker);

        Host.Click(P("Egg")); // 1: crack the egg, pour the water
        Food.Tilt(2);
        Assert.True(MakerScene.WaitDone());

        MakerScene.Next(); // 2: mix
        Food.Stir(P("Spoon"), 3);
        Assert.True(MakerScene.WaitDone(1));

        MakerScene.Next(); // 4: mix again
        Food.Stir(P("Spoon"), 3);
        Assert.True(MakerScene.WaitDone(1));

        MakerScene.Next(); // 6: a mystery stick, dipped four times
        Host.Advance(1);
        MakerScene.Press(m.Mystery);
        Host.Advance(2.5f);
        Assert.Equal(47, Game.NumCoins);
        int index = MozzarellaMakerManagerScript.instance.currentlySelectedStickTextIndex;
        Assert.InRange(index, 4, 8);
        for (int i = 0; i < 4; i++) Dip(i);
        Assert.True(MakerScene.WaitDone(5));
        Assert.Equal(0, Alpha(Stick(3)), 1);

        for (int screen = 7; screen <= 8; screen++) // 7 and 8: roll each in the crumbs
        {
            MakerScene.Next();
            for (int i = 0; i < 4; i++) Roll(i, 4.5f);
            Assert.True(MakerScene.WaitDone(1));
        }

        MakerScene.Next(); // 9: decorate, then eat
        Assert.True(m.Gui.decorationScreenGUI.activeSelf);
        Assert.Equal("MozzarellaStick_" + index, P("Plated Stick").GetComponent<Renderer>().material.mainTexture.name);
        Food.Eat();
        Fixture.NoErrors();
    }

    [Fact]
    public void FourDippedSticksEndTheScreenAndAnotherChoiceStartsTheCountAgain()
    {
        Fixture.Fresh();
        Register("MS6", 6);
        var m = MakerScene.Open(Scene);
        Host.Advance(1);
        Fixture.Click(UnityEngine.Object.FindObjectsOfType<MozzarellaStickItem>().First(i => i.itemIndex == 1).gameObject);
        Host.Advance(2.5f);
        Assert.Equal("MozzarellaStick_2", Stick(0).GetComponent<Renderer>().material.mainTexture.name);
        Food.Drop(Stick(0), new Vector3(-2.5f, 1));
        Host.Advance(3); // beside the bowl: back in place, not coated
        Assert.Equal(1, Alpha(Stick(0)));
        Assert.True(Stick(0).transform.position == new Vector3(-1.5f, -2));
        for (int i = 0; i < 3; i++) Dip(i);
        Assert.False(MakerScene.WaitDone(5));
        Assert.False(Stick(0).GetComponent<Collider>().enabled);

        MakerScene.Press(m.Selection.selectionButton); // choosing again: four sticks to dip again
        Fixture.Click(UnityEngine.Object.FindObjectsOfType<MozzarellaStickItem>().First(i => i.itemIndex == 0).gameObject);
        Host.Advance(2.5f);
        Assert.Equal(1, Alpha(Stick(0)));
        Assert.True(Stick(0).GetComponent<Collider>().enabled);
        Dip(3);
        Assert.False(MakerScene.WaitDone(5));
        for (int i = 0; i < 3; i++) Dip(i);
        Assert.True(MakerScene.WaitDone(5));
        Assert.Contains(m.Elation.elations, e => e.activeSelf);
    }

    [Fact]
    public void CrumbsCoatOnlyAMovingStickInsideTheBowlAndThinOutPerStick()
    {
        Fixture.Fresh();
        Register("MS7", 7);
        var m = MakerScene.Open(Scene);
        float held = Food.DragReading(Stick(0), k => new Vector3(0, 1.2f), () => Alpha(Stick(0))); // held still in the bowl
        Assert.Equal(held, Alpha(Stick(0)));
        Host.Advance(1);
        Roll(0, 2);
        Assert.InRange(Alpha(Stick(0)), 0.3f, held - 0.3f);
        Roll(0, 2.5f);
        Assert.Equal(0.875f, Alpha(P("Crumbs")), 3);
        for (int i = 1; i < 3; i++) Roll(i, 4.5f);
        Assert.False(MakerScene.WaitDone(1));
        Roll(3, 4.5f);
        Assert.True(MakerScene.WaitDone(1));
        Assert.Equal(0.5f, Alpha(P("Crumbs")), 3);
    }

    [Fact]
    public void TheWaterAloneDoesNotEndTheFirstScreen()
    {
        Fixture.Fresh();
        Register("MS1", 1);
        MakerScene.Open(Scene);
        Food.Tilt(3);
        Assert.False(P("Water Bottle").activeSelf);
        Assert.False(MakerScene.WaitDone(1));
        Host.Click(P("Egg"));
        Assert.True(MakerScene.WaitDone(1.5f));
    }
}
