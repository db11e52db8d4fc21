/*
 * Builds the cannoli maker's screens from the components its prefabs carry, then plays them with
 * simulated taps, holds, drags and device tilts. Each screen's result is checked, and so is the
 * Next button appearing. Each test boots, registers screens, then enters through the booth or
 * Open. Passing screen names to Register registers just those, so a test can start straight at a
 * later screen. The MakerScene helpers create the parts and drive the input.
 */
using UnityEngine;
using Xunit;
using static MakerScene;

public class CannoliMakerTests
{
    /// An ingredient a tap empties into the bowl, counted half a second later.
    static void Crush(GameObject s, string name, MonoBehaviour screen, string method)
    {
        var g = Rendered(name, s, 2, -2).gameObject;
        // The collider gives the tap something to hit.
        g.AddComponent<BoxCollider>();
        // When tapped, the ingredient hides itself and shows its Crushed child. It counts towards
        // the crush total after 0.5 s and calls the given method on the screen.
        var c = g.AddComponent<ObjectCrushScript>();
        (c.objectToHide, c.crushedImage, c.shouldUpdateCrushCount, c.delay, c.scriptToCallOnMouseDown, c.methodToCallOnMouseDown) = (g, Obj("Crushed", g), true, 0.5f, screen, method);
    }

