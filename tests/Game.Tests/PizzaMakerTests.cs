/*
 * Drives the pizza maker scene in tests by building every screen's objects, wiring them to the
 * screen managers, and stepping the scene with simulated clicks, drags and time advances. Register
 * adds the maker and its screens, and Open registers them and loads the scene. Skip, Spread and
 * the small accessors read the live scene through M and PM, so they only work once a maker scene
 * is loaded. The tests cover a full run from the booth map to home, the random-pick helpers
 * reached by reflection, coin costs of skips, tools and mysteries, the sauce completion threshold,
 * locked decorations and draw-on menu items.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PizzaMakerTests
{
	/// <summary>
	/// Read on every access rather than cached, so it always reflects whichever maker scene is open
	/// when a helper runs.
	/// </summary>
	static MakerScene.Parts M => MakerScene.Current;
	static PizzaMakerManagerScript PM => PizzaMakerManagerScript.instance;
	static GameObject Part(string name) => MakerScene.Part(name);
	/// <summary>
	/// Indexes the item list fetched at call time, so the same index can mean a different item
	/// after a tab or screen change.
	/// </summary>
	static GameObject Item(int index) => MakerScene.Items()[index];
	/// <summary>
	/// Dereferences mainTexture, so it throws while no background texture is set; the
	/// locked-background check reads the material directly for that reason.
	/// </summary>
	static string Bg => M.Decoration.bgRenderer.material.mainTexture.name;
	/// <summary>
	/// Every drag point shares z = -1, so only x and y vary between points.
	/// </summary>
	static Vector3 V(float x, float y) => new Vector3(x, y, -1);

	static GameObject Obj(string name, GameObject parent, float x = 0, float y = -1, float z = 0) => MakerScene.Obj(name, parent, x, y, z);
	/// <summary>
	/// The child sits at (0, y), and the default y of -1 matches the centre that Mask and the drag
	/// grids use.
	/// </summary>
	static Renderer Rend(string name, GameObject parent, float y = -1) => Obj(name, parent, 0, y).AddComponent<Renderer>();
	/// <summary>
	/// Yields three 8x8 textures named name + 1..3, so Tex("Baked") gives Baked1, Baked2 and
	/// Baked3; a selected dough index of 1 therefore maps to Baked2 after baking.
	/// </summary>
	static Texture2D[] Tex(string name) => Enumerable.Range(1, 3).Select(i => new Texture2D(8, 8) { name = name + i }).ToArray();
	/// An opaque 100x100 mask over 4x4 units at (0,-1), with its collider.
	static Renderer Mask(string name, GameObject parent)
	{
		var r = Rend(name, parent);
		var t = new Texture2D(100, 100);
		// 10000 is 100 x 100, so every pixel starts opaque and the paint checks can count cleared
		// pixels by alpha 0.
		t.SetPixels(Enumerable.Repeat(Color.white, 10000).ToArray());
		r.material.mainTexture = t;
		// A scale of 4 makes the mask span x from -2 to 2 and y from -3 to 1 around its (0, -1)
		// centre, which is the area Spread sweeps.
		r.transform.localScale = new Vector3(4, 4, 1);
		// The collider is what MyPaintScript and the cheese screen read back as maskCollider.
		r.gameObject.AddComponent<BoxCollider>();
		return r;
	}
	static SimpleScreenManager Skippable(GameObject s)
	{
		// Showing the skip button lets a press on M.Skip advance this screen, which Skip relies
		// on.
		var simple = s.AddComponent<SimpleScreenManager>();
		simple.showSkipButton = true;
		return simple;
	}

	/// The pizza maker and its screens: 1 dough, 2 roll, 3 sauce, 5 cheese, 6 toppings, 7 oven, 8 decorate (alone when onlyLast).
	static void Register(bool onlyLast = false)
	{
		MakerScene.Register("PizzaMaker", "PM", m =>
		{
			var pm = m.Maker.AddComponent<PizzaMakerManagerScript>();
			// Each texture set holds three entries, so dough indexes 0 to 2 always have a matching
			// flat and baked texture.
			pm.doughs = Tex("Dough"); pm.flattenedDough = Tex("Flat"); pm.bakedDough = Tex("Baked");
		});
		// Screen 8 is registered before the early return, so the decoration tests can open it
		// alone; only in that mode does it get its own Pizza with Fumes, because a full run brings
		// the pizza over from screen 7.
		MakerScene.Screen("PM", "PMScreen8", s =>
		{
			s.AddComponent<PMScreen8Manager>();
			if (onlyLast) Obj("Fumes", Obj("Pizza", s));
		});
		if (onlyLast) return;
		MakerScene.Screen("PM", "PMScreen1", s =>
		{
			var sc = s.AddComponent<PMScreen1Manager>();
			Skippable(s);
			sc.doughs = Enumerable.Range(1, 3).Select(i =>
			{
				// For i = 1..3 the x position 3i - 6 gives -3, 0 and 3, and each button calls
				// OnDough{i}Selected, so clicking "Dough 2" selects index 1.
				return MakerScene.Button3D(Obj("Dough " + i, s, 3 * i - 6, 1), sc, "OnDough" + i + "Selected").AddComponent<Renderer>();
			}).ToArray();
			sc.selectedDough = Rend("Selected Dough", s).gameObject;
		});
		MakerScene.Screen("PM", "PMScreen2", s =>
		{
			var sc = s.AddComponent<PMScreen2Manager>();
			sc.Dough = Rend("Dough", s).gameObject; sc.doughSplat = Rend("Dough Splat", s).gameObject;
			// The assignment inside the call both stores the pin on the screen manager and makes
			// the same object draggable.
			sc.rollingPinDraggableScript = MakerScene.Draggable(sc.rollingPin = Obj("Rolling Pin", s, 3, -3, -1), 5);
			sc.woodenPinImage = Obj("Wooden Pin", sc.rollingPin);
			sc.superPinImage = Obj("Super Pin", sc.rollingPin).AddComponent<PackedSprite>();
			// These corners bound the rolling area to x -3..3 and y -3..1, which contains the full
			// run's back-and-forth sweep at y = -1.
			sc.topLeft = Obj("Top Left", s, -3, 1).transform; sc.bottomRight = Obj("Bottom Right", s, 3, -3).transform;
			sc.rollingSpeed = 0.1f;
			var simple = Skippable(s);
			// The tool button shows the SuperPin sprite and calls OnToolClicked on this screen
			// manager when pressed.
			simple.showTool = true; simple.toolname = "SuperPin"; simple.scriptToInvokeOnToolSelect = sc; simple.toolMethodToCall = "OnToolClicked";
		});
		MakerScene.Screen("PM", "PMScreen3", s =>
		{
			// The paint script sits on the mask itself, and Spoon, SpoonTracer, Bowl and
			// SauceScript are wired to it, so a trigger between Bowl and SpoonTracer loads the
			// spoon before painting.
			var p = Mask("Sauce Mask", s).gameObject.AddComponent<MyPaintScript>();
			p.maskCollider = p.GetComponent<Collider>();
			var spoon = Obj("Spoon", s, 3, 1, -1);
			p.spoonDragScript = MakerScene.Draggable(spoon, 5); p.spoon = spoon.transform;
			Obj("SpoonTracer", spoon).AddComponent<BoxCollider>();
			p.spoonSauce = Obj("Spoon Sauce", spoon).transform; p.handTool = Obj("Hand", s); p.doughSplats = new[] { Rend("Dough Splat", s) };
			var bowl = Obj("Bowl", s, 3, 3);
			// The bowl collider is a trigger, matching the trigger-enter event the tests raise
			// between Bowl and SpoonTracer.
			bowl.AddComponent<BoxCollider>().isTrigger = true;
			var sauce = bowl.AddComponent<SauceScript>();
			sauce.bowlSauce = Obj("Bowl Sauce", bowl); sauce.spoonSauce = p.spoonSauce.gameObject; sauce.handTool = p.handTool; sauce.paintScript = p;
			Skippable(s);
		});
		MakerScene.Screen("PM", "PMScreen5", s =>
		{
			var sc = s.AddComponent<PMScreen5Manager>();
			// The cheese screen reuses Mask, so the same Spread grid covers it, and its sauceMask
			// field holds that cheese mask.
			sc.maskCollider = (sc.sauceMask = Mask("Cheese Mask", s)).GetComponent<Collider>();
			sc.doughSplat = Rend("Dough Splat", s); sc.cheese = Rend("Cheese", s).gameObject; sc.handTool = Obj("Hand", s);
			sc.cheesePrefab = MakerScene.Item<CheeseItem>("Cheese");
		});
		MakerScene.Screen("PM", "PMScreen6", s =>
		{
			var sc = s.AddComponent<PMScreen6Manager>();
			sc.dough = Rend("Dough", s); sc.sauce = Rend("Sauce", s); sc.cheese = Rend("Cheese", s).gameObject;
			sc.pizzaToppingPrefab = MakerScene.Item<PizzaToppingItem>("Pizza Topping");
			// Toppings are created under a PizzaToppings container at the origin with a
			// PizzaDrawOnScript that follows the dough; the prefab's tag lets the tests find every
			// placed topping.
			var draw = (sc.pizzatoppings = Obj("PizzaToppings", s, 0, 0).transform).gameObject.AddComponent<PizzaDrawOnScript>();
			draw.doughSplat = sc.dough.transform;
			draw.pizzaToppingObject = MakerScene.Prefab("Prefabs/Pizza Topping", g =>
			{
				g.tag = "PizzaTopping";
				g.AddComponent<SpriteRenderer>();
				// The Baked child gives each topping a second sprite renderer.
				Scenes.Obj("Baked", g).AddComponent<SpriteRenderer>();
			});
		});
		MakerScene.Screen("PM", "PMScreen7", s =>
		{
			var sc = s.AddComponent<PMScreen7Manager>();
			// The pizza is draggable with back set and reports OnMouseUp to screen 7, and its
			// collider is widened to 4 x 3 units.
			MakerScene.Draggable(sc.pizza = Obj("Pizza", s), 5, back: true, screen: sc, method: "OnMouseUp");
			sc.pizza.GetComponent<BoxCollider>().size = new Vector3(4, 3, 1);
			sc.dough = Rend("Dough", sc.pizza, 0); sc.sauce = Rend("Sauce", sc.pizza, 0); sc.cheese = Rend("Cheese", sc.pizza, 0).gameObject;
			sc.doughBaked = Rend("Dough Baked", sc.pizza, 0); sc.cheeseBaked = Rend("Cheese Baked", sc.pizza, 0).gameObject;
			sc.fumes = Obj("Fumes", sc.pizza); sc.smokePuff = Obj("Smoke Puff", s);
			(sc.ovenFire = Obj("Oven Fire", s)).SetActive(false);
			// The oven bounds span x -3..3 and y 0.5..4, so dropping the pizza at (0, 2) lands
			// inside them.
			sc.topLeft = Obj("Oven Top Left", s, -3, 4).transform; sc.bottomRight = Obj("Oven Bottom Right", s, 3, 0.5f).transform;
		});
	}

	/// Drags target over a grid covering the mask, three frames a point.
	static void Spread(GameObject target) => MakerScene.Drag(target, new[] { target.transform.position }.Concat(
		Enumerable.Range(0, 75).Select(i => V(i / 3 % 5 * 0.75f - 1.5f, i / 15 * 0.75f - 2.5f))).ToArray());

	/// <summary>
	/// Waits 1.1 s before each skip press and once more after the last one; from screen 1, Skip(2)
	/// ends on the sauce screen, and from screen 2 it ends on the cheese screen.
	/// </summary>
	static void Skip(int screens)
	{
		for (int i = 0; i < screens; i++)
		{
			Host.Advance(1.1f);
			MakerScene.Press(M.Skip);
		}
		Host.Advance(1.1f);
	}

	static void Open(bool onlyLast = false)
	{
		Register(onlyLast);
		MakerScene.Open("PizzaMaker");
	}

	/// <summary>
	/// True whenever any CoinStorePopup exists in the loaded scenes.
	/// </summary>
	static bool CoinStoreShown() => Object.FindObjectOfType<CoinStorePopup>() != null;

	[Fact]
	public void PizzaMakerRunsFromTheBoothMapThroughEveryScreenToEatingAndHome()
	{
		Fixture.Boot();
		Register();
		Fixture.OpenBoothMap();
		Fixture.Click(Fixture.Booth(GameType.PizzaMaker).gameObject);
		// The booth click loads the maker scene only after this one-second advance.
		Host.Advance(1f);
		Assert.Equal("PizzaMaker", Application.loadedLevelName);

		Host.Click(Part("Dough 2"));
		Assert.True(MakerScene.WaitDone());
		Assert.Equal(1, PM.selectedDoughIndex);

		MakerScene.Next();
		var pin = Part("Rolling Pin");
		// Uses 70 points after the start: i / 5 % 2 switches every five points between x = -2 and
		// x = 2, giving seven full back-and-forth passes along y = -1.
		MakerScene.Drag(pin, new[] { pin.transform.position }.Concat(Enumerable.Range(0, 70).Select(i => V(i / 5 % 2 * 4 - 2, -1))).ToArray());
		Assert.True(MakerScene.WaitDone());

		MakerScene.Next();
		var spoon = Part("Spoon");
		// The spoon is moved onto the bowl at (3, 3), the trigger is raised there, and the
		// half-second wait comes before the spreading starts.
		MakerScene.Drag(spoon, spoon.transform.position, V(3, 3));
		Host.TriggerEnter(Part("Bowl"), Part("SpoonTracer"));
		Host.Advance(0.5f);
		// Spread walks 25 grid points, each held for three frames: x runs -1.5..1.5 and y runs
		// -2.5..0.5 in steps of 0.75, so the whole mask is covered.
		Spread(spoon);
		Assert.True(MakerScene.WaitDone());

		MakerScene.Next();
		Fixture.Click(Item(1));
		Host.Advance(1f);
		Spread(Part("Cheese Mask"));
		Assert.True(MakerScene.WaitDone());
		// Item(1) is the second cheese, whose texture is named Cheese_2.
		Assert.Equal("Cheese_2", PM.selectedCheeseTexture.name);
		Assert.Single(M.Elation.elations, e => e.activeSelf);

		MakerScene.Next();
		Fixture.Click(Item(2));
		Host.Advance(1f);
		// Four drag points run across the dough at y = -1; the next assertion expects exactly
		// three toppings, all with the third topping's texture.
		MakerScene.Drag(Part("Dough"), V(-1.5f, -1), V(0, -1), V(1.5f, -1), V(4, -1));
		var toppings = GameObject.FindGameObjectsWithTag("PizzaTopping");
		Assert.Equal(new[] { "Topping_3", "Topping_3", "Topping_3" }, toppings.Select(t => t.GetComponent<SpriteRenderer>().sprite.texture.name));
		Assert.True(MakerScene.WaitDone());

		MakerScene.Next();
		// The 2.5 s wait is spent before the pizza can be dropped into the oven bounds.
		Host.Advance(2.5f);
		var pizza = Part("Pizza");
		MakerScene.Drop(pizza, new Vector3(0, 2));
		Assert.True(MakerScene.WaitDone());
		// Baking fades every placed topping's sprite to zero alpha.
		Assert.True(toppings.All(t => t.GetComponent<SpriteRenderer>().color.a <= 0));
		Assert.Equal("Baked2", pizza.transform.Find("Dough Baked").GetComponent<Renderer>().material.mainTexture.name);

		// Next returns the new screen's object, and the baked pizza is reparented under it.
		Assert.Same(MakerScene.Next().transform, pizza.transform.parent);
		MakerScene.Press(M.BgTab);
		Fixture.Click(Item(1));
		// Item(1) on the background tab shows the texture named "12".
		Assert.Equal("12", Bg);
		Host.Advance(1f);
		MakerScene.Press(M.DrawOnTab);
		Fixture.Click(Item(0));
		Host.Advance(1f);
		MakerScene.Drag(M.DrawOn.gameObject, V(-2, 0), V(2, 0));
		Assert.Equal(3, M.DrawOn.transform.childCount);
		MakerScene.Press(M.ToppingTab);
		Fixture.Click(Item(0));
		Assert.Single(GameObject.FindGameObjectsWithTag("ToppingObject"));

		MakerScene.Press(M.Eat);
		Assert.Equal("Eat It !!!", M.Gui.instructionText.text);
		Host.Click(M.Eating.gameObject);
		// One click on the eating area adds two children to the mask container, and EatAgain
		// removes them all.
		Assert.Equal(2, M.Eating.maskContainer.childCount);
		MakerScene.Press(M.EatAgain);
		Assert.Equal(0, M.Eating.maskContainer.childCount);

		MakerScene.Press(M.Photo);
		// Answering the save alert writes exactly one file to the gallery path, whose first four
		// bytes must match the fixed signature.
		Prime31.EtceteraAndroidManager.RaiseAlertButtonClicked("Save");
		Host.Advance(0.5f);
		var photo = Path.GetFileName(Directory.GetFiles(Prime31.EtceteraAndroid.GalleryPath).Single());
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Application.persistentDataPath + "/" + photo)[..4]);

		MakerScene.Press(M.EatHome);
		Host.Advance(1f);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.True(BoothSelectionScreen.instance.gameObject.activeSelf);
		// Finishing one run sets both counters to 1.
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("MakerGamePlayCount"), PlayerPrefs.GetInt("Show Goals After Third Run")));
		Fixture.NoErrors();
	}

	/// <summary>
	/// Looks up a non-public static MakerUtility method by name and invokes it with args in order;
	/// a misspelled name gives a null MethodInfo and throws.
	/// </summary>
	static T Util<T>(string name, params object[] args) => (T)typeof(MakerUtility).GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, args);

	[Fact]
	public void RandomPicksAvoidTheCurrentOneAndFallBackToTheEnd()
	{
		Fixture.Fresh();
		var colors = new[] { Color.red, Color.green, Color.blue, Color.white, Color.black };
		for (int i = 0; i < 50; i++)
		{
			// Repeated 50 times so the random choice is sampled: with current value 4 and range
			// 3..6, only 3 or 5 may come back.
			Assert.Contains(Util<int>("GetRandomNumberExcept", 4, 3, 6), new[] { 3, 5 });
			Assert.Equal(Color.white, Util<Color>("GetRandomColorExcept", Color.black, colors));
		}
		// When the range 5..6 leaves only the current value, the end value 6 is returned.
		Assert.Equal(6, Util<int>("GetRandomNumberExcept", 5, 5, 6));
		// When the list passed holds no other usable pick, black, the list's last entry, comes
		// back.
		Assert.Equal(Color.black, Util<Color>("GetRandomColorExcept", Color.black, colors[1..]));
	}

	[Fact]
	public void SkipTheSuperPinAndTheMysteriesPayTheirCostsOrOpenTheCoinStoreChangingNothing()
	{
		Fixture.Fresh();
		StorePopups.Register();
		Open();
		Host.Advance(1.1f);
		Game.NumCoins = 1;
		// With one coin the skip opens the coin store and the screen stays on screen 1.
		MakerScene.Press(M.Skip);
		Assert.True(CoinStoreShown());
		Assert.Equal("PMScreen1(Clone)", M.Screens.currentScreenObject.name);
		Game.NumCoins = 20;
		MakerScene.Press(M.Skip);
		Host.Advance(1.1f);
		// With 20 coins the skip costs 2 and screen 2 ends at the origin.
		Assert.Equal(("PMScreen2(Clone)", Vector3.zero), (M.Screens.currentScreenObject.name, M.Screens.currentScreenObject.transform.position));
		Assert.Equal(18, Game.NumCoins);

		Assert.Equal(("SuperPin", "5"), (M.Tools.toolSprite.spriteName, M.Tool.GetComponentInChildren<UILabel>().text));
		// The tool label shows a cost of 5, and pressing it takes 18 down to 13, shows the super
		// pin and hides the tool button.
		MakerScene.Press(M.Tool);
		Assert.Equal(13, Game.NumCoins);
		Assert.True(Part("Super Pin").activeSelf);
		Assert.False(M.Tool.activeSelf);

		// Unlocking lets Item(4), the fifth cheese, be chosen without the store.
		Game.pizzaMakerUnlocked = 1;
		Skip(2);
		Fixture.Click(Item(4));
		Host.Advance(1f);
		Spread(Part("Cheese Mask"));
		Assert.True(MakerScene.WaitDone());
		var mask = Part("Cheese Mask").GetComponent<Renderer>().material.mainTexture;
		Game.NumCoins = 2; // refused: the spread cheese 5 stays done
		// Two coins are too few for a mystery, so the coin store opens and the coins, the cheese
		// and the mask texture all stay unchanged.
		MakerScene.Press(M.Mystery);
		Host.Advance(1f);
		Assert.True(CoinStoreShown());
		Assert.Equal((2, "Cheese_5", true), (Game.NumCoins, PM.selectedCheeseTexture.name, M.Next.activeSelf));
		Assert.Same(mask, Part("Cheese Mask").GetComponent<Renderer>().material.mainTexture);
		Game.NumCoins = 10;
		// With 10 coins the mystery costs 3, leaving 7, and picks a cheese index next to the
		// current one.
		MakerScene.Press(M.Mystery);
		Assert.Equal("7", M.Gui.coinsAmount.text);
		Assert.Contains(PM.selectedCheeseIndex, new[] { 4, 6 });
		Assert.Equal("Cheese_" + PM.selectedCheeseIndex, Part("Cheese").GetComponent<Renderer>().material.mainTexture.name);

		Host.Advance(1f);
		Spread(Part("Cheese Mask"));
		Assert.True(MakerScene.WaitDone());
		MakerScene.Next(); // topping 5, then a mystery topping: another one
		Fixture.Click(Item(4));
		Host.Frame();
		// The topping mystery costs 3 (7 to 4) and picks an index from 4 to 9 other than 5.
		MakerScene.Press(M.Mystery);
		Assert.Equal(4, Game.NumCoins);
		Assert.InRange(PM.selectedToppingIndex, 4, 9);
		Assert.NotEqual(5, PM.selectedToppingIndex);
		Assert.Equal("Topping_" + PM.selectedToppingIndex, PM.selectedToppingTexture.name);
	}

	[Fact]
	public void SauceIsDoneOnlyWhenMoreThanEightyPercentOfTheSampledMaskIsClear()
	{
		Fixture.Fresh();
		Open();
		Game.NumCoins = 10;
		// Ten coins cover the two skips that lead to the sauce screen.
		Skip(2);
		var spoon = Part("Spoon");
		var paint = Part("Sauce Mask").GetComponent<MyPaintScript>();
		var mask = (Texture2D)paint.GetComponent<Renderer>().material.mainTexture;
		Host.TriggerEnter(Part("Bowl"), Part("SpoonTracer"));
		// Three drag points at the mask centre paint only part of the mask.
		MakerScene.Drag(spoon, spoon.transform.position, V(0, -1), V(0, -1), V(0, -1));
		Host.Advance(1.1f);
		var pixels = mask.GetPixels();
		// The expected value samples every fifth pixel, 2000 of 10000, and divides the clear count
		// by 20 to get a percentage; for example, 400 clear samples give 20.
		Assert.Equal(Enumerable.Range(0, 2000).Count(i => pixels[i * 5].a == 0) / 20f, paint.percentageComplete, 3);
		// A partial coat must stay between 1 and 80 percent, and Next stays hidden below the
		// threshold.
		Assert.InRange(paint.percentageComplete, 1, 80);
		Assert.False(M.Next.activeSelf);
		Spread(spoon);
		Assert.True(MakerScene.WaitDone());
		// A full spread clears every pixel and hides the spoon.
		Assert.All(mask.GetPixels(), c => Assert.Equal(0, c.a));
		Assert.False(spoon.activeSelf);
	}

	[Fact]
	public void LockedDecorationsOpenTheMakerStoreUntilBoughtAndTheMysteryPaysOrOpensTheCoinStore()
	{
		Fixture.Boot();
		StorePopups.Register();
		Open(true);
		MakerScene.Press(M.BgTab);
		// Item(3) is locked here, so clicking it opens the maker store and sets no background.
		Fixture.Click(Item(3));
		Host.Frame();
		Assert.NotNull(Object.FindObjectOfType<MakerStorePopup>());
		Assert.Null(M.Decoration.bgRenderer.material.mainTexture);
		// After the purchase completes, the same click shows background "1".
		Unibiller.CompletePurchaseForTest(GlobalObject.pizzaMaker);
		Fixture.Click(Item(3));
		Assert.Equal("1", Bg);

		Game.NumCoins = 2;
		// With 2 coins the decoration mystery opens the coin store and keeps the background; with
		// 10 coins it costs 3 and picks from the listed names.
		MakerScene.Press(M.DecorMystery);
		Host.Frame();
		Assert.True(CoinStoreShown());
		Assert.Equal("1", Bg);
		Game.NumCoins = 10;
		MakerScene.Press(M.DecorMystery);
		Host.Frame();
		Assert.Equal(7, Game.NumCoins);
		Assert.Contains(Bg, new[] { "15", "9", "4", "3", "8", "7", "6", "18" });

		Game.NumCoins = 30;
		// The fixed seed makes the loop repeatable, and each mystery must change the background
		// that the click just set.
		Random.InitState(2);
		for (int i = 4; i < 12; i++) // a background from the list, then a mystery: another one
		{
			Fixture.Click(Item(i));
			string shown = Bg;
			MakerScene.Press(M.DecorMystery);
			Host.Frame();
			Assert.NotEqual(shown, Bg);
		}
	}

	[Fact]
	public void DrawOnsFromNineComeInGroupsOfThreeStylesOfOnePencilColour()
	{
		Fixture.Fresh();
		Open(true);
		Game.pizzaMakerUnlocked = 1;
		MakerScene.Press(M.DrawOnTab);
		var d = M.Decoration;
		var c = d.drawOnPencilColors;
		// Items from 9 come in groups of three per pencil colour: item 9 + 3k uses colour c[k], so
		// 26 gives (26 - 9) / 3 = 5, hence c[5]; item 8 stays white.
		Assert.Equal(new[] { Color.white, c[0], c[0], c[0], c[1], c[5] }, new[] { 8, 9, 10, 11, 12, 26 }.Select(i => Item(i).GetComponent<DrawOnMenuItem>().imageTexture.color));
		// Within a group the styles cycle texture1 gap 0.1, texture1 gap 0.3 and texture2 gap 0.6,
		// so 26, at position (26 - 9) % 3 = 2, gets texture2 with gap 0.6.
		foreach (var (i, texture, gap, color) in new[] { (0, Resources.Load<Sprite>("PM/Drawon/1"), 1.8f, Color.white), (9, d.makerTexture1, 0.1f, c[0]),
			(10, d.makerTexture1, 0.3f, c[0]), (11, d.makerTexture2, 0.6f, c[0]), (12, d.makerTexture1, 0.1f, c[1]), (26, d.makerTexture2, 0.6f, c[5]) })
		{
			Fixture.Click(Item(i));
			Assert.Equal((texture, gap, color), (DrawOnColliderNew.currentDrawOnTexture, M.DrawOn.gap, d.selectedPencilColor));
			// Clearing the texture first proves that OnMysteryClicked(i) itself restores the same
			// texture and colour for index i.
			DrawOnColliderNew.currentDrawOnTexture = null;
			M.DrawOn.OnMysteryClicked(i);
			Assert.Equal((texture, color), (DrawOnColliderNew.currentDrawOnTexture, d.selectedPencilColor));
		}
	}
}
