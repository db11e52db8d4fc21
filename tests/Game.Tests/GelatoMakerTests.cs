using System.Linq;
using UnityEngine;
using Xunit;
using static CGKit;
using static MakerScene;

public class GelatoMakerTests
{
    static GelatoMakerMangerScript GM => GelatoMakerMangerScript.instance;
    static Material Mat(string part) => P(part).GetComponent<Renderer>().material;

    static GameObject Tilting(GameObject p, string n, float x = 0, float y = 0) => G(p, n, x, y).AddComponent<TiltObject>().gameObject;

    /// The gelato maker scene (its cone textures "GelatoCones/Cone_n") and its screens (only: just those screens).
    static void Register(params string[] only)
    {
        MakerScene.Register("GelatoMaker", "GM", m => m.Maker.AddComponent<GelatoMakerMangerScript>());
        for (int i = 1; i <= 9; i++) Host.RegisterAsset("GelatoCones/Cone_" + i, new Texture2D(8, 8) { name = "Cone_" + i });
        var Screen = Screens("GM", only);
        Screen("GM01 Milk And Cream", s =>
        {
            var sc = s.AddComponent<GMScreen1Manager>();
            Transform Bottle(string n, float x) => Tap(Draggable(G(s, n, x, 1), 100).gameObject, sc, "On" + n + "MouseDown", "On" + n + "MouseUp").transform;
            (sc.milkBottle, sc.creamBottle, sc.milkPour, sc.creamPour) = (Bottle("Milk", -2), Bottle("Cream", 2), O(s, "Milk Pour"), O(s, "Cream Pour"));
            (sc.potMilkPivot, sc.potCreamPivot) = (O(s, "Pot Milk", 0, -2).transform, O(s, "Pot Cream", 0, -2).transform);
            (sc.milkFillAnimation, sc.creamFillAnimation, sc.speed, sc.pourSFX) = (Anim(sc.potMilkPivot.gameObject), Anim(sc.potCreamPivot.gameObject), 1, Sound(s));
        });
        Screen("GM02 Mix", s =>
        {
            var sc = s.AddComponent<GMScreen2Manager>();
            sc.mixScript = Mixer(s);
            sc.liquidAnimations = new[] { Anim(sc.mixScript.finalMixture.gameObject) };
        });
        Screen("GM03 Egg", s =>
        {
            var sc = s.AddComponent<GMScreen3Manager>();
            sc.fullEgg = Tap(G(s, "Egg", -2, 1), sc, "CrackEgg");
            (sc.eggCrack1, sc.eggCrack2, sc.eggYork) = (O(s, "Shell 1"), O(s, "Shell 2"), O(s, "Yolk"));
            var pouring = s.AddComponent<PouringScreen>();
            (pouring.numberOfBottlesLeft, pouring.scriptToCallWhenFinished, pouring.methodToCallWhenFinished) = (2, sc, "OnDryIngredientsAdded");
            foreach (var (n, x) in new[] { ("Sugar", 1f), ("Vanilla", 3f) })
            {
                var b = O(s, n, x, 1).AddComponent<LiquidBottle>();
                (b.liquidHolder, b.liquidImage, b.targetLiquid) = (Tilting(b.gameObject, n + " Holder").transform, O(b.gameObject, n + " Pour"), O(s, "Bowl " + n, 0, -2).transform);
                (b.pouringAngle, b.scriptToCallWhenFinished, b.methodToCallWhenFinished) = (45, pouring, "OnPouringDone");
            }
        });
        Screen("GM04 Mix", s =>
        {
            var sc = s.AddComponent<GMScreen4Manager>();
            (sc.mixScript, sc.elementTranslationScript, sc.liquidAnimations) = (Mixer(s, true), Bits(s), new[] { Anim(O(s, "Milk Wave")) });
        });
        Screen("GM05 Flavor", s =>
        {
            var sc = s.AddComponent<GMScreen5Manager>();
            (sc.flavorMixMenuItemPrefab, sc.flavorBag) = (Item<FlavorMenuItem>("Gelato Flavor"), Tilting(s, "Flavor Bag", 2, 2));
            (sc.flavorFlow, sc.flavorMix, sc.bottleFlavor) = (G(sc.flavorBag, "Flavor Flow"), R(s, "Flavor Mix", 0, -2).transform, R(sc.flavorBag, "Bag Flavor"));
            (sc.topTabGFX, sc.pourSound) = (new Texture2D(8, 8), Sound(s));
        });
        Screen("GM06 Mix", s =>
        {
            var sc = s.AddComponent<GMScreen6Manager>();
            (sc.mixScript, sc.elementTranslationScript, sc.liquidAnimations) = (Mixer(s), Bits(s), new PackedSprite[0]);
            (sc.finalMix, sc.flavorMix) = (sc.mixScript.finalMixture, R(s, "Flavor Mix"));
        });
        Screen("GM07 Pour", s =>
        {
            var sc = s.AddComponent<GMScreen7Manager>();
            var bowl = Tilting(s, "Bowl", -2, 2);
            MiniGameScene.Set(sc, "bowl", bowl);
            (sc.pouringAngle, sc.iceCreamMix, sc.bowlMixturePivot, sc.milkPour) = (45, R(bowl, "Bowl Mix"), O(bowl, "Bowl Mix Pivot").transform, G(bowl, "Mix Pour"));
            (sc.normalMachine, sc.supermachine) = (O(s, "Machine"), O(s, "Super Machine"));
            (sc.machineMix, sc.machineMixture, sc.pourSFX) = (R(sc.normalMachine, "Machine Mix"), O(s, "Machine Mix Pivot").transform, Sound(s));
            Tool(s, sc, "OnToolClicked");
        });
        Screen("GM08 Churn", s =>
        {
            var sc = s.AddComponent<GMScreen8Manager>();
            (sc.normalMachine, sc.supermachine) = (O(s, "Machine"), O(s, "Super Machine"));
            var handle = G(s, "Handle", 2);
            handle.AddComponent<BoxCollider>();
            handle.AddComponent<MachineScript>();
            MiniGameScene.Set(sc, "iceCubes", Anim(O(s, "Ice Cubes")));
            (sc.icemachineHandle, sc.iceCreamMix, sc.icecreamRenderers, sc.speed, sc.machineSFX) = (Anim(handle), R(s, "Mix"), new[] { R(s, "Ice Cream") }, 1, Sound(s));
            Tool(s, sc, "OnToolClicked");
        });
        Screen("GM09 Cone", s =>
        {
            var sc = s.AddComponent<GMScreen9Manager>();
            (sc.cone, sc.gelatoConePrafab, sc.topTabGFX) = (G(s, "Cone", 0, -1), Item<GelatoConeItem>("Gelato Cone"), new Texture2D(8, 8));
        });
        Screen("GM10 Scoop", s =>
        {
            var sc = s.AddComponent<GMScreen10Manager>();
            (sc.normalMachine, sc.supermachine) = (O(s, "Machine"), O(s, "Super Machine"));
            (sc.cone, sc.icecreamRenderers) = (R(s, "Cone", 2, -3), new[] { R(sc.normalMachine, "Ice Cream") });
            var spoons = O(s, "Spoons", 3);
            var sources = new[] { O(s, "Ice Cream 1", -2, 2).transform, O(s, "Ice Cream 2", -2, 3.2f).transform };
            var targets = new[] { R(s, "Scoop 1", 1, -2).transform, R(s, "Scoop 2", 2, -2).transform };
            GameObject Spoon(string n)
            {
                var spoon = O(spoons, n);
                var scoop = spoon.AddComponent<ScoopingScreen>();
                (scoop.sources, scoop.targets, scoop.spoonScript, scoop.spoonIcecream) = (sources, targets, Draggable(spoon), R(spoon, n + " Scoop").transform);
                (scoop.scriptToCallWhenAdded, scoop.methodToCallWhenAdded) = (sc, "OnScreenDone");
                return spoon;
            }
            (sc.spoon, sc.superSpoon) = (Spoon("Spoon"), Spoon("Super Spoon"));
            Tool(s, sc, "OnToolClicked");
        });
        Screen("GM11 Decorate", s =>
        {
            var sc = s.AddComponent<GMScreen11Manager>();
            (sc.cone, sc.gelato, sc.gelatoLayer, sc.gelatoFill) = (R(s, "Cone"), R(s, "Gelato"), R(s, "Gelato Layer"), R(s, "Gelato Fill"));
        });
    }