    /// The cannoli maker scene and its screens as their prefabs hold them (only: just those screens).
    static void Register(params string[] only)
    {
        MakerScene.Register("CannoliMaker", "CM");
        var Screen = Screens("CM", only);
        Screen("CM01 Egg", s =>
        {
            var sc = s.AddComponent<CMScreen1Manager>();
            // Egg builds the cracking egg and hands its crack stages and yolk back through the out
            // fields.
            sc.fullEgg = Egg(s, Rendered("Egg", s, -2, 1).gameObject, sc, out sc.eggCrack1, out sc.eggCrack2, out sc.eggYork);
            sc.eggCrackedSound = Sound(s);
            Crush(s, "Flour", sc, "OnDryIngredientsAdded");
        });
        Screen("CM02 Mix", s =>
        {
            var sc = s.AddComponent<CMScreen2Manager>();
            (sc.mixScript, sc.elementTranslationScript) = (Mixer(s, Rendered("Mixture", s)), Bits(s, 2, "Bit"));
            // The full run checks that this rotation happened, by a nonzero z angle after mixing.
            sc.doughRotationScript = sc.mixScript.finalMixture.gameObject.AddComponent<RotationScript>();
        });
        Screen("CM03 Machine", s =>
        {
            var sc = s.AddComponent<CMScreen3Manager>();
            var machine = Obj("Machine", s);
            sc.machineAnimation = machine.AddComponent<Animator>();
            machine.AddComponent<TweenPosition>();
            (sc.topLeft, sc.bottomRight) = (Obj("Top Left", s, -3, 4).transform, Obj("Bottom Right", s, 1, 0).transform);
            // Dropping the dough on the machine calls OnDoughAdded, after which the instruction
            // asks for the button.
            Draggable(sc.dough = Rendered("Dough", s, 3, -3).gameObject, screen: sc, method: "OnDoughAdded");
            sc.button = Obj("Button", machine, 1, -1);
            sc.button.AddComponent<TweenScale>();
            sc.buttonGlow = Tap(Rendered("Button Glow", sc.button).gameObject, sc, "OnMachineButtonPressed");
            sc.connoliGeneratePoint = Obj("Nozzle", machine, 1).transform;
            // Every shell spawned from this prefab has a Rigidbody, the only kind this register
            // adds, so the full run counts five of them as five shells.
            sc.connoliPrefab = Prefab("Prefabs/Cannoli Shell", g => { g.AddComponent<Renderer>(); g.AddComponent<Rigidbody>(); });
            (sc.sparks, sc.machineSFX) = (new[] { machine.AddComponent<ParticleSystem>() }, Sound(s));
        });
        Screen("CM05 Milk", s =>
        {
            var sc = s.AddComponent<CMScreen5Manager>();
            sc.milkBottle = Draggable(Rendered("Milk", s, 2, 1).gameObject, tip: 100).gameObject;
            (sc.milkPourImage, sc.pouringAngle, sc.fillingSpeed) = (Obj("Milk Pour", sc.milkBottle), 60, 1);
            (sc.targetLiquidMilk, sc.liquidPourSound) = (Obj("Bowl Milk", s, 0, -2).transform, Sound(s));
            Crush(s, "Sugar", sc, "OnDryIngredientsAdded");
        });
        Screen("CM06 Cream", s =>
        {
            var sc = s.AddComponent<CMScreen6Manager>();
            (sc.mixScript, sc.elementTranslationScript) = (Mixer(s, Rendered("Mixture", s), IngredientMixingScreen.MixingType.Scale), Bits(s, 2, "Bit"));
        });
        // One builder serves both syringe screens; fill picks the manager, the cream target and
        // the fields set. Each lambda keeps its own fill, since a foreach variable is fresh on
        // every pass.
        foreach (var fill in new[] { false, true }) Screen(fill ? "CM08 Fill" : "CM07 Syringe", s =>
        {
            var syringe = Obj("Syringe", s, 0, 1);
            var (body, super) = (Obj("Syringe Body", syringe), Obj("Super Syringe", syringe));
            var (handle, inside, bowl) = (Obj("Handle", syringe, 0, 1).transform, Obj("Syringe Fill", syringe).transform, Obj(fill ? "Shell Cream" : "Bowl Cream", s, 0, -2).transform);
            MonoBehaviour sc;
            if (fill)
            {
                var f = s.AddComponent<CMScreen8Manager>();
                (f.normalSyringe, f.normalPlunger, f.superSyringe, f.superPlunger, f.syringeHandle, f.syringeMixtureFill, f.connoliMixture) = (body, body, super, super, handle, inside, bowl);
                (f.syringeMix, f.speed, f.syringeEjectSFX, sc) = (Obj("Nozzle Mix", syringe).transform, 0.5f, Sound(s), f);
            }
            else
            {
                var f = s.AddComponent<CMScreen7Manager>();
                (f.normalSyringe, f.normalPlunger, f.superSyringe, f.superPlunger, f.syringeHandle, f.mixtureFill, f.doughMixture) = (body, body, super, super, handle, inside, bowl);
                (f.speed, f.syringeFillSFX, sc) = (0.5f, Sound(s), f);
            }
            // Pressing starts the draw and releasing stops it, so the syringe only works while
            // held.
            Tap(syringe, sc, "SuckMixture", "StopSucking");
            // The paid tool that swaps in the super syringe.
            Tool(s, sc, "OnToolSelected");
        });
        Screen("CM09 Sugar", s =>
        {
            var sc = s.AddComponent<CMScreen9Manager>();
            var cup = Obj("Sugar Cup", s, 0, 2);
            (sc.connoli, sc.sugarCup, sc.sugarParticles, sc.shakeAnimation, sc.shakeSFX) = (Rendered("Cannoli", s).gameObject, cup, cup.AddComponent<ParticleSystem>(), cup.AddComponent<Animation>(), Sound(s));
            // The shake button is wired, but the tests expect it hidden: the device shake drives
            // this screen.
            sc.shakeButton = Tap(Obj("Shake Button", s, 2, -3), sc, "OnButtonPressed");
        });
        Screen("CM10 Decorate", s => s.AddComponent<CMScreen10Manager>());
    }

