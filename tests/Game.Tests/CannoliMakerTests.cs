using System.Linq;
using UnityEngine;
using Xunit;
using static CGKit;
using static MakerScene;

public class CannoliMakerTests
{
    /// The cannoli maker scene and its screens as their prefabs hold them (only: just those screens).
    static void Register(params string[] only)
    {
        MakerScene.Register("CannoliMaker", "CM");
        var Screen = Screens("CM", only);
        Screen("CM01 Egg", s =>
        {
            var sc = s.AddComponent<CMScreen1Manager>();
            sc.fullEgg = Tap(G(s, "Egg", -2, 1), sc, "CrackEgg");
            (sc.eggCrack1, sc.eggCrack2, sc.eggYork, sc.eggCrackedSound) = (O(s, "Shell 1"), O(s, "Shell 2"), O(s, "Yolk"), Sound(s));
            Crush(s, "Flour", sc, "OnDryIngredientsAdded");
        });
        Screen("CM02 Mix", s =>
        {
            var sc = s.AddComponent<CMScreen2Manager>();
            (sc.mixScript, sc.elementTranslationScript) = (Mixer(s), Bits(s));
            sc.doughRotationScript = sc.mixScript.finalMixture.gameObject.AddComponent<RotationScript>();
        });
        Screen("CM03 Machine", s =>
        {
            var sc = s.AddComponent<CMScreen3Manager>();
            var machine = O(s, "Machine");
            sc.machineAnimation = machine.AddComponent<Animator>();
            machine.AddComponent<TweenPosition>();
            (sc.topLeft, sc.bottomRight) = (O(s, "Top Left", -3, 4).transform, O(s, "Bottom Right", 1, 0).transform);
            var drag = Draggable(sc.dough = G(s, "Dough", 3, -3));
            (drag.scriptToCallWhenMouseUp, drag.methodToInvokeWhenMouseUp) = (sc, "OnDoughAdded");
            sc.button = O(machine, "Button", 1, -1);
            sc.button.AddComponent<TweenScale>();
            sc.buttonGlow = Tap(G(sc.button, "Button Glow"), sc, "OnMachineButtonPressed");
            sc.connoliGeneratePoint = O(machine, "Nozzle", 1).transform;
            sc.connoliPrefab = Prefab("Prefabs/Cannoli Shell", g => { g.AddComponent<Renderer>(); g.AddComponent<Rigidbody>(); });
            (sc.sparks, sc.machineSFX) = (new[] { machine.AddComponent<ParticleSystem>() }, Sound(s));
        });
        Screen("CM05 Milk", s =>
        {
            var sc = s.AddComponent<CMScreen5Manager>();
            sc.milkBottle = Draggable(G(s, "Milk", 2, 1), 100).gameObject;
            (sc.milkPourImage, sc.pouringAngle, sc.fillingSpeed) = (O(sc.milkBottle, "Milk Pour"), 60, 1);
            (sc.targetLiquidMilk, sc.liquidPourSound) = (O(s, "Bowl Milk", 0, -2).transform, Sound(s));
            Crush(s, "Sugar", sc, "OnDryIngredientsAdded");
        });
        Screen("CM06 Cream", s =>
        {
            var sc = s.AddComponent<CMScreen6Manager>();
            (sc.mixScript, sc.elementTranslationScript) = (Mixer(s, true), Bits(s));
        });
        foreach (var fill in new[] { false, true }) Screen(fill ? "CM08 Fill" : "CM07 Syringe", s =>
        {
            var syringe = O(s, "Syringe", 0, 1);
            var (body, super) = (O(syringe, "Syringe Body"), O(syringe, "Super Syringe"));
            var (handle, inside, bowl) = (O(syringe, "Handle", 0, 1).transform, O(syringe, "Syringe Fill").transform, O(s, fill ? "Shell Cream" : "Bowl Cream", 0, -2).transform);
            MonoBehaviour sc;
            if (fill)
            {
                var f = s.AddComponent<CMScreen8Manager>();
                (f.normalSyringe, f.normalPlunger, f.superSyringe, f.superPlunger, f.syringeHandle, f.syringeMixtureFill, f.connoliMixture) = (body, body, super, super, handle, inside, bowl);
                (f.syringeMix, f.speed, f.syringeEjectSFX, sc) = (O(syringe, "Nozzle Mix").transform, 0.5f, Sound(s), f);
            }
            else
            {
                var f = s.AddComponent<CMScreen7Manager>();
                (f.normalSyringe, f.normalPlunger, f.superSyringe, f.superPlunger, f.syringeHandle, f.mixtureFill, f.doughMixture) = (body, body, super, super, handle, inside, bowl);
                (f.speed, f.syringeFillSFX, sc) = (0.5f, Sound(s), f);
            }
            Tap(syringe, sc, "SuckMixture", "StopSucking");
            Tool(s, sc, "OnToolSelected");
        });
        Screen("CM09 Sugar", s =>
        {
            var sc = s.AddComponent<CMScreen9Manager>();
            var cup = O(s, "Sugar Cup", 0, 2);
            (sc.connoli, sc.sugarCup, sc.sugarParticles, sc.shakeAnimation, sc.shakeSFX) = (G(s, "Cannoli"), cup, cup.AddComponent<ParticleSystem>(), cup.AddComponent<Animation>(), Sound(s));
            sc.shakeButton = Tap(O(s, "Shake Button", 2, -3), sc, "OnButtonPressed");
        });
        Screen("CM10 Decorate", s => s.AddComponent<CMScreen10Manager>());
    }

