/*
 * Builds the eight screens of the spaghetti-and-meatballs maker from plain scene objects and
 * drives them with simulated taps, tilts, drags and collisions. Register hands the maker scene and
 * the per-screen builders S1 to S8 to the shared MakerScene helpers. Each builder adds that
 * screen's manager and wires the objects and scripts the manager reads. The full-run test enters
 * from the booth and walks every screen in order, carrying the flavour picked on screen 2 through
 * to the spaghetti colour on screen 8. The other tests build one screen under its own folder and
 * check a single rule of that screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static MakerScene;

public class SpaghettiMakerTests
{
    /// <summary>
    /// Both MakerScene.Register and Open use this name, so the two must agree.
    /// </summary>
    const string Scene = "SpaghettiAndMeatBallsMaker";

    /// The maker scene and its eight screens (only those named, when given) under the folder.
    static void Register(string folder = "SMB", params int[] only)
    {
        // Only the maker root is set up here; the numbered screens are built by the next call.
        MakerScene.Register(Scene, folder, m => m.Maker.AddComponent<SpaghettiMakerManagerScript>());
        // Each pair maps a screen number to its builder. Single-screen tests pass their own folder
        // and one number, e.g. Register("SMB2", 2), then act on that screen right after Open.
        NumberedScreens(folder, "SMB", only, (1, S1), (2, S2), (3, S3), (4, S4), (5, S5), (6, S6), (7, S7), (8, S8));
    }

    /// A container the tilt turns (TiltObject); its LiquidBottle fills a target and calls method when full.
    static void Bottle(GameObject s, MonoBehaviour screen, string method)
    {
        // The holder carries both TiltObject and LiquidBottle and is its own liquidHolder, so the
        // object the tilt turns is the one the bottle watches.
        var holder = Obj("Dry Ingredients", s, 2, 2);
        holder.AddComponent<TiltObject>();
        var b = holder.AddComponent<LiquidBottle>();
        b.liquidHolder = holder.transform;
        b.liquidImage = Obj("Pour", holder);
        b.targetLiquid = Obj("Dry In Bowl", s).transform;
        b.pouringAngle = 60;
        // The finish callback is a target script plus a method name as a string, so the name must
        // match a method on the manager passed in; S1 and S5 both pass OnDryIngredientsAdded.
        b.scriptToCallWhenFinished = screen;
        b.methodToCallWhenFinished = method;
    }

    static void S1(GameObject s)
    {
        var m = s.AddComponent<SMBScreen1Manager>();
        // Egg fills the crack and yolk fields through out arguments. The last test shows that
        // clicking the egg alone never ends the screen; the Bottle pour does.
        m.fullEgg = Egg(s, Obj("Egg", s, -2, 2), m, out m.eggCrack1, out m.eggCrack2, out m.eggYork);
        Bottle(s, m, "OnDryIngredientsAdded");
    }

    static void S2(GameObject s)
    {
        var m = s.AddComponent<SMBScreen2Manager>();
        m.flavorBag = Obj("Flavor Bag", s);
        m.flavorBag.AddComponent<TiltObject>();
        // The bag's tint renderer is a child of the bag, so it tilts with it; tests read its
        // material colour to see which flavour is active.
        m.bottleFlavor = Rendered("Bag Flavor", m.flavorBag);
        m.flavorFlow = Rendered("Flavor Flow", s).gameObject;
        m.flavorMix = Rendered("Flavor Mix", s).transform;
        // The menu rows created from this prefab are the FlavorMenuItems that Flavor(index) later
        // looks up.
        m.flavorMixMenuItemPrefab = Item<FlavorMenuItem>("SMB Flavor");
    }

    static void S3(GameObject s)
    {
        var m = s.AddComponent<SMBScreen3Manager>();
        m.flavorMix = Rendered("Flavor Mix", s);
        m.finalDough = Rendered("Dough", s);
        m.mixScript = Mixer(s, m.finalDough, IngredientMixingScreen.MixingType.Alpha, 0.5f, paidMixer: true);
        // The mixing test reads this dough's z angle to confirm it turned while the spoon stirred.
        m.doughRotationScript = m.finalDough.gameObject.AddComponent<RotationScript>();
        m.elementTranslationScript = Bits(s, 1, "Bit 1", "Bit 2");
    }

    static void S4(GameObject s)
    {
        var m = s.AddComponent<SMBScreen4Manager>();
        m.dough = Rendered("Dough", s, 0, -2);
        // The dough starts at (0, -2) and returns there when dropped elsewhere, as with a drop at
        // (2, 0). A drop at (0, 2) lies inside the corners (-1.5, 3) and (1.5, 1) and ends the
        // screen.
        Draggable(m.dough.gameObject, 3, 0, back: true, screen: m, method: "OnDoughAdded");
        m.topLeft = Obj("Machine Top Left", s, -1.5f, 3).transform;
        m.bottomRight = Obj("Machine Bottom Right", s, 1.5f, 1).transform;
        // Both machines exist from the start; paying for the tool turns Super Machine on and
        // Machine off.
        m.normalMachine = Obj("Machine", s);
        m.superMachine = Obj("Super Machine", s);
        m.spaghettiAnimation = Anim(Obj("Spaghetti", s), 15, 0);
        // The tool calls SetTool. With 50 coins a press leaves 45; with 4 coins it changes
        // nothing.
        Tool(s, m, "SetTool");
    }

    static void S5(GameObject s)
    {
        var m = s.AddComponent<SMBScreen5Manager>();
        m.sauceBottle = Obj("Milk Bottle", s);
        m.sauceBottle.AddComponent<TiltObject>();
        m.saucePourImage = Obj("Milk Pour", m.sauceBottle);
        m.targetLiquidSauce = Obj("Milk In Bowl", s).transform;
        m.pouringAngle = 60;
        m.fillingSpeed = 1;
        // Alongside the sauce-bottle fields, a dry-ingredient Bottle reports to this screen-5
        // manager.
        Bottle(s, m, "OnDryIngredientsAdded");
    }

    static void S6(GameObject s)
    {
        var m = s.AddComponent<SMBScreen6Manager>();
        m.mixScript = Mixer(s, Rendered("Sauce", s), IngredientMixingScreen.MixingType.Scale, 0.5f, paidMixer: true);
        m.elementTranslationScript = Bits(s, 1, "Bit 1", "Bit 2");
    }

    static void S7(GameObject s)
    {
        var m = s.AddComponent<SMBScreen7Manager>();
        m.bowlTransform = Obj("Sauce Bowl", s).transform;
        // The pour animation and the sauce in the bowl are children of the bowl, so they move with
        // it; the full run expects the bowl sauce's y scale to reach 0 after tilting.
        m.saucePourAnimation = Obj("Sauce Pour", m.bowlTransform.gameObject);
        m.sauceInBowl = Obj("Sauce In Bowl", m.bowlTransform.gameObject).transform;
        m.sauceInPlate = Obj("Sauce On Plate", s).transform;
        m.spaghetti = new[] { Rendered("Spaghetti", s) };
        // Plate hits are told apart from ball-to-ball hits in the last test; the plate carries the
        // Plate tag.
        Obj("Plate", s, 0, -2).tag = "Plate";
        for (int i = 0; i < 3; i++)
        {
            // Balls sit at x = -1, 0 and 1 (i - 1), all at y = 2.
            var ball = Obj("Meatball " + i, s, i - 1, 2);
            ball.AddComponent<BoxCollider>();
            ball.AddComponent<Rigidbody>();
            // Each ball reports to the screen-7 manager through parentScript; three counted plate
            // hits from any ball end the screen.
            ball.AddComponent<MeatballScript>().parentScript = m;
        }
    }

    /// <summary>
    /// Screen 8 only needs the spaghetti renderer whose colour the full run compares with the
    /// flavour chosen on screen 2.
    /// </summary>
    static void S8(GameObject s) => s.AddComponent<SMBScreen8Manager>().spaghetti = new[] { Rendered("Spaghetti", s) };

    /// <summary>
    /// First throws when no live item has that index, so tests advance a second after screen 2
    /// opens before looking one up.
    /// </summary>
    static FlavorMenuItem Flavor(int index) => UnityEngine.Object.FindObjectsOfType<FlavorMenuItem>().First(f => f.itemIndex == index);

    [Fact]
    public void SpaghettiAndMeatballsGoFromTheBoothThroughEveryScreenToEating()
    {
        Fixture.Boot();
        Register();
        // The returned manager exposes Common, Gui, Tool and Next, which the steps below read.
        var m = FromBooth(GameType.SpaghettiAndMeatBallsMaker);

        Host.Click(Part("Egg")); // 1: crack the egg, pour the flour
        Tilt(2);
        Assert.True(WaitDone());

        Next(); // 2: choose a flavour, tilt the bag
        Host.Advance(1);
        Fixture.Click(Flavor(2).gameObject);
        Host.Advance(0.5f);
        Tilt(6);
        Assert.True(WaitDone());
        // Captured now because screen 8 must show this same colour on the spaghetti.
        var chosen = m.Common.flavorColors[2];

        Next(); // 3: the paid mixer mixes the dough
        Press(m.Tool);
        // Boot leaves 50 coins, so the paid mixer must take exactly Variables.superMixerAmount.
        Assert.Equal(50 - Variables.superMixerAmount, Game.NumCoins);
        Assert.True(Part("Mixer Image").activeSelf);
        Stir(1.5f, settle: 0.2f);
        Assert.True(WaitDone(1));

        Next(); // 4: the dough into the pasta machine
        // (0, 2) lies between the machine corners set in S4, so the drop counts.
        Drop(Part("Dough"), new Vector3(0, 2));
        Assert.True(WaitDone(4));

        Next(); // 5: milk and the rest
        Tilt(2);
        Assert.True(WaitDone());

        Next(); // 6: mix again
        Stir(3, settle: 0.2f);
        Assert.True(WaitDone(1));

        Next(); // 7: pour the sauce, three meatballs on the plate
        Tilt(3);
        // The last argument compares to one decimal place, so a small remainder still passes.
        Assert.Equal(0, Part("Sauce In Bowl").transform.localScale.y, 1);
        // One plate hit per ball gives the three the screen needs.
        for (int i = 0; i < 3; i++) Host.Collide(Part("Meatball " + i), Part("Plate"));
        Assert.True(WaitDone(1));

        Next(); // 8: decorate, then eat
        Assert.True(m.Gui.decorationScreenGUI.activeSelf);
        Assert.Equal(chosen, Part("Spaghetti").GetComponent<Renderer>().material.color);
        Eat();
        // Checked last so that an error logged on any of the eight screens fails the run.
        Fixture.NoErrors();
    }

    [Fact]
    public void TheFlavourPoursOnlyPastEightyFiveDegreesAndAnotherChoiceRestartsIt()
    {
        Fixture.Fresh();
        Register("SMB2", 2);
        var m = Open(Scene);
        Host.Advance(1);
        Fixture.Click(Flavor(1).gameObject);
        Host.Advance(0.5f);
        var mix = Part("Flavor Mix").transform;
        Tilt(3, -0.09f); // about 49 degrees: no pour
        // Below the pour angle the mix stays at zero height.
        Assert.Equal(0, mix.localScale.y);
        Tilt(3);
        Assert.InRange(mix.localScale.y, 0.2f, 0.6f);
        // The mix grows with x at twice y, to three places: a y of 0.4 means an x of 0.8.
        Assert.Equal(mix.localScale.y * 2, mix.localScale.x, 3);
        // Next stays hidden while the pour is unfinished.
        Assert.False(m.Next.activeSelf);

        Press(m.Selection.selectionButton); // the list again: a new choice empties the mix
        Fixture.Click(Flavor(0).gameObject);
        Host.Frame();
        // Choosing again empties the mix entirely and recolours the bag with flavorColors[0].
        Assert.Equal(Vector3.zero, mix.localScale);
        Assert.Equal(m.Common.flavorColors[0], Part("Bag Flavor").GetComponent<Renderer>().material.color);
        Tilt(5.5f);
        Assert.True(WaitDone(0.1f));
        // After the finish, the bag itself is hidden.
        Assert.False(Part("Flavor Bag").activeSelf);
    }

    [Fact]
    public void TheListButtonTogglesTheListWithItsTouchColliderAndARefusedMysteryLeavesTheNextPickFree()
    {
        Fixture.Fresh();
        Register("SMB2", 2);
        var m = Open(Scene);
        Host.Advance(1);
        Press(m.Selection.selectionButton);
        // The list starts shown, so the first press hides both the list and its touch collider;
        // the second press shows both again.
        Assert.False(m.Selection.isShown || m.TouchCollider.activeSelf);
        Press(m.Selection.selectionButton);
        Assert.True(m.Selection.isShown && m.TouchCollider.activeSelf);
        // After a refused mystery item, a normal pick still applies its colour.
        RefusedMysteryThenPick(Flavor(2).gameObject);
        Assert.Equal(m.Common.flavorColors[2], Part("Bag Flavor").GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void MixingRunsOnlyWhileTheSpoonMovesInsideTheBowl()
    {
        Fixture.Fresh();
        Register("SMB3", 3);
        var m = Open(Scene);
        var spoon = Part("Spoon");
        var mix = m.Screens.currentScreenObject.GetComponent<IngredientMixingScreen>();
        // Sixty frames held at the origin: the spoon is inside the bowl but not moving.
        Drag(spoon, Enumerable.Repeat(Vector3.zero, 60).ToArray()); // held still
        Host.Advance(0.2f);
        // Alternates between x = 2 and x = 2.8 every three frames, so the spoon moves but stays
        // outside the bowl, and the reading must not change.
        float outside = DragReading(spoon, i => new Vector3(i % 6 < 3 ? 2 : 2.8f, 0), () => mix.CurrentAlpha);
        Assert.True(spoon.transform.position.x > 1.5f);
        Assert.Equal(outside, mix.CurrentAlpha);
        Assert.False(mix.isMixing);
        Host.Advance(0.6f); // the spoon goes back into the bowl

        Stir(1, spoon, settle: 0.2f);
        // One second of stirring lands alpha between 0.3 and 0.6; the next 1.5 seconds finish the
        // mix.
        Assert.InRange(mix.CurrentAlpha, 0.3f, 0.6f);
        Assert.NotEqual(0, Part("Dough").transform.localEulerAngles.z); // the dough turned while mixing
        // The ingredients fade as the mix appears: their tint alpha is 1 minus CurrentAlpha, to
        // three places.
        Assert.Equal(1 - mix.CurrentAlpha, Tint(Part("Ingredients")).a, 3);
        Assert.False(m.Next.activeSelf);
        Stir(1.5f, spoon, settle: 0.2f);
        Assert.True(WaitDone(0.1f));
        Assert.False(spoon.activeSelf);
        // Once mixing completes, both the spoon and the paid tool are hidden.
        Assert.False(m.Tool.activeSelf);
    }

    [Fact]
    public void DoughDroppedBesideTheMachineGoesBackAndTheSuperMachineIsPaid()
    {
        Fixture.Fresh();
        Register("SMB4", 4);
        var m = Open(Scene);
        var dough = Part("Dough");
        Drop(dough, new Vector3(2, 0));
        Host.Advance(1);
        Assert.True(dough.transform.position == new Vector3(0, -2));
        // A missed drop never ends the screen, even after three seconds.
        Assert.False(WaitDone(3));

        Game.NumCoins = 4; // short of the tool's price: the coin store
        Press(m.Tool);
        Assert.Equal(4, Game.NumCoins);
        Assert.False(Part("Super Machine").activeSelf);
        Game.NumCoins = 50;
        Press(m.Tool);
        Assert.Equal(45, Game.NumCoins);
        Assert.True(Part("Super Machine").activeSelf);
        Assert.False(Part("Machine").activeSelf);
    }

    [Fact]
    public void OnlyPlateHitsCountAndTheThirdEndsTheMeatballs()
    {
        Fixture.Fresh();
        Register("SMB7", 7);
        var m = Open(Scene);
        var ball = Part("Meatball 0");
        // A ball-to-ball hit does not count.
        Host.Collide(ball, Part("Meatball 1"));
        Host.Collide(ball, Part("Plate"));
        Host.Collide(ball, Part("Plate"));
        Assert.False(WaitDone(1));
        Host.Collide(ball, Part("Plate")); // the same ball bouncing again counts
        Assert.True(WaitDone(0.1f));
        Assert.False(Part("Sauce Bowl").activeSelf);
    }

    [Fact]
    public void TheEggAloneDoesNotEndTheFirstScreen()
    {
        Fixture.Fresh();
        Register("SMB1", 1);
        var m = Open(Scene);
        Host.Click(Part("Egg"));
        Assert.False(WaitDone(2));
        // Clicking the egg hides Shell 1 and shows the yolk, yet the screen waits for the pour.
        Assert.False(Part("Shell 1").activeSelf);
        Assert.True(Part("Yolk").activeSelf);
        Tilt(2);
        Assert.True(WaitDone(0.1f));
    }
}