    /// After the last release settles, drags the spoon to each point in turn, a few frames each.
    static void Scoop(params Vector3[] points)
    {
        Host.Advance(0.2f);
        Drag(P("Spoon"), new[] { P("Spoon").transform.position }.Concat(points.SelectMany(p => Enumerable.Repeat(p, 6))).ToArray());
    }

    [Fact]
    public void GelatoGoesFromTheBoothThroughEveryScreenToEating()
    {
        Fixture.Boot();
        Register();
        FromBooth(GameType.GelatoMaker, GlobalObject.gelatoMaker);
        Assert.Equal((1, "Cone_1"), (Game.gelatoMakerUnlocked, GM.currentConeTexture.name));

        Hold(P("Milk"), 1.8f);
        Assert.False(WaitDone(0.5f));
        Hold(P("Cream"), 1.4f);
        Assert.True(M.Next.activeSelf && !P("Milk").activeSelf && !P("Cream").activeSelf);

        Next();
        Stir(1.5f);

        Next();
        Host.Click(P("Egg"));
        Tilt(2);
        Assert.True(WaitDone(1));
        Assert.False(P("Sugar").activeSelf || P("Vanilla").activeSelf);

        Next();
        Stir(1.5f);

        Next();
        Fixture.Click(Items()[4]);
        Host.Advance(0.5f);
        Tilt(5.5f);
        Assert.True(M.Next.activeSelf && P("Flavor Mix").transform.localScale.y >= 1);
        Assert.Equal(M.Common.flavorColors[4], GM.currentSelectedColor);

        Next();
        Assert.Equal(GM.currentSelectedColor, Tint(P("Flavor Mix")));
        Stir(1.5f);

        Next();
        Tilt(3);
        Assert.True(M.Next.activeSelf && P("Machine Mix Pivot").transform.localScale.y >= 1);

        Next();
        Hold(P("Handle"), 2);
        Assert.True(M.Next.activeSelf && Mat("Ice Cream").color.a >= 1);
        Assert.Contains(M.Elation.elations, e => e.activeSelf);

        Next();
        Assert.Equal(9, Items().Length);
        Fixture.Click(Items()[5]);
        Host.Advance(0.6f);
        Assert.True(M.Next.activeSelf);
        Assert.Equal("Cone_6", Mat("Cone").mainTexture.name);
        Press(M.Mystery); // a mystery cone, from the ones locked before the purchase
        Host.Advance(0.6f);
        Assert.Equal(50 - Variables.mysteryFlavorAmount, Game.NumCoins);
        Assert.Contains(GM.currentConeTexture, GM.coneTexture.Skip(3));
        Assert.Equal(GM.currentConeTexture, Mat("Cone").mainTexture);

        Next();
        Scoop(new Vector3(-2, 2), new Vector3(1, -2), new Vector3(-2, 3.2f), new Vector3(2, -2));
        Assert.True(M.Next.activeSelf && !P("Spoons").activeSelf);

        Next();
        Assert.Equal((GM.currentConeTexture, GM.currentSelectedColor), (Mat("Cone").mainTexture, Mat("Gelato").color));
        DecorateAndEat(15);
        Fixture.NoErrors();
    }

