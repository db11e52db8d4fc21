/*
 * Builds the gelato maker's screens from the components its prefabs carry and plays them with
 * taps, holds, drags and tilts. The tests check each screen's output and the state
 * GelatoMakerMangerScript carries between screens: the chosen flavour colour and cone texture.
 * Register also adds the nine cone textures the cone screen lists. One test runs the whole maker
 * from the booth to eating. The others register only a few screens to check the refused mystery
 * offer, the super machine bought while pouring and kept for churning, and how scoops fill their
 * targets.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MakerScene;

public class GelatoMakerTests
{
    /// <summary>
    /// The maker's manager, which Register adds to the maker object; it keeps the selected colour
    /// and cone texture across screens.
    /// </summary>
    static GelatoMakerMangerScript GM => GelatoMakerMangerScript.instance;
    /// <summary>
    /// The material of a part's renderer, where the tests read colours and cone textures.
    /// </summary>
    static Material Mat(string part) => Part(part).GetComponent<Renderer>().material;

    /// <summary>
    /// A rendered part carrying TiltObject, used below for the bottle holders, the flavour bag and
    /// the bowl that pour when tilted.
    /// </summary>
    static GameObject Tilting(GameObject p, string n, float x = 0, float y = 0) => Rendered(n, p, x, y).gameObject.AddComponent<TiltObject>().gameObject;

    /// The gelato maker scene (its cone textures "GelatoCones/Cone_n") and its screens (only: just those screens).
    static void Register(params string[] only)
    {
        MakerScene.Register("GelatoMaker", "GM", m => m.Maker.AddComponent<GelatoMakerMangerScript>());
        // Textures are named so the tests can compare cones by name, Cone_1 to Cone_9.
        for (int i = 1; i <= 9; i++) Host.RegisterAsset("GelatoCones/Cone_" + i, new Texture2D(8, 8) { name = "Cone_" + i });
        var Screen = Screens("GM", only);
        Screen("GM01 Milk And Cream", s =>
        {
            var sc = s.AddComponent<GMScreen1Manager>();
            // Each bottle can be dragged and reports press and release by its name, so Milk calls
            // OnMilkMouseDown and OnMilkMouseUp.
            Transform Bottle(string n, float x) => Tap(Draggable(Rendered(n, s, x, 1).gameObject, tip: 100).gameObject, sc, "On" + n + "MouseDown", "On" + n + "MouseUp").transform;
            (sc.milkBottle, sc.creamBottle, sc.milkPour, sc.creamPour) = (Bottle("Milk", -2), Bottle("Cream", 2), Obj("Milk Pour", s), Obj("Cream Pour", s));
            (sc.potMilkPivot, sc.potCreamPivot) = (Obj("Pot Milk", s, 0, -2).transform, Obj("Pot Cream", s, 0, -2).transform);
            (sc.milkFillAnimation, sc.creamFillAnimation, sc.speed, sc.pourSFX) = (Anim(sc.potMilkPivot.gameObject), Anim(sc.potCreamPivot.gameObject), 1, Sound(s));
        });
        Screen("GM02 Mix", s =>
        {
            var sc = s.AddComponent<GMScreen2Manager>();
            sc.mixScript = Mixer(s, Rendered("Mixture", s));
            sc.liquidAnimations = new[] { Anim(sc.mixScript.finalMixture.gameObject) };
        });
        Screen("GM03 Egg", s =>
        {
            var sc = s.AddComponent<GMScreen3Manager>();
            sc.fullEgg = Egg(s, Rendered("Egg", s, -2, 1).gameObject, sc, out sc.eggCrack1, out sc.eggCrack2, out sc.eggYork);
            // PouringScreen counts the two bottles set up below, and each bottle reports
            // OnPouringDone to it. The method it is given, OnDryIngredientsAdded, is its finishing
            // call on the screen.
            var pouring = s.AddComponent<PouringScreen>();
            (pouring.numberOfBottlesLeft, pouring.scriptToCallWhenFinished, pouring.methodToCallWhenFinished) = (2, sc, "OnDryIngredientsAdded");
            foreach (var (n, x) in new[] { ("Sugar", 1f), ("Vanilla", 3f) })
            {
                // Each bottle tilts its holder to pour into its own bowl target, with a pouring
                // angle of 45.
                var b = Obj(n, s, x, 1).AddComponent<LiquidBottle>();
                (b.liquidHolder, b.liquidImage, b.targetLiquid) = (Tilting(b.gameObject, n + " Holder").transform, Obj(n + " Pour", b.gameObject), Obj("Bowl " + n, s, 0, -2).transform);
                (b.pouringAngle, b.scriptToCallWhenFinished, b.methodToCallWhenFinished) = (45, pouring, "OnPouringDone");
            }
        });
        Screen("GM04 Mix", s =>
        {
            var sc = s.AddComponent<GMScreen4Manager>();
            (sc.mixScript, sc.elementTranslationScript, sc.liquidAnimations) = (Mixer(s, Rendered("Mixture", s), IngredientMixingScreen.MixingType.Scale), Bits(s, 2, "Bit"), new[] { Anim(Obj("Milk Wave", s)) });
        });
        Screen("GM05 Flavor", s =>
        {
            // The flavour menu items come from the Gelato Flavor item, and the bag tilts to pour
            // the chosen flavour into Flavor Mix.
            var sc = s.AddComponent<GMScreen5Manager>();
            (sc.flavorMixMenuItemPrefab, sc.flavorBag) = (Item<FlavorMenuItem>("Gelato Flavor"), Tilting(s, "Flavor Bag", 2, 2));
            (sc.flavorFlow, sc.flavorMix, sc.bottleFlavor) = (Rendered("Flavor Flow", sc.flavorBag).gameObject, Rendered("Flavor Mix", s, 0, -2).transform, Rendered("Bag Flavor", sc.flavorBag));
            (sc.topTabGFX, sc.pourSound) = (new Texture2D(8, 8), Sound(s));
        });
        Screen("GM06 Mix", s =>
        {
            // This mix screen has no liquid animations, so it gets an empty array.
            var sc = s.AddComponent<GMScreen6Manager>();
            (sc.mixScript, sc.elementTranslationScript, sc.liquidAnimations) = (Mixer(s, Rendered("Mixture", s)), Bits(s, 2, "Bit"), new PackedSprite[0]);
            (sc.finalMix, sc.flavorMix) = (sc.mixScript.finalMixture, Rendered("Flavor Mix", s));
        });
        Screen("GM07 Pour", s =>
        {
            var sc = s.AddComponent<GMScreen7Manager>();
            var bowl = Tilting(s, "Bowl", -2, 2);
            // The bowl field is set by its name through Fixture.Set.
            Fixture.Set(sc, "bowl", bowl);
            (sc.pouringAngle, sc.iceCreamMix, sc.bowlMixturePivot, sc.milkPour) = (45, Rendered("Bowl Mix", bowl), Obj("Bowl Mix Pivot", bowl).transform, Rendered("Mix Pour", bowl).gameObject);
            (sc.normalMachine, sc.supermachine) = (Obj("Machine", s), Obj("Super Machine", s));
            (sc.machineMix, sc.machineMixture, sc.pourSFX) = (Rendered("Machine Mix", sc.normalMachine), Obj("Machine Mix Pivot", s).transform, Sound(s));
            // The paid tool that swaps the normal machine for the super machine.
            Tool(s, sc, "OnToolClicked");
        });
        Screen("GM08 Churn", s =>
        {
            var sc = s.AddComponent<GMScreen8Manager>();
            (sc.normalMachine, sc.supermachine) = (Obj("Machine", s), Obj("Super Machine", s));
            var handle = Rendered("Handle", s, 2).gameObject;
            // The collider lets the handle be pressed and held.
            handle.AddComponent<BoxCollider>();
            handle.AddComponent<MachineScript>();
            // Set by name, like the bowl on the pour screen.
            Fixture.Set(sc, "iceCubes", Anim(Obj("Ice Cubes", s)));
            (sc.icemachineHandle, sc.iceCreamMix, sc.icecreamRenderers, sc.speed, sc.machineSFX) = (Anim(handle), Rendered("Mix", s), new[] { Rendered("Ice Cream", s) }, 1, Sound(s));
            Tool(s, sc, "OnToolClicked");
        });
        Screen("GM09 Cone", s =>
        {
            var sc = s.AddComponent<GMScreen9Manager>();
            (sc.cone, sc.gelatoConePrafab, sc.topTabGFX) = (Rendered("Cone", s, 0, -1).gameObject, Item<GelatoConeItem>("Gelato Cone"), new Texture2D(8, 8));
        });
        Screen("GM10 Scoop", s =>
        {
            var sc = s.AddComponent<GMScreen10Manager>();
            (sc.normalMachine, sc.supermachine) = (Obj("Machine", s), Obj("Super Machine", s));
            (sc.cone, sc.icecreamRenderers) = (Rendered("Cone", s, 2, -3), new[] { Rendered("Ice Cream", sc.normalMachine) });
            // Both spoons below get the very same sources and targets arrays.
            var spoons = Obj("Spoons", s, 3);
            var sources = new[] { Obj("Ice Cream 1", s, -2, 2).transform, Obj("Ice Cream 2", s, -2, 3.2f).transform };
            var targets = new[] { Rendered("Scoop 1", s, 1, -2).transform, Rendered("Scoop 2", s, 2, -2).transform };
            // Builds one draggable spoon whose scoop reports to the screen's OnScreenDone.
            GameObject Spoon(string n)
            {
                var spoon = Obj(n, spoons);
                var scoop = spoon.AddComponent<ScoopingScreen>();
                (scoop.sources, scoop.targets, scoop.spoonScript, scoop.spoonIcecream) = (sources, targets, Draggable(spoon), Rendered(n + " Scoop", spoon).transform);
                (scoop.scriptToCallWhenAdded, scoop.methodToCallWhenAdded, scoop.mindist) = (sc, "OnScreenDone", 0.6f);
                return spoon;
            }
            (sc.spoon, sc.superSpoon) = (Spoon("Spoon"), Spoon("Super Spoon"));
            Tool(s, sc, "OnToolClicked");
        });
        Screen("GM11 Decorate", s =>
        {
            var sc = s.AddComponent<GMScreen11Manager>();
            (sc.cone, sc.gelato, sc.gelatoLayer, sc.gelatoFill) = (Rendered("Cone", s), Rendered("Gelato", s), Rendered("Gelato Layer", s), Rendered("Gelato Fill", s));
        });
    }

    /// After the last release settles, drags the spoon to each point in turn, a few frames each.
    static void Scoop(params Vector3[] points)
    {
        // Lets the previous release settle before the next drag starts.
        Host.Advance(0.2f);
        // The drag starts at the spoon's own position and holds each point for six frames, so two
        // points give 1 + 12 positions.
        Drag(Part("Spoon"), new[] { Part("Spoon").transform.position }.Concat(points.SelectMany(p => Enumerable.Repeat(p, 6))).ToArray());
    }

    [Fact]
    public void GelatoGoesFromTheBoothThroughEveryScreenToEating()
    {
        Fixture.Boot();
        Register();
        FromBooth(GameType.GelatoMaker, GlobalObject.gelatoMaker, 1);
        // Boot leaves Cone_1 as the current cone.
        Assert.Equal((1, "Cone_1"), (Game.gelatoMakerUnlocked, GM.currentConeTexture.name));

        Hold(Part("Milk"), 1.8f);
        // Milk alone does not finish the screen; the cream does.
        Assert.False(WaitDone(0.5f));
        Hold(Part("Cream"), 1.4f);
        Assert.True(Current.Next.activeSelf && !Part("Milk").activeSelf && !Part("Cream").activeSelf);

        Next();
        Stir(1.5f);
        Assert.True(WaitDone(1));

        Next();
        Host.Click(Part("Egg"));
        TiltBack(2); // the other way nothing pours
        // Tilting back poured nothing into either bowl.
        Assert.Equal(0, Part("Bowl Sugar").transform.localScale.y + Part("Bowl Vanilla").transform.localScale.y);
        Tilt(2);
        Assert.True(WaitDone(1));
        Assert.False(Part("Sugar").activeSelf || Part("Vanilla").activeSelf);

        Next();
        Stir(1.5f);
        Assert.True(WaitDone(1));

        Next();
        // The fifth flavour, whose colour becomes the selection.
        Fixture.Click(Items()[4]);
        Host.Advance(0.5f);
        Tilt(5.5f);
        Assert.True(Current.Next.activeSelf && Part("Flavor Mix").transform.localScale.y >= 1);
        Assert.Equal(Current.Common.flavorColors[4], GM.currentSelectedColor);

        Next();
        Assert.Equal(GM.currentSelectedColor, Tint(Part("Flavor Mix")));
        Stir(1.5f);
        Assert.True(WaitDone(1));

        Next();
        Tilt(3);
        Assert.True(Current.Next.activeSelf && Part("Machine Mix Pivot").transform.localScale.y >= 1);

        Next();
        Hold(Part("Handle"), 2);
        Assert.True(Current.Next.activeSelf && Mat("Ice Cream").color.a >= 1);
        Assert.Contains(Current.Elation.elations, e => e.activeSelf);

        Next();
        // The cone menu lists all nine textures, and the sixth item is Cone_6.
        Assert.Equal(9, Items().Length);
        Fixture.Click(Items()[5]);
        Host.Advance(0.6f);
        Assert.True(Current.Next.activeSelf);
        Assert.Equal("Cone_6", Mat("Cone").mainTexture.name);
        Press(Current.Mystery); // a mystery cone, from the ones locked before the purchase
        Host.Advance(0.6f);
        Assert.Equal(50 - Variables.mysteryFlavorAmount, Game.NumCoins);
        Assert.Contains(GM.currentConeTexture, GM.coneTexture.Skip(3));
        Assert.Equal(GM.currentConeTexture, Mat("Cone").mainTexture);

        Next();
        // The path visits source 1, target 1, source 2, then target 2, at the positions the scoop
        // screen gave them.
        Scoop(new Vector3(-2, 2), new Vector3(1, -2), new Vector3(-2, 3.2f), new Vector3(2, -2));
        Assert.True(Current.Next.activeSelf && !Part("Spoons").activeSelf);

        Next();
        // The decorate screen shows the cone and colour chosen earlier.
        Assert.Equal((GM.currentConeTexture, GM.currentSelectedColor), (Mat("Cone").mainTexture, Mat("Gelato").color));
        DecorateAndEat(15);
        Fixture.NoErrors();
    }

    [Fact]
    public void ARefusedMysteryLeavesTheNextFlavourAndConePicksFree()
    {
        Fixture.Boot();
        Register("GM05 Flavor", "GM09 Cone");
        Open("GelatoMaker");
        Host.Advance(1);
        // After a refused mystery, picking the third flavour still sets its colour.
        RefusedMysteryThenPick(Items()[2]);
        Assert.Equal(Current.Common.flavorColors[2], GM.currentSelectedColor);
        Tilt(5.5f);
        Next();
        Host.Advance(1);
        // The same holds on the cone screen, where the second item gives Cone_2.
        RefusedMysteryThenPick(Items()[1]);
        Assert.Equal("Cone_2", Mat("Cone").mainTexture.name);
    }

    /// <summary>
    /// True when the super machine has replaced the normal one and the offer is gone.
    /// </summary>
    static bool Super() => Part("Super Machine").activeSelf && !Part("Machine").activeSelf && !Current.Tool.activeSelf;

    [Fact]
    public void TheMachineHandleChurnsOnlyWhileHeldAndTheSuperMachineCarriesOn()
    {
        Fixture.Boot();
        Register("GM07 Pour", "GM08 Churn");
        Open("GelatoMaker");
        Assert.True(Current.Tool.activeSelf);
        Press(Current.Tool);
        Host.Frame();
        Assert.Equal(50 - Variables.superMixerAmount, Game.NumCoins);
        // The super machine is shown at once on the pour screen.
        Assert.True(Super());
        TiltBack(2); // the other way nothing pours
        Assert.Equal(0, Part("Machine Mix Pivot").transform.localScale.y);
        // Tilting the right way fills the machine.
        Tilt(3);

        Next();
        // The machine bought on the pour screen is still the super one on the churn screen.
        Assert.True(Super());
        Hold(Part("Handle"), 0.3f); // by the frame's time, at any frame rate
        float churned = Mat("Ice Cream").color.a;
        // 0.3 s of holding churns about a third.
        Assert.InRange(churned, 0.3f, 0.4f);
        // The churned ice cream and the remaining mix add up to 1.
        Assert.Equal(1 - churned, Tint(Part("Mix")).a, 3);
        Host.Advance(1);
        // Once released, the handle churns nothing more.
        Assert.Equal(churned, Mat("Ice Cream").color.a);
        // At 60 frames per second the same 0.3 s churns about as much again.
        Host.FrameTime = 1 / 60f;
        Hold(Part("Handle"), 0.3f);
        Assert.InRange(Mat("Ice Cream").color.a - churned, 0.3f, 0.4f);
        // Not done after roughly two thirds; the next half second finishes it.
        Assert.False(Current.Next.activeSelf);
        Hold(Part("Handle"), 0.5f);
        Assert.True(Current.Next.activeSelf);
        Fixture.NoErrors();
    }

    [Fact]
    public void EachScoopFillsOneEmptyTargetAndTheLastEndsTheScreen()
    {
        Fixture.Boot();
        Register("GM10 Scoop");
        Open("GelatoMaker");
        var targets = new[] { Part("Scoop 1"), Part("Scoop 2") };
        // Both targets start empty.
        Assert.False(targets[0].activeSelf || targets[1].activeSelf);

        Scoop(new Vector3(1, -2)); // an empty spoon fills nothing
        Assert.False(targets[0].activeSelf);
        Scoop(new Vector3(-2, 2), new Vector3(-2, -3.5f), new Vector3(1.5f, -3.5f), new Vector3(1.5f, -2)); // up between both: one filled
        Assert.True(targets[0].activeSelf && !targets[1].activeSelf && !Current.Next.activeSelf);
        // The source just scooped has been moved to x 1000.
        Assert.Equal(1000, Part("Ice Cream 1").transform.position.x);
        // The spoon shows no ice cream after dropping its scoop.
        Assert.False(Part("Spoon Scoop").GetComponent<Renderer>().enabled);

        Scoop(new Vector3(-2, 3.2f), new Vector3(1, -2), new Vector3(2, -2)); // over the full one to the empty one
        Assert.True(targets[1].activeSelf && Current.Next.activeSelf);
    }
}
