using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpaghettiMakerTests
{
    const string Scene = "SpaghettiAndMeatBallsMaker";

    /// The maker scene and its eight screens (only those named, when given) under the folder.
    static void Register(string folder = "SMB", params int[] only)
    {
        MakerScene.Register(Scene, folder, m => m.Maker.AddComponent<SpaghettiMakerManagerScript>());
        Action<GameObject>[] screens = { S1, S2, S3, S4, S5, S6, S7, S8 };
        for (int i = 0; i < 8; i++)
            if (only.Length == 0 || only.Contains(i + 1)) MakerScene.Screen(folder, "SMB" + (i + 1), screens[i]);
    }

    static void S1(GameObject s)
    {
        var m = s.AddComponent<SMBScreen1Manager>();
        m.fullEgg = Food.Egg(s, m, out m.eggCrack1, out m.eggCrack2, out m.eggYork);
        Food.Bottle(s, m, "OnDryIngredientsAdded");
    }

    static void S2(GameObject s)
    {
        var m = s.AddComponent<SMBScreen2Manager>();
        m.flavorBag = Food.Obj(s, "Flavor Bag");
        m.flavorBag.AddComponent<TiltObject>();
        m.bottleFlavor = Food.R(m.flavorBag, "Bag Flavor");
        m.flavorFlow = Food.R(s, "Flavor Flow").gameObject;
        m.flavorMix = Food.R(s, "Flavor Mix").transform;
        m.flavorMixMenuItemPrefab = MakerScene.Item<FlavorMenuItem>("SMB Flavor");
    }

    static void S3(GameObject s)
    {
        var m = s.AddComponent<SMBScreen3Manager>();
        m.flavorMix = Food.R(s, "Flavor Mix");
        m.finalDough = Food.R(s, "Dough");
        m.mixScript = Food.Mixer(s, m.finalDough, IngredientMixingScreen.MixingType.Alpha);
        m.doughRotationScript = m.finalDough.gameObject.AddComponent<RotationScript>();
        m.elementTranslationScript = Food.Bits(s);
    }

    static void S4(GameObject s)
    {
        var m = s.AddComponent<SMBScreen4Manager>();
        m.dough = Food.R(s, "Dough", 0, -2);
        Food.Draggable(m.dough.gameObject, m, "OnDoughAdded");
        m.topLeft = Food.Obj(s, "Machine Top Left", -1.5f, 3).transform;
        m.bottomRight = Food.Obj(s, "Machine Bottom Right", 1.5f, 1).transform;
        m.normalMachine = Food.Obj(s, "Machine");
        m.superMachine = Food.Obj(s, "Super Machine");
        m.spaghettiAnimation = Food.Anim(s, "Spaghetti");
        Food.Tool(s, m, "SetTool");
    }

    static void S5(GameObject s)
    {
        var m = s.AddComponent<SMBScreen5Manager>();
        m.sauceBottle = Food.Obj(s, "Milk Bottle");
        m.sauceBottle.AddComponent<TiltObject>();
        m.saucePourImage = Food.Obj(m.sauceBottle, "Milk Pour");
        m.targetLiquidSauce = Food.Obj(s, "Milk In Bowl").transform;
        m.pouringAngle = 60;
        m.fillingSpeed = 1;
        Food.Bottle(s, m, "OnDryIngredientsAdded");
    }

    static void S6(GameObject s)
    {
        var m = s.AddComponent<SMBScreen6Manager>();
        m.mixScript = Food.Mixer(s, Food.R(s, "Sauce"), IngredientMixingScreen.MixingType.Scale);
        m.elementTranslationScript = Food.Bits(s);
    }

    static void S7(GameObject s)
    {
        var m = s.AddComponent<SMBScreen7Manager>();
        m.bowlTransform = Food.Obj(s, "Sauce Bowl").transform;
        m.saucePourAnimation = Food.Obj(m.bowlTransform.gameObject, "Sauce Pour");
        m.sauceInBowl = Food.Obj(m.bowlTransform.gameObject, "Sauce In Bowl").transform;
        m.sauceInPlate = Food.Obj(s, "Sauce On Plate").transform;
        m.spaghetti = new[] { Food.R(s, "Spaghetti") };
        Food.Obj(s, "Plate", 0, -2).tag = "Plate";
        for (int i = 0; i < 3; i++)
        {
            var ball = Food.Obj(s, "Meatball " + i, i - 1, 2);
            ball.AddComponent<BoxCollider>();
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<MeatballScript>().parentScript = m;
        }
    }

    static void S8(GameObject s) => s.AddComponent<SMBScreen8Manager>().spaghetti = new[] { Food.R(s, "Spaghetti") };

    static GameObject P(string name) => MakerScene.Part(name);

    static FlavorMenuItem Flavor(int index) => UnityEngine.Object.FindObjectsOfType<FlavorMenuItem>().First(f => f.itemIndex == index);

    [Fact]
    public void SpaghettiAndMeatballsGoFromTheBoothThroughEveryScreenToEating()
    {
        Fixture.Boot();
        Register();
        var m = Food.FromBooth(GameType.SpaghettiAndMeatBallsMaker);

        Host.Click(P("Egg")); // 1: crack the egg, pour the flour
        Food.Tilt(2);
        Assert.True(MakerScene.WaitDone());

        MakerScene.Next(); // 2: choose a flavour, tilt the bag
        Host.Advance(1);
        Fixture.Click(Flavor(2).gameObject);
        Host.Advance(0.5f);
        Food.Tilt(6);
        Assert.True(MakerScene.WaitDone());
        var chosen = m.Common.flavorColors[2];

        MakerScene.Next(); // 3: the paid mixer mixes the dough
        MakerScene.Press(m.Tool);
        Assert.Equal(50 - Variables.superMixerAmount, Game.NumCoins);
        Assert.True(P("Mixer Image").activeSelf);
        Food.Stir(P("Spoon"), 1.5f);
        Assert.True(MakerScene.WaitDone(1));

        MakerScene.Next(); // 4: the dough into the pasta machine
        Food.Drop(P("Dough"), new Vector3(0, 2));
        Assert.True(MakerScene.WaitDone(4));

        MakerScene.Next(); // 5: milk and the rest
        Food.Tilt(2);
        Assert.True(MakerScene.WaitDone());

        MakerScene.Next(); // 6: mix again
        Food.Stir(P("Spoon"), 3);
        Assert.True(MakerScene.WaitDone(1));

        MakerScene.Next(); // 7: pour the sauce, three meatballs on the plate
        Food.Tilt(3);
        Assert.Equal(0, P("Sauce In Bowl").transform.localScale.y, 1);
        for (int i = 0; i < 3; i++) Host.Collide(P("Meatball " + i), P("Plate"));
        Assert.True(MakerScene.WaitDone(1));

        MakerScene.Next(); // 8: decorate, then eat
        Assert.True(m.Gui.decorationScreenGUI.activeSelf);
        Assert.Equal(chosen, P("Spaghetti").GetComponent<Renderer>().material.color);
        Food.Eat();
        Fixture.NoErrors();
    }

    [Fact]
    public void TheFlavourPoursOnlyPastEightyFiveDegreesAndAnotherChoiceRestartsIt()
    {
        Fixture.Fresh();
        Register("SMB2", 2);
        var m = MakerScene.Open(Scene);
        Host.Advance(1);
        Fixture.Click(Flavor(1).gameObject);
        Host.Advance(0.5f);
        var mix = P("Flavor Mix").transform;
        Food.Tilt(3, -0.09f); // about 49 degrees: no pour
        Assert.Equal(0, mix.localScale.y);
        Food.Tilt(3);
        Assert.InRange(mix.localScale.y, 0.2f, 0.6f);
        Assert.Equal(mix.localScale.y * 2, mix.localScale.x, 3);
        Assert.False(m.Next.activeSelf);

        MakerScene.Press(m.Selection.selectionButton); // the list again: a new choice empties the mix
        Fixture.Click(Flavor(0).gameObject);
        Host.Frame();
        Assert.Equal(Vector3.zero, mix.localScale);
        Assert.Equal(m.Common.flavorColors[0], P("Bag Flavor").GetComponent<Renderer>().material.color);
        Food.Tilt(5.5f);
        Assert.True(MakerScene.WaitDone(0.1f));
        Assert.False(P("Flavor Bag").activeSelf);
    }

    [Fact]
    public void MixingRunsOnlyWhileTheSpoonMovesInsideTheBowl()
    {
        Fixture.Fresh();
        Register("SMB3", 3);
        var m = MakerScene.Open(Scene);
        var spoon = P("Spoon");
        var mix = m.Screens.currentScreenObject.GetComponent<IngredientMixingScreen>();
        MakerScene.Drag(spoon, Enumerable.Repeat(Vector3.zero, 60).ToArray()); // held still
        Host.Advance(0.2f);
        float outside = Food.DragReading(spoon, i => new Vector3(i % 6 < 3 ? 2 : 2.8f, 0), () => mix.CurrentAlpha);
        Assert.True(spoon.transform.position.x > 1.5f);
        Assert.Equal(outside, mix.CurrentAlpha);
        Assert.False(mix.isMixing);
        Host.Advance(0.6f); // the spoon goes back into the bowl

        Food.Stir(spoon, 1);
        Assert.InRange(mix.CurrentAlpha, 0.3f, 0.6f);
        Assert.NotEqual(0, P("Dough").transform.localEulerAngles.z); // the dough turned while mixing
        Assert.Equal(1 - mix.CurrentAlpha, P("Ingredients").GetComponent<Renderer>().material.GetColor("_TintColor").a, 3);
        Assert.False(m.Next.activeSelf);
        Food.Stir(spoon, 1.5f);
        Assert.True(MakerScene.WaitDone(0.1f));
        Assert.False(spoon.activeSelf);
        Assert.False(m.Tool.activeSelf);
    }

    [Fact]
    public void DoughDroppedBesideTheMachineGoesBackAndTheSuperMachineIsPaid()
    {
        Fixture.Fresh();
        Register("SMB4", 4);
        var m = MakerScene.Open(Scene);
        var dough = P("Dough");
        Food.Drop(dough, new Vector3(2, 0));
        Host.Advance(1);
        Assert.True(dough.transform.position == new Vector3(0, -2));
        Assert.False(MakerScene.WaitDone(3));

        Game.NumCoins = 4; // short of the tool's price: the coin store
        MakerScene.Press(m.Tool);
        Assert.Equal(4, Game.NumCoins);
        Assert.False(P("Super Machine").activeSelf);
        Game.NumCoins = 50;
        MakerScene.Press(m.Tool);
        Assert.Equal(45, Game.NumCoins);
        Assert.True(P("Super Machine").activeSelf);
        Assert.False(P("Machine").activeSelf);
    }

    [Fact]
    public void OnlyPlateHitsCountAndTheThirdEndsTheMeatballs()
    {
        Fixture.Fresh();
        Register("SMB7", 7);
        var m = MakerScene.Open(Scene);
        var ball = P("Meatball 0");
        Host.Collide(ball, P("Meatball 1"));
        Host.Collide(ball, P("Plate"));
        Host.Collide(ball, P("Plate"));
        Assert.False(MakerScene.WaitDone(1));
        Host.Collide(ball, P("Plate")); // the same ball bouncing again counts
        Assert.True(MakerScene.WaitDone(0.1f));
        Assert.False(P("Sauce Bowl").activeSelf);
    }

    [Fact]
    public void TheEggAloneDoesNotEndTheFirstScreen()
    {
        Fixture.Fresh();
        Register("SMB1", 1);
        var m = MakerScene.Open(Scene);
        Host.Click(P("Egg"));
        Assert.False(MakerScene.WaitDone(2));
        Assert.False(P("Shell 1").activeSelf);
        Assert.True(P("Yolk").activeSelf);
        Food.Tilt(2);
        Assert.True(MakerScene.WaitDone(0.1f));
    }
}