    [Fact]
    public void CannoliGoesFromTheMysteryBoothThroughEveryScreenToEating()
    {
        Fixture.Boot();
        Register();
        FromBooth(GameType.CannoliMaker, GlobalObject.cannolliMaker);
        Assert.Equal((1, GameType.CannoliMaker), (Game.cannoliMakerUnlocked, Game.currentGameType));

        Host.Click(P("Egg"));
        Host.Click(P("Flour"));
        Assert.True(WaitDone(2));
        Assert.True(!P("Egg").activeSelf && P("Crushed").activeSelf);

        Next();
        Stir(1.5f);
        Assert.True(Tint(P("Mixture")).a >= 1);
        Assert.NotEqual(0, P("Mixture").transform.localEulerAngles.z);

        Next();
        Drag(P("Dough"), new[] { P("Dough").transform.position }.Concat(Enumerable.Repeat(new Vector3(-1, 2), 8)).ToArray());
        Host.Frame();
        Assert.Equal("Tap button to start machine", M.Gui.instructionText.text);
        Host.Click(P("Button Glow"));
        Assert.True(WaitDone(6));
        Assert.Equal(5, Object.FindObjectsOfType<Rigidbody>().Length);
        Assert.Contains(M.Elation.elations, e => e.activeSelf);

        Next();
        Hold(P("Milk"), 2);
        Host.Click(P("Sugar"));
        Assert.True(WaitDone(1));

        Next();
        Stir(1.5f);

        Next();
        Hold(P("Syringe"), 2.2f);
        Assert.True(M.Next.activeSelf && P("Syringe Fill").transform.localScale.y >= 1);

        Next();
        Hold(P("Syringe"), 2.2f);
        Assert.True(M.Next.activeSelf && P("Shell Cream").transform.localScale.x >= 1);
        Assert.False(P("Syringe").activeSelf);

        Next();
        for (int i = 0; i < 3; i++) // after the 1.5 s rest, a one-frame shake, and the 2.1 s the sugar takes
        {
            Host.Advance(1.6f);
            Host.SetTilt(new Vector3(1.5f, 0, 0));
            Host.Frame();
            Host.SetTilt(Vector3.zero);
            Host.Advance(2.2f);
        }
        Assert.True(M.Next.activeSelf && Tint(P("Cannoli")).a < 1);

        Next();
        DecorateAndEat(16);
        Fixture.NoErrors();
    }

