/*
 * Exercises the soda machine maker from choosing a glass to drinking. Register builds the maker
 * scene, with its manager and a 54-entry colour table, and then the screen prefabs from screen
 * `first` on, in order: glass, ice, flavour, pour, straw, drink. Open boots the fixture with or
 * without the maker bought and enters either through the booth map or directly at that screen.
 * Tests reach the live screen's manager through On and list items through their private itemIndex,
 * then drive clicks, holds, drags and time. They assert on textures, scales, colours, store popups
 * and coins. Selections made on earlier screens are read back from
 * SodaMachineMakerManager.instance.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Fixture;
using static MakerScene;
using O = UnityEngine.Object;

public class SodaMakerTests
{
    /// <summary>
    /// Makes n empty children named Ice 0 to Ice n-1 under s and returns their transforms for the
    /// ice-cube arrays.
    /// </summary>
    static Transform[] Cubes(GameObject s, int n) => Enumerable.Range(0, n).Select(i => Obj("Ice " + i, s).transform).ToArray();

    /// The soda scene (its manager, 9 flavours x 6 shades) and the screen prefabs numbered `first` and on.
    static void Register(int first)
    {
        // Of the straw textures, only NS_2 is registered here; it is the one the tests select and
        // check by name.
        Host.RegisterAsset("NormalStraw/NS_2", new Texture2D(32, 128) { name = "NS_2" });
        MakerScene.Register("SodaMachineMaker", "SMM", m =>
        {
            m.Maker.AddComponent<SodaMachineMakerManager>().strawTopTabGFX = new Texture2D(8, 8);
            m.Maker.AddComponent<MainSodaColorSelectionScript>();
            // Red rises by 1/54 per entry, so each index has its own colour and a test can tell,
            // for example, entry 16 from entry 53.
            m.Maker.AddComponent<SubSodaColorSelectionScript>().sodaColors = Enumerable.Range(0, 54).Select(i => new Color(i / 54f, 0, 1, 1)).ToArray();
            m.Screens.isDrinkingScreen = true;
            m.Selection.selectionButton.AddComponent<UITexture>();
        });
        var screens = new (string, Action<GameObject>)[] {
            ("1 Glass", s =>
            {
                var sc = s.AddComponent<SMScreen1Manager>();
                sc.sodaFront = Rendered("Front", sc.sodaCup = Obj("Cup", s));
                sc.sodaGlassPrefab = MakerScene.Item<SodaGlassItem>("Soda Glass");
            }),
            ("2 Ice", s =>
            {
                var sc = s.AddComponent<SMScreen2Manager>();
                sc.sodaFront = Rendered("Front", s);
                sc.icecubePrefab = MakerScene.Prefab("Prefabs/Ice Cube", g => g.AddComponent<Rigidbody>());
                sc.dispenserPoint = Obj("Dispenser", s).transform;
                // Button3D wires the push button to the named handler on this screen's manager.
                sc.pushButton = Button3D(Obj("Push Button", s), sc, "OnPushButtonPressed");
                sc.pushButton.AddComponent<TweenScale>();
            }),
            ("3 Flavour", s =>
            {
                var sc = s.AddComponent<SMScreen3Manager>();
                sc.noOfMainColors = 9;
                sc.generatePoint = Obj("Ring", s).transform;
                // Each flavour prefab is a 3D button that calls ItemClicked on its own
                // MainSodaColorItem.
                sc.mainColorPefab = MakerScene.Prefab("Prefabs/Main Color", g => Button3D(g, g.AddComponent<MainSodaColorItem>(), "ItemClicked").AddComponent<Renderer>());
                sc.subColorPefab = MakerScene.Prefab("Prefabs/Sub Color", g =>
                {
                    g.tag = "SubSodaColor";
                    var item = g.AddComponent<SubSodaColorItem>();
                    item.colorSprite = Rendered("Color", g).gameObject;
                    item.nameSprite = Rendered("Name", g).gameObject;
                    Button3D(g, item, "ItemClicked");
                });
                Button3D(Obj("Back Button", s), sc, "OnSodaSelectionButtonClicked");
            }),
            ("4 Pour", s =>
            {
                var sc = s.AddComponent<SMScreen4Manager>();
                sc.sodaPivot = Obj("Soda Pivot", s).transform;
                sc.soda = Rendered("Soda", sc.sodaPivot.gameObject);
                sc.sodaFront = Rendered("Front", s);
                sc.sodaPour = Rendered("Pour", s).gameObject;
                // The pour screen gets seven ice cubes.
                sc.iceCubes = Cubes(s, 7);
                var push = sc.pushButton = Obj("Push Button", s);
                push.AddComponent<TweenScale>();
                // Tap wires press and release separately, which lets the pour test hold the button
                // and let it go.
                Tap(push, sc, "OnButtonPressed", "OnButtonReleased");
            }),
            ("5 Straw", s =>
            {
                var sc = s.AddComponent<SMScreen5Manager>();
                Set(sc, "_normalWheel", Wheel("Normal Wheel", s, sc, "NormalStraw/NS_", 3));
                var fancy = Wheel("Fancy Wheel", s, sc, "SuperStraw/SS_", 1);
                // The fancy wheel starts hidden; the selection button switches to it and back.
                fancy.gameObject.SetActive(false);
                Set(sc, "_fancyWheel", fancy);
            }),
            ("6 Drink", s =>
            {
                var sc = s.AddComponent<SMScreen6Manager>();
                sc.straw = Obj("Straw", s);
                // The straw starts at x scale 2; the end-to-end test expects 1 once the drink
                // screen shows.
                sc.straw.transform.localScale = new Vector3(2, 4, 1);
                sc.straw.AddComponent<Renderer>();
                sc.straw.AddComponent<BoxCollider>();
                sc.sodaCup = Rendered("Cup", s).gameObject;
                sc.soda = Rendered("Liquid", s).gameObject;
                var sip = sc.straw.AddComponent<StrawSipScript>();
                sip.liquid = sc.soda.transform;
                sip.icecubes = Cubes(s, 3);
                // The first cube starts one unit up, where the EatAgain test expects it to return.
                sip.icecubes[0].localPosition = Vector3.up;
                sip.drinkSFX = Obj("Drink", s).AddComponent<AudioSource>();
                sip.slurpSFX = Obj("Slurp", s).AddComponent<AudioSource>();
            }) };
        // Skip(first - 1) builds only the screens from `first` on; for example, Register(5) adds
        // only Straw and Drink.
        foreach (var (name, build) in screens.Skip(first - 1)) MakerScene.Screen("SMM", name, build);
    }

    /// A straw wheel of 8 punch-card entries (textures path1..8, the first `unlocked` free) calling SetStrawTexture when it stops.
    static SelectionWheel Wheel(string name, GameObject screen, SMScreen5Manager sc, string path, int unlocked)
    {
        var g = Obj(name, screen);
        g.AddComponent<BoxCollider>();
        var spin = g.AddComponent<TweenRotation>();
        spin.from = new Vector3(0, 0, -90); spin.duration = 0.5f; spin.enabled = false;
        var wheel = g.AddComponent<SelectionWheel>();
        // SelectionEntry is a non-public nested type, so the entries are made by reflection into
        // an array of that type. Entry i loads path plus i+1 and is locked when i >= unlocked;
        // with 3 unlocked, indices 3 to 7 are locked.
        var entryType = typeof(SelectionWheel).GetNestedType("SelectionEntry", System.Reflection.BindingFlags.NonPublic);
        var entries = Array.CreateInstance(entryType, 8);
        for (int i = 0; i < 8; i++)
            entries.SetValue(Set(Set(Activator.CreateInstance(entryType), "texture", Resources.Load<Texture2D>(path + (i + 1))), "locked", i >= unlocked), i);
        Set(wheel, "_entries", entries);
        // Each wheel item prefab has a BoxCollider, a disabled TweenPosition, a lock object and a
        // straw renderer.
        Set(wheel, "_itemPrefab", MakerScene.Prefab("Prefabs/Wheel Item", item =>
        {
            item.AddComponent<BoxCollider>();
            item.AddComponent<TweenPosition>().enabled = false;
            Set(Set(item.AddComponent<WheelItem>(), "_lockObj", Obj("Lock", item)), "_itemObj", Rendered("Straw", item).gameObject);
        }));
        ((SelectionWheelEvent)Get(wheel, "_onFinishedSpinning")).AddListener(sc.SetStrawTexture);
        return wheel;
    }

    /// Boots into the main menu with the stores and the soda scene from screen `first` on (the soda maker bought or not);
    /// opens it from the booth map (first screen) or directly.
    static MakerScene.Parts Open(int first, bool bought = false)
    {
        Fixture.Boot();
        // The purchase flag is stored before the scene is registered and opened.
        PlayerPrefs.SetInt("Soda Machine Maker", bought ? 1 : 0);
        StorePopups.Register();
        Register(first);
        // Any later first screen is opened directly; screen 1 is reached by clicking the booth.
        // Either way, 1.5 s is advanced before the current parts are returned.
        if (first > 1) MakerScene.Open("SodaMachineMaker");
        else
        {
            Fixture.OpenBoothMap();
            Fixture.Click(Booth(GameType.SodaMachineMaker).gameObject);
        }
        Host.Advance(1.5f);
        return MakerScene.Current;
    }

    static T On<T>() where T : Component => MakerScene.Current.Screens.currentScreenObject.GetComponent<T>();
    /// <summary>
    /// Finds the item whose private itemIndex equals i; First throws if there is none.
    /// </summary>
    static GameObject Nth<T>(int i) where T : Component => O.FindObjectsOfType<T>().First(c => (int)Get(c, "itemIndex") == i).gameObject;
    static int Count<T>() where T : Component => O.FindObjectsOfType<T>().Length;
    /// <summary>
    /// The name of the main texture on the component's renderer.
    /// </summary>
    static string Tex(Component c) => c.GetComponent<Renderer>().material.mainTexture.name;
    static string Straw => SodaMachineMakerManager.instance.selectedStrawTexture.name;
    /// <summary>
    /// Screen width in pixels, used to turn fractions of the screen into drag distances.
    /// </summary>
    static float W => UnityEngine.Screen.width;

    [Fact]
    public void SodaMakerRunsFromTheBoothToDrinking()
    {
        var m = Open(1);
        Assert.Equal("SodaMachineMaker", Application.loadedLevelName);
        // glass: 9 in the list, the first 3 free; the third
        Assert.Equal(9, Count<SodaGlassItem>());
        // Index 2 is the third glass, whose front texture is Glass_Front_3.
        Fixture.Click(Nth<SodaGlassItem>(2));
        Assert.True(MakerScene.WaitDone());
        Host.Advance(0.6f);
        Assert.Equal("Glass_Front_3", Tex(On<SMScreen1Manager>().sodaFront));
        // ice: one press drops 25 cubes
        MakerScene.Next();
        Host.Click(On<SMScreen2Manager>().pushButton);
        Assert.True(MakerScene.WaitDone());
        Assert.Equal(25, Count<Rigidbody>());
        // flavour 2 on the ring, then its shade 4: colour 2 * 6 + 4
        MakerScene.Next();
        Host.Click(Nth<MainSodaColorItem>(2));
        Host.Frame();
        // Picking a flavour clears the ring within one frame.
        Assert.Equal(0, Count<MainSodaColorItem>());
        Host.Click(Nth<SubSodaColorItem>(4));
        Assert.True(MakerScene.WaitDone());
        var colour = SubSodaColorSelectionScript.instance.sodaColors[16];
        Assert.Equal(colour, On<SMScreen3Manager>().choice);
        // pour: the level rises only while the button is held, until the glass is full
        var pour = MakerScene.Next().GetComponent<SMScreen4Manager>();
        Assert.Equal(colour, pour.soda.material.color);
        // One second of holding fills the glass to half. Half a second after release adds nothing,
        // and Next stays hidden until the glass is full, which a second hold reaches within 1.5 s.
        Host.MouseDown(pour.pushButton);
        Host.Advance(1f);
        Host.MouseUp(pour.pushButton);
        Host.Advance(0.5f);
        Assert.Equal(0.5f, pour.sodaPivot.localScale.y, 1);
        Assert.False(m.Next.activeSelf);
        Host.MouseDown(pour.pushButton);
        Assert.True(MakerScene.WaitDone(1.5f));
        Host.MouseUp(pour.pushButton);
        // straw: the second normal straw, the top tab to the fancy wheel and back
        MakerScene.Next();
        Assert.True(m.Next.activeSelf);
        // Items[1] is the second straw, NS_2.
        Host.Click(((SelectionWheel)Get(On<SMScreen5Manager>(), "_normalWheel")).Items[1].gameObject);
        Host.Advance(0.6f);
        Assert.Equal("NS_2", Straw);
        MakerScene.Press(m.Selection.selectionButton);
        Assert.Equal("SS_1", Straw);
        // a random pick with every other fancy straw locked keeps the one there is
        var fancy = (SelectionWheel)Get(On<SMScreen5Manager>(), "_fancyWheel");
        // Runs on a task with a two-second limit, so a random pick that loops looking for another
        // unlocked straw fails the test rather than hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(() => fancy.MoveToRandomSelection(false)).Wait(2000));
        Assert.Equal(0, fancy.SelectedIndex);
        MakerScene.Press(m.Selection.selectionButton);
        Assert.Equal("NS_2", Straw);
        // decorate: a sticker from the draw-on tab is placed at once
        var drink = MakerScene.Next().GetComponent<SMScreen6Manager>();
        // The drink screen shows the chosen straw and glass, and the straw's x scale is now 1.
        Assert.Equal("NS_2", Tex(drink.straw.transform));
        Assert.Equal(1f, drink.straw.transform.localScale.x, 3);
        Assert.Equal("Glass_Front_3", Tex(drink.sodaCup.transform));
        MakerScene.Press(m.DrawOnTab);
        Host.Advance(0.7f);
        Fixture.Click(Nth<DrawOnMenuItem>(1));
        // The second sticker, with texture "2", is placed at once as child 1 of allEatingStuff.
        Assert.Equal("2", Tex(m.Common.allEatingStuff.GetChild(1)));
        // drink: holding the straw lowers the liquid, Eat again refills
        MakerScene.Press(m.Eat);
        Assert.Equal("Drink It !!!", m.Gui.instructionText.text);
        Host.MouseDown(drink.straw);
        Host.Advance(1f);
        Host.MouseUp(drink.straw);
        // One second of holding lowers the liquid to about 0.7.
        Assert.Equal(0.7f, drink.soda.transform.localScale.y, 1);
        MakerScene.Press(m.EatAgain);
        Assert.Equal(1f, drink.soda.transform.localScale.y);
        Fixture.NoErrors();
    }

    /// Drags the wheel from x0 to x1 (screen pixels); held still at x1 before the release unless flicked.
    static void Turn(SelectionWheel wheel, float x0, float x1, bool flick = false)
    {
        var g = wheel.gameObject;
        // Presses at y 300 and drags to x1. Without a flick, a second drag at x1 makes the last
        // movement zero; a flick leaves it out, so the release still carries speed. The wheel then
        // gets 1.2 s to snap or coast.
        Host.MouseDown(g, new Vector3(x0, 300));
        Host.MouseDrag(g, new Vector3(x1, 300));
        if (!flick) Host.MouseDrag(g, new Vector3(x1, 300));
        Host.MouseUp(g, new Vector3(x1, 300));
        Host.Advance(1.2f);
    }

    [Fact]
    public void StrawWheelWrapsSnapsCoastsAndSendsLockedStrawsToTheStore()
    {
        var m = Open(5);
        var wheel = (SelectionWheel)Get(On<SMScreen5Manager>(), "_normalWheel");
        // a fifth of the screen to the right turns 36 degrees back: nearest slice -1, the last of 8, locked
        Turn(wheel, 400, 400 + W / 5);
        // At 45 degrees a slice, slice -1 wraps to index 7 at 315 degrees. Slice 7 is locked, so
        // the store opens, Next hides and the straw stays NS_1.
        Assert.Equal(7, wheel.SelectedIndex);
        Assert.Equal(315f, wheel.transform.localEulerAngles.z, 1);
        Assert.False(m.Next.activeSelf);
        Assert.Equal("NS_1", Straw);
        Assert.NotNull(O.FindObjectOfType<MakerStorePopup>());
        // the wheel ignores drags and taps while the store is open
        Turn(wheel, 400, 100);
        Host.Click(wheel.Items[1].gameObject);
        Host.Advance(0.6f);
        Assert.Equal(7, wheel.SelectedIndex);
        // Closes the store, so the wheel takes drags again.
        MenuStack.GoBack();
        // 54 degrees on from 315 passes 360: the first straw
        Turn(wheel, 400, 400 - 0.3f * W);
        // 315 + 54 = 369 is nearest 360, reported as 0.
        Assert.Equal(0, wheel.SelectedIndex);
        Assert.Equal(0f, wheel.transform.localEulerAngles.z, 1);
        Assert.True(m.Next.activeSelf);
        // a flick of 18 degrees (slice 0) coasts on to slice 3 after the release and snaps to it
        Turn(wheel, 400, 400 - 0.1f * W, true);
        // Slice 3 is 3 x 45 = 135 degrees.
        Assert.Equal(3, wheel.SelectedIndex);
        Assert.Equal(135f, wheel.transform.localEulerAngles.z, 1);
        Fixture.NoErrors();
    }

    [Fact]
    public void LockedGlassesOpenTheMakerStoreUntilTheSodaMakerIsBought()
    {
        var m = Open(1);
        // Index 3, the fourth glass, is locked while the maker is not bought.
        var glass = Nth<SodaGlassItem>(3).GetComponent<SodaGlassItem>();
        Fixture.Click(glass.gameObject);
        Host.Advance(1f);
        Assert.NotNull(O.FindObjectOfType<MakerStorePopup>());
        Assert.False(m.Next.activeSelf);
        Unibiller.SetPriceForTest(GlobalObject.sodaMaker, "$1.99", "USD");
        Unibiller.CompletePurchaseForTest(GlobalObject.sodaMaker);
        // A test purchase unlocks the glass at once; after the store is closed, clicking it
        // selects Glass_Front_4.
        Assert.False(glass.Locked);
        MenuStack.GoBack();
        Fixture.Click(glass.gameObject);
        Assert.True(MakerScene.WaitDone());
        Host.Advance(0.6f);
        Assert.Equal("Glass_Front_4", Tex(On<SMScreen1Manager>().sodaFront));
        Fixture.NoErrors();
    }

    [Fact]
    public void MysteryGlassPaysForAnotherGlassOrOpensTheCoinStore()
    {
        var m = Open(1, true);
        // The maker is bought, so every glass is open; index 4 is Glass_Front_5. The seeded random
        // makes the mystery pick repeatable.
        Fixture.Click(Nth<SodaGlassItem>(4));
        Host.Advance(0.6f);
        UnityEngine.Random.InitState(3);
        MakerScene.Press(m.Mystery);
        Host.Advance(0.6f);
        Assert.Matches("^Glass_Front_[46-9]$", Tex(On<SMScreen1Manager>().sodaFront)); // not glass 5 again
        Assert.Equal("Glass_Front_" + SodaMachineMakerManager.instance.selectedGlassIndex, Tex(On<SMScreen1Manager>().sodaFront));
        // One Mystery press leaves 47 coins.
        Assert.Equal(47, Game.NumCoins);
        Game.NumCoins = 2;
        var glass = SodaMachineMakerManager.instance.selectedGlassTexture;
        // With only 2 coins, Mystery opens the coin store and changes neither the glass nor the
        // coin count.
        MakerScene.Press(m.Mystery);
        Host.Advance(0.6f);
        Assert.NotNull(O.FindObjectOfType<CoinStorePopup>());
        Assert.Same(glass, SodaMachineMakerManager.instance.selectedGlassTexture);
        Assert.Equal(2, Game.NumCoins);
        Fixture.NoErrors();
    }

    [Fact]
    public void ShadeIsReadFromTheTableAtFlavourTimesSixPlusShade()
    {
        Open(3);
        // The fourth flavour brings up its six shades.
        Host.Click(Nth<MainSodaColorItem>(3));
        Host.Frame();
        Assert.Equal(6, Count<SubSodaColorItem>());
        // back: the shades go, the flavour ring returns
        Host.Click(GameObject.Find("Back Button"));
        Host.Frame();
        Assert.Equal(0, Count<SubSodaColorItem>());
        Assert.Equal(9, Count<MainSodaColorItem>());
        // Flavour 8, shade 5 gives 8 x 6 + 5 = 53, the last table entry. The pour screen's soda
        // then shows that colour.
        Host.Click(Nth<MainSodaColorItem>(8));
        Host.Frame();
        Host.Click(Nth<SubSodaColorItem>(5));
        Assert.True(MakerScene.WaitDone());
        var last = SubSodaColorSelectionScript.instance.sodaColors[53];
        Assert.Equal(last, On<SMScreen3Manager>().choice);
        Assert.Equal(last, MakerScene.Next().GetComponent<SMScreen4Manager>().soda.material.color);
        Fixture.NoErrors();
    }

    [Fact]
    public void TheStrawDrinksOnlyOnTheDrinkScreenAndEatAgainRefillsTheGlass()
    {
        var m = Open(6);
        var drink = On<SMScreen6Manager>();
        var liquid = drink.soda.transform;
        var ice = drink.straw.GetComponent<StrawSipScript>().icecubes[0];
        // Before Eat the straw drinks nothing, so the liquid stays full.
        Host.MouseDown(drink.straw);
        Host.Advance(1f);
        Host.MouseUp(drink.straw);
        Assert.Equal(1f, liquid.localScale.y);
        MakerScene.Press(m.Eat);
        // Eat turns off the eating area's collider.
        Assert.False(m.Eating.GetComponent<BoxCollider>().enabled);
        // Four seconds of holding the straw empty the glass.
        Host.MouseDown(drink.straw);
        Host.Advance(4f);
        Host.MouseUp(drink.straw);
        // empty; the cubes stopped sinking at 0.9: at 0.85 - 3.6, 0.7 of their size
        Assert.True(liquid.localScale.y <= 0.001f);
        Assert.Equal(-2.75f, ice.position.y, 2);
        Assert.Equal(0.7f, ice.localScale.x, 1);
        MakerScene.Press(m.EatAgain);
        Assert.Equal(1f, liquid.localScale.y);
        Assert.Equal(Vector3.up, ice.localPosition);
        Assert.Equal(Vector3.one, ice.localScale);
        Fixture.NoErrors();
    }
}