    [Fact]
    public void CannoliGoesFromTheMysteryBoothThroughEveryScreenToEating()
    {
        Fixture.Boot();
        // All screens, so the run passes through every one in order.
        Register();
        FromBooth(GameType.CannoliMaker, GlobalObject.cannolliMaker, 1);
        Assert.Equal((1, GameType.CannoliMaker), (Game.cannoliMakerUnlocked, Game.currentGameType));

        Host.Click(Part("Egg"));
        Host.Click(Part("Flour"));
        Assert.True(WaitDone(2));
        Assert.True(!Part("Egg").activeSelf && Part("Crushed").activeSelf);

        Next();
        Stir(1.5f);
        Assert.True(WaitDone(1));
        // Mixing is done when the mixture is fully opaque and has been turned.
        Assert.True(Tint(Part("Mixture")).a >= 1);
        Assert.NotEqual(0, Part("Mixture").transform.localEulerAngles.z);

        Next();
        Drop(Part("Dough"), new Vector3(-1, 2));
        Host.Frame();
        Assert.Equal("Tap button to start machine", Current.Gui.instructionText.text);
        Host.Click(Part("Button Glow"));
        Assert.True(WaitDone(6));
        Assert.Equal(5, Object.FindObjectsOfType<Rigidbody>().Length);
        Assert.Contains(Current.Elation.elations, e => e.activeSelf);

        Next();
        Hold(Part("Milk"), 2);
        Host.Click(Part("Sugar"));
        Assert.True(WaitDone(1));

        Next();
        Stir(1.5f);
        Assert.True(WaitDone(1));

        Next();
        Hold(Part("Syringe"), 2.2f);
        // Holding 2.2 s fills the syringe completely, at about half a fill per second, and the
        // screen offers Next.
        Assert.True(Current.Next.activeSelf && Part("Syringe Fill").transform.localScale.y >= 1);

        Next();
        Hold(Part("Syringe"), 2.2f);
        Assert.True(Current.Next.activeSelf && Part("Shell Cream").transform.localScale.x >= 1);
        // After emptying into the shell, the syringe is hidden.
        Assert.False(Part("Syringe").activeSelf);

        Next();
        for (int i = 0; i < 3; i++) // after the 1.5 s rest, a one-frame shake, and the 2.1 s the sugar takes
        {
            Host.Advance(1.6f);
            Host.SetTilt(new Vector3(1.5f, 0, 0));
            Host.Frame();
            Host.SetTilt(Vector3.zero);
            Host.Advance(2.2f);
        }
        // Three shakes finish the screen and thin the cannoli's tint.
        Assert.True(Current.Next.activeSelf && Tint(Part("Cannoli")).a < 1);

        Next();
        DecorateAndEat(16);
        Fixture.NoErrors();
    }

    [Fact]
    public void ADeviceShakeCountsOnceAndTheThirdShakeEndsTheSugarScreen()
    {
        Fixture.Boot();
        // Only the sugar screen, so Open starts there.
        Register("CM09 Sugar");
        Open("CannoliMaker");

        Assert.False(Part("Shake Button").activeSelf); // the device is shaken, not a button
        // Waits out the rest before the first shake can count.
        Host.Advance(1.6f);
        for (int i = 0; i < 3; i++)
        {
            Host.SetTilt(new Vector3(0, -1.2f, 0)); // a long shake, held a second
            Host.Advance(1);
            Host.SetTilt(Vector3.zero);
            // Only the third shake ends the screen.
            Assert.Equal(i == 2, WaitDone(3));
        }
        // After three shakes: 1 − 3 × 0.3 = 0.1.
        Assert.Equal(0.1f, Tint(Part("Cannoli")).a, 3); // each shake takes 0.3 off the tint
    }

    [Fact]
    public void TheSyringeDrawsOnlyWhileHeldAndTheSuperSyringeCarriesOn()
    {
        Fixture.Boot();
        Register("CM07 Syringe", "CM08 Fill");
        Open("CannoliMaker");
        // The super-syringe offer is up when the screen opens.
        Assert.True(Current.Tool.activeSelf);

        Hold(Part("Syringe"), 1);
        float drawn = Part("Syringe Fill").transform.localScale.y;
        // One held second draws about half the syringe.
        Assert.InRange(drawn, 0.4f, 0.6f);
        Host.Advance(1);
        // Once released, the syringe draws nothing more, and what it drew has left the bowl.
        Assert.Equal(drawn, Part("Syringe Fill").transform.localScale.y);
        Assert.Equal(drawn, 1 - Part("Bowl Cream").transform.localScale.y, 3);

        // Buying the super syringe takes Variables.superMixerAmount from the 50 starting coins and
        // replaces the normal syringe.
        Press(Current.Tool);
        Host.Frame();
        Assert.Equal(50 - Variables.superMixerAmount, Game.NumCoins);
        Assert.True(!Current.Tool.activeSelf && Part("Super Syringe").activeSelf && !Part("Syringe Body").activeSelf);

        // The super syringe finishes the remaining draw within 1.2 s of holding.
        Hold(Part("Syringe"), 1.2f);
        Assert.True(Current.Next.activeSelf);
        Next();
        // The purchase carries into the fill screen, which shows the super syringe and no offer.
        Assert.True(!Current.Tool.activeSelf && Part("Super Syringe").activeSelf);
        Fixture.NoErrors();
    }
}