    [Fact]
    public void ADeviceShakeCountsOnceAndTheThirdShakeEndsTheSugarScreen()
    {
        Fixture.Boot();
        Register("CM09 Sugar");
        Open("CannoliMaker");

        Host.Advance(1.6f);
        Host.SetTilt(new Vector3(0, -1.2f, 0)); // one long shake, held a second
        Host.Advance(1);
        Host.SetTilt(Vector3.zero);
        Assert.False(WaitDone(3));

        Host.Click(P("Shake Button"));
        Assert.False(WaitDone(3));
        Host.Click(P("Shake Button"));
        Assert.True(WaitDone(2.5f));
        Assert.Equal(0.1f, Tint(P("Cannoli")).a, 3); // each shake takes 0.3 off the tint
    }

    [Fact]
    public void TheSyringeDrawsOnlyWhileHeldAndTheSuperSyringeCarriesOn()
    {
        Fixture.Boot();
        Register("CM07 Syringe", "CM08 Fill");
        Open("CannoliMaker");
        Assert.True(M.Tool.activeSelf);

        Hold(P("Syringe"), 1);
        float drawn = P("Syringe Fill").transform.localScale.y;
        Assert.InRange(drawn, 0.4f, 0.6f);
        Host.Advance(1);
        Assert.Equal(drawn, P("Syringe Fill").transform.localScale.y);
        Assert.Equal(drawn, 1 - P("Bowl Cream").transform.localScale.y, 3);

        Press(M.Tool);
        Host.Frame();
        Assert.Equal(50 - Variables.superMixerAmount, Game.NumCoins);
        Assert.True(!M.Tool.activeSelf && P("Super Syringe").activeSelf && !P("Syringe Body").activeSelf);

        Hold(P("Syringe"), 1.2f);
        Assert.True(M.Next.activeSelf);
        Next();
        Assert.True(!M.Tool.activeSelf && P("Super Syringe").activeSelf);
        Fixture.NoErrors();
    }
}

/// Small builders and input steps the cannoli and gelato maker tests share.
public static class CGKit
{
    public static Parts M => Current;
    public static GameObject P(string name) => Part(name);
    public static Color Tint(GameObject g) => g.GetComponent<Renderer>().material.GetColor("_TintColor");
    public static AudioSource Sound(GameObject g) => g.AddComponent<AudioSource>();

    public static GameObject O(GameObject p, string n, float x = 0, float y = 0)
    {
        var g = Scenes.Obj(n, p);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }
    public static Renderer R(GameObject p, string n, float x = 0, float y = 0) => O(p, n, x, y).AddComponent<Renderer>();
    public static GameObject G(GameObject p, string n, float x = 0, float y = 0) => R(p, n, x, y).gameObject;

    /// Registers screen prefabs in the maker's folder (only those named, when any are).
    public static System.Action<string, System.Action<GameObject>> Screens(string folder, string[] only) =>
        (name, build) => { if (only.Length == 0 || only.Contains(name)) Screen(folder, name, build); };

    /// Dragged with the mouse; tip: a bottle that tips over that far while held.
    public static MakeObjectDraggable Draggable(GameObject g, float tip = 0)
    {
        g.AddComponent<BoxCollider>();
        var d = g.AddComponent<MakeObjectDraggable>();
        (d.minX, d.minY, d.maxX, d.maxY, d.shouldRotate, d.touchRotation) = (-6, -6, 6, 6, tip != 0, new Vector3(0, 0, tip));
        return d;
    }

    /// Mouse down (and up) on the object call these methods of the screen (MouseEventCallBack).
    public static GameObject Tap(GameObject g, MonoBehaviour screen, string down, string up = null)
    {
        if (!g.GetComponent<Collider>()) g.AddComponent<BoxCollider>();
        var t = g.AddComponent<MouseEventCallBack>();
        (t.scriptToInvokeOnMouseDown, t.methodToInvokeOnMouseDown) = (screen, down);
        if (up != null) (t.scriptToInvokeOnMouseUp, t.methodToInvokeOnMouseUp) = (screen, up);
        return g;
    }

    /// An ingredient a tap empties into the bowl, counted half a second later.
    public static void Crush(GameObject s, string name, MonoBehaviour screen, string method)
    {
        var g = G(s, name, 2, -2);
        g.AddComponent<BoxCollider>();
        var c = g.AddComponent<ObjectCrushScript>();
        (c.objectToHide, c.crushedImage, c.shouldUpdateCrushCount, c.delay, c.scriptToCallOnMouseDown, c.methodToCallOnMouseDown) = (g, O(g, "Crushed"), true, 0.5f, screen, method);
    }