/// Screen parts and input steps the spaghetti and mozzarella maker tests share.
static class Food
{
    public static GameObject Obj(GameObject parent, string name, float x = 0, float y = 0)
    {
        var g = Scenes.Obj(name, parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    public static Renderer R(GameObject parent, string name, float x = 0, float y = 0) => Obj(parent, name, x, y).AddComponent<Renderer>();

    /// The whole egg (a tap cracks it) and its shells and yolk.
    public static GameObject Egg(GameObject s, MonoBehaviour screen, out GameObject shell1, out GameObject shell2, out GameObject yolk)
    {
        var egg = Obj(s, "Egg", -2, 2);
        egg.AddComponent<BoxCollider>();
        var tap = egg.AddComponent<MouseEventCallBack>();
        tap.scriptToInvokeOnMouseDown = screen;
        tap.methodToInvokeOnMouseDown = "CrackEgg";
        shell1 = Obj(s, "Shell 1");
        shell2 = Obj(s, "Shell 2");
        yolk = Obj(s, "Yolk");
        return egg;
    }

    /// A container the tilt turns (TiltObject); its LiquidBottle fills a target and calls method when full.
    public static void Bottle(GameObject s, MonoBehaviour screen, string method)
    {
        var holder = Obj(s, "Dry Ingredients", 2, 2);
        holder.AddComponent<TiltObject>();
        var b = holder.AddComponent<LiquidBottle>();
        b.liquidHolder = holder.transform;
        b.liquidImage = Obj(holder, "Pour");
        b.targetLiquid = Obj(s, "Dry In Bowl").transform;
        b.pouringAngle = 60;
        b.scriptToCallWhenFinished = screen;
        b.methodToCallWhenFinished = method;
    }

    /// A draggable with a collider, kept inside +-3, calling method on screen when released.
    public static MakeObjectDraggable Draggable(GameObject g, MonoBehaviour screen = null, string method = null)
    {
        g.AddComponent<BoxCollider>();
        var d = g.AddComponent<MakeObjectDraggable>();
        d.minX = d.minY = -3;
        d.maxX = d.maxY = 3;
        d.moveToInitialPos = true;
        d.scriptToCallWhenMouseUp = screen;
        d.methodToInvokeWhenMouseUp = method;
        return d;
    }

    public static PackedSprite Anim(GameObject s, string name)
    {
        var a = Obj(s, name).AddComponent<PackedSprite>();
        a.animations = new[] { new UVAnimation_Auto { frameCount = 15 } };
        return a;
    }

    /// The paid tool on this screen: ToolsManager calls method on target.
    public static void Tool(GameObject s, MonoBehaviour target, string method)
    {
        var simple = s.AddComponent<SimpleScreenManager>();
        simple.showTool = true;
        simple.scriptToInvokeOnToolSelect = target;
        simple.toolMethodToCall = method;
    }

    /// Bits that drift while mixing.
    public static RandomTranslation[] Bits(GameObject s) => new[] { "Bit 1", "Bit 2" }.Select(n =>
    {
        var bit = Obj(s, n).AddComponent<RandomTranslation>();
        (bit.X_leftBorder, bit.X_rightBorder) = (-1, 1);
        return bit;
    }).ToArray();

    /// A mixing step: the spoon (with the paid mixer's image) in the bowl's box +-1.5, ingredients that fade, the paid mixer.
    public static IngredientMixingScreen Mixer(GameObject s, Renderer mixture, IngredientMixingScreen.MixingType type)
    {
        var mix = s.AddComponent<IngredientMixingScreen>();
        mix.mixingType = type;
        mix.mixingSpeed = 0.5f;
        mix.finalMixture = mixture;
        mix.finalMixtureTransform = mixture.transform;
        mix.topLeft = Obj(s, "Top Left", -1.5f, 1.5f).transform;
        mix.bottomRight = Obj(s, "Bottom Right", 1.5f, -1.5f).transform;
        mix.itemsToFadeOut = new[] { R(s, "Ingredients") };
        var spoon = Obj(s, "Spoon");
        mix.spoon = spoon.transform;
        mix.spoonDraggableScript = Draggable(spoon);
        var mixer = s.AddComponent<MixingScript>();
        mixer.ingredientMixScript = mix;
        mixer.spoonImage = Obj(spoon, "Spoon Image");
        mixer.toolImage = Obj(spoon, "Mixer Image");
        mixer.toolImage.SetActive(false);
        mixer.toolAnimation = mixer.toolImage.AddComponent<PackedSprite>();
        var tap = mixer.toolMouseEventScript = mixer.toolImage.AddComponent<MouseEventCallBack>();
        tap.methodToInvokeOnMouseDown = "PlayToolAnimation";
        tap.methodToInvokeOnMouseUp = "StopToolAnimation";
        mixer.toolSound = s.AddComponent<AudioSource>();
        Tool(s, mixer, "SetTool");
        return mix;
    }

    /// Drags the spoon to and fro inside the bowl for about this long, and lets the release settle.
    public static void Stir(GameObject spoon, float seconds)
    {
        MakerScene.Drag(spoon, new[] { spoon.transform.position }
            .Concat(Enumerable.Range(0, (int)(seconds * 30)).Select(i => new Vector3(i % 6 < 3 ? -0.8f : 0.8f, 0))).ToArray());
        Host.Advance(0.2f);
    }

    /// Drags g from where it is to p and lets go there.
    public static void Drop(GameObject g, Vector3 p) => MakerScene.Drag(g, new[] { g.transform.position }.Concat(Enumerable.Repeat(p, 8)).ToArray());

    /// Presses on g and drags it through at(frame) for 60 frames; returns what read gave at frame 25.
    public static float DragReading(GameObject g, Func<int, Vector3> at, Func<float> read)
    {
        float seen = 0;
        Host.MouseDown(g);
        for (int k = 0; k < 60; k++)
        {
            Host.MouseDrag(g, Camera.main.WorldToScreenPoint(at(k)));
            if (k == 25) seen = read();
        }
        Host.MouseUp(g);
        return seen;
    }

    /// Tilts the device (acceleration x) for this long, then levels it.
    public static void Tilt(float seconds, float x = -0.5f)
    {
        Host.SetTilt(new Vector3(x, 0, 0));
        Host.Advance(seconds);
        Host.SetTilt(Vector3.zero);
    }

    /// From the main menu: Play, tap the maker's booth, wait for its scene.
    public static MakerScene.Parts FromBooth(GameType type)
    {
        Fixture.Click("Play Button");
        Host.Advance(1.5f);
        Fixture.Click(UnityEngine.Object.FindObjectsOfType<BoothItem>().First(b => b.gameType == type).gameObject);
        for (int i = 0; i < 120 && Application.loadedLevelName != type.ToString(); i++) Host.Frame();
        Host.RunFrames(3);
        return MakerScene.Current;
    }

    /// The decoration's Eat button, then a bite by tap: two bite masks.
    public static void Eat()
    {
        var m = MakerScene.Current;
        MakerScene.Press(m.Eat);
        Assert.True(m.Gui.eatingScreenGUI.activeSelf);
        Host.Click(m.Eating.gameObject);
        Assert.Equal(2, m.Eating.maskContainer.childCount);
    }
}