    static bool Super() => P("Super Machine").activeSelf && !P("Machine").activeSelf && !M.Tool.activeSelf;

    [Fact]
    public void TheMachineHandleChurnsOnlyWhileHeldAndTheSuperMachineCarriesOn()
    {
        Fixture.Boot();
        Register("GM07 Pour", "GM08 Churn");
        Open("GelatoMaker");
        Assert.True(M.Tool.activeSelf);
        Press(M.Tool);
        Host.Frame();
        Assert.Equal(50 - Variables.superMixerAmount, Game.NumCoins);
        Assert.True(Super());
        Tilt(3);

        Next();
        Assert.True(Super());
        Hold(P("Handle"), 0.5f); // 0.02 a frame, at any frame rate
        float churned = Mat("Ice Cream").color.a;
        Assert.InRange(churned, 0.3f, 0.4f);
        Assert.Equal(1 - churned, Tint(P("Mix")).a, 3);
        Host.Advance(1);
        Assert.Equal(churned, Mat("Ice Cream").color.a);
        Assert.False(M.Next.activeSelf);
        Hold(P("Handle"), 1.5f);
        Assert.True(M.Next.activeSelf);
        Fixture.NoErrors();
    }

    [Fact]
    public void EachScoopFillsOneEmptyTargetAndTheLastEndsTheScreen()
    {
        Fixture.Boot();
        Register("GM10 Scoop");
        Open("GelatoMaker");
        var targets = new[] { P("Scoop 1"), P("Scoop 2") };
        Assert.False(targets[0].activeSelf || targets[1].activeSelf);

        Scoop(new Vector3(1, -2)); // an empty spoon fills nothing
        Assert.False(targets[0].activeSelf);
        Scoop(new Vector3(-2, 2), new Vector3(1, -2));
        Assert.True(targets[0].activeSelf && !targets[1].activeSelf && !M.Next.activeSelf);
        Assert.Equal(1000, P("Ice Cream 1").transform.position.x);
        Assert.False(P("Spoon Scoop").GetComponent<Renderer>().enabled);

        Scoop(new Vector3(-2, 3.2f), new Vector3(1, -2), new Vector3(2, -2)); // over the full one to the empty one
        Assert.True(targets[1].activeSelf && M.Next.activeSelf);
    }
}