    public static RandomTranslation[] Bits(GameObject s)
    {
        var t = O(s, "Bit").AddComponent<RandomTranslation>();
        (t.X_leftBorder, t.X_rightBorder) = (-2, 2);
        return new[] { t };
    }

    /// A mixing step: a spoon beside the bowl (a box +-1.5 round the centre); a second of stirring mixes.
    public static IngredientMixingScreen Mixer(GameObject s, bool scale = false)
    {
        var mix = s.AddComponent<IngredientMixingScreen>();
        (mix.mixingType, mix.mixingSpeed, mix.finalMixture, mix.mixingSound) = (scale ? IngredientMixingScreen.MixingType.Scale : 0, 1, R(s, "Mixture"), Sound(s));
        (mix.finalMixtureTransform, mix.itemsToFadeOut) = (mix.finalMixture.transform, new[] { R(s, "Ingredients") });
        (mix.topLeft, mix.bottomRight) = (O(s, "Top Left", -1.5f, 1.5f).transform, O(s, "Bottom Right", 1.5f, -1.5f).transform);
        mix.spoon = O(s, "Spoon", 2.5f).transform;
        mix.spoonDraggableScript = Draggable(mix.spoon.gameObject);
        return mix;
    }

    /// The paid tool on this screen: ToolsManager calls method on target.
    public static void Tool(GameObject s, MonoBehaviour target, string method)
    {
        var simple = s.AddComponent<SimpleScreenManager>();
        (simple.showTool, simple.scriptToInvokeOnToolSelect, simple.toolMethodToCall) = (true, target, method);
    }

    public static PackedSprite Anim(GameObject g)
    {
        var a = g.AddComponent<PackedSprite>();
        a.animations = new[] { new UVAnimation_Auto { frameCount = 4, loopCycles = -1 } };
        return a;
    }

    public static void Hold(GameObject g, float seconds)
    {
        Host.MouseDown(g);
        Host.Advance(seconds);
        Host.MouseUp(g);
        Host.Frame();
    }

    /// Drags the spoon to and fro in the bowl for about this long; the mixing is done.
    public static void Stir(float seconds)
    {
        var spoon = P("Spoon");
        Drag(spoon, new[] { spoon.transform.position }
            .Concat(Enumerable.Range(0, (int)(seconds * 30)).Select(i => new Vector3(i % 6 < 3 ? -0.8f : 0.8f, 0))).ToArray());
        Assert.True(WaitDone(1));
    }

    /// Tilts the device (acceleration x) for this long, then levels it.
    public static void Tilt(float seconds)
    {
        Host.SetTilt(new Vector3(-0.5f, 0, 0));
        Host.Advance(seconds);
        Host.SetTilt(Vector3.zero);
    }

    /// From the main menu: Play, tap the locked booth (a purchase starts), the store pays, tap it again.
    public static void FromBooth(GameType type, string product)
    {
        Fixture.Click("Play Button");
        Host.Advance(1.5f);
        GameObject Booth() => Object.FindObjectsOfType<BoothItem>().First(b => b.gameType == type).gameObject;
        Fixture.Click(Booth());
        Host.Advance(1);
        Unibiller.SetPriceForTest(product, "$1.99", "USD");
        Unibiller.CompletePurchaseForTest(product);
        Fixture.Click(Booth());
        Host.Advance(1);
        Assert.Equal(type.ToString(), Application.loadedLevelName);
    }

    /// On the decoration the last screen opens: a background from the list (background number bg shows), Eat, a bite, Home.
    public static void DecorateAndEat(int bg)
    {
        Press(M.BgTab);
        Fixture.Click(Items()[1]);
        Host.Frame();
        Assert.Equal(bg.ToString(), M.Decoration.bgRenderer.material.mainTexture.name);
        Press(M.Eat);
        Host.Click(M.Eating.gameObject);
        Assert.Equal(2, M.Eating.maskContainer.childCount);
        Press(M.EatHome);
        Host.Advance(1);
        Assert.Equal("Main Menu", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("MakerGamePlayCount"));
    }
}
