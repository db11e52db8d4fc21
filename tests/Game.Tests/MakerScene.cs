using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The SHARED maker scene builder: a maker scene with every shared maker part, as the engine would build it from the scene file.
// Use (after Fixture.Fresh() or Fixture.Boot()):
//   MakerScene.Register("PizzaMaker", "PM", m => m.Maker.AddComponent<PizzaMakerManagerScript>()); // scene = GameType member name; the
//       callback adds the maker's manager script and may change any part (m.Decoration.folderName, m.Screens.isDrinkingScreen...)
//   MakerScene.Screen("PM", "PMScreen1", s => ...);  // a screen prefab; ScreenManager loads them in (ordinal) name order
//   Prefab(path, build) any other prefab; Item<CheeseItem>("Cheese") a list item (button -> ItemClicked, lock)
//   Open("PizzaMaker") loads it (or come from the booth map); Current holds the parts; WaitDone() runs frames until Next shows;
//   Next() presses Next and waits out the slide; Press(button); Drag(obj, world points...); Items() the list's items; Part(name) of the screen.
// Screen parts for the screen prefabs: Obj, Rendered, Tap, Button3D, Draggable, Egg, Anim, Bits, Mixer, Tool; input steps: Hold, Drop,
//   Stir, DragReading, Tilt, RefusedMysteryThenPick; the way in and out: FromBooth, Eat, DecorateAndEat.
public static class MakerScene
{
	public class Parts
	{
		public GameObject Maker, UIRoot, Next, Skip, Mystery, Home, BuyAll, CoinStore, Tool, BgTab, DrawOnTab, ToppingTab, DecorMystery, Eat,
			EatAgain, Photo, EatHome, TouchCollider, Background;
		public Camera Camera; public MakersCommon Common; public ScreenManager Screens; public GamePlayCommonGUI Gui;
		public SelectionScreenScript Selection; public ToolsManager Tools; public ElationManager Elation; public DecorationScreenGUI DecorationGui;
		public DecorationScreenScript Decoration; public DrawOnColliderNew DrawOn; public EatingCollider Eating; public EatingScreenGUI EatingGui;
	}

	/// The parts of the maker scene built last.
	public static Parts Current;

	static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method) => Scenes.Button(name, parent, target, method);
	static UILabel Label(string name, GameObject parent) => Fixture.Label(name, parent);

	/// A prefab registered under path; build fills its root.
	public static GameObject Prefab(string path, Action<GameObject> build = null)
	{
		GameObject go = null;
		Host.Build(() =>
		{
			go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			build?.Invoke(go);
			Host.RegisterAsset(path, go);
		});
		return go;
	}

	/// A screen prefab under "_MakerPrefabs/<folder>/<name>".
	public static GameObject Screen(string folder, string name, Action<GameObject> build) => Prefab("_MakerPrefabs/" + folder + "/" + name, build);

	/// A selection-list item prefab: its script, a lock, a button calling ItemClicked, a drag-scroll part, a child widget for each empty UIWidget field.
	public static GameObject Item<T>(string name, Action<T> setup = null) where T : LockableItem => Prefab("Prefabs/Items/" + name, go =>
	{
		var item = go.AddComponent<T>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIDragScrollView>();
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(item, "ItemClicked"));
		Fixture.Set(item, "_lockObj", Obj("Lock", go));
		foreach (var f in typeof(T).GetFields())
			if (typeof(UIWidget).IsAssignableFrom(f.FieldType) && f.GetValue(item) == null) f.SetValue(item, Obj(f.Name, go).AddComponent(f.FieldType));
		setup?.Invoke(item);
	});

	public static void Register(string sceneName, string folder, Action<Parts> maker = null) => Host.RegisterScene(sceneName, () =>
	{
		var m = Current = new Parts();
		(m.Camera = Scenes.MainCamera()).transform.position = new Vector3(0, 0, -10);
		m.Maker = Obj("Maker"); // first, so its Start sets Game.currentGameType before the others start
		var common = m.Common = m.Maker.AddComponent<MakersCommon>();

		// decoration and eating objects
		(m.TouchCollider = Obj("TouchCollider")).AddComponent<BoxCollider>();
		var d = m.Decoration = Obj("Decoration").AddComponent<DecorationScreenScript>();
		d.bgRenderer = (m.Background = Obj("Background", d.gameObject)).AddComponent<Renderer>();
		d.folderName = folder; d.numberOfDrawons = 27; d.numberOfToppings = 12;
		d.makerTexture1 = Sprite.Create(new Texture2D(30, 30), new Rect(0, 0, 30, 30), new Vector2(0.5f, 0.5f));
		d.makerTexture2 = Sprite.Create(new Texture2D(60, 60), new Rect(0, 0, 60, 60), new Vector2(0.5f, 0.5f));
		var drawOn = Obj("Draw On Collider");
		drawOn.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
		drawOn.AddComponent<AudioSource>();
		m.DrawOn = drawOn.AddComponent<DrawOnColliderNew>();
		var eatingStuff = Obj("All Eating Stuff");
		var eating = Obj("Eating Collider");
		eating.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
		var e = m.Eating = eating.AddComponent<EatingCollider>();
		e.maskContainer = Obj("Masks", eatingStuff).transform;
		e.eatingMaskPrefab = Prefab("Prefabs/Eating Mask", g => g.tag = "Eating Mask");
		e.eatingMask2Prefab = Prefab("Prefabs/Eating Mask 2", g => g.tag = "Eating Mask");
		e.eatingParticlePrefab = Prefab("Prefabs/Eating Particles");
		e.screenParticlePrefab = Prefab("Prefabs/Screen Particles");

		// the GUI
		(m.UIRoot = Obj("UI Root")).tag = "Root";
		m.UIRoot.AddComponent<UIPanel>();
		var guiObj = Obj("Gameplay GUI", m.UIRoot);
		var gui = m.Gui = guiObj.AddComponent<GamePlayCommonGUI>();
		gui.coinsAmount = Label("Coin Text", guiObj);
		m.CoinStore = gui.coinStuff = Button("Coin Store Button", guiObj, gui, "ShowCoinStore");
		gui.mysteryParticlesPrefab = Prefab("Prefabs/Mystery Particles");
		var makerGui = gui.makerScreenGUI = Obj("Maker Screen GUI", guiObj);
		m.Next = gui.nextScreenButton = Button("Next Button", makerGui, gui, "NextButtonClicked");
		m.Skip = gui.skipButton = Button("Skip Button", makerGui, gui, "SkipButtonClicked");
		m.Mystery = gui.mysteryButton = Button("Mystery Button", makerGui, gui, "MisteryButtonClicked");
		m.BuyAll = gui.buyAllButton = Button("Buy All Button", makerGui, gui, "BuyAllButtonClicked");
		foreach (var b in new[] { m.Next, m.Skip, m.BuyAll }) b.AddComponent<UISprite>();
		Label("Cost", m.Skip); Label("Cost", m.Mystery);
		m.Home = gui.homeButton = Button("Home Button", makerGui, gui, "HomeButtonClicked");
		gui.instructionText = Label("Instruction Text", gui.instructionContainer = Obj("Instruction", makerGui));
		gui.shakeDeviceHelp = Obj("Shake Help", makerGui); gui.tiltDeviceHelp = Obj("Tilt Help", makerGui);
		gui.tutorialHand = Obj("Tutorial Hand", makerGui);
		var tools = m.Tools = (m.Tool = Obj("Tool", makerGui)).AddComponent<ToolsManager>();
		m.Tool.AddComponent<UIButton>().onClick.Add(new EventDelegate(tools, "ToolClicked"));
		tools.toolSprite = m.Tool.AddComponent<UISprite>();
		Label("Tool Cost", m.Tool);

		var decorGui = gui.decorationScreenGUI = Obj("Decoration Screen GUI", guiObj);
		decorGui.SetActive(false);
		var dg = m.DecorationGui = decorGui.AddComponent<DecorationScreenGUI>();
		dg.centerBtn = Obj("Draw On Tab GFX", decorGui).AddComponent<UITexture>();
		m.BgTab = Button("Background Tab", decorGui, dg, "BackGroundTabClicked");
		m.DrawOnTab = Button("Draw On Tab", decorGui, dg, "DrawOnTabClicked");
		m.ToppingTab = Button("Topping Tab", decorGui, dg, "ToppingsTabClicked");
		m.Eat = Button("Eat Button", decorGui, dg, "ShowEatingScreen");
		dg.mysteryButtonLabel = Label("Cost", m.DecorMystery = Button("Decoration Mystery Button", decorGui, gui, "MisteryButtonClicked"));
		gui.decorScreenCoinsText = Label("Decoration Coins", decorGui);

		var eatGui = gui.eatingScreenGUI = Obj("Eating Screen GUI", guiObj);
		eatGui.SetActive(false);
		var eg = m.EatingGui = eatGui.AddComponent<EatingScreenGUI>();
		eg.coinsAmount = gui.eatScreenCoinsText = Label("Eating Coins", eatGui);
		eg.cameraButton = Obj("Camera Icon", eatGui);
		m.Photo = Button("Photo Button", eatGui, eg, "CaptureButtonClicked");
		m.EatAgain = Button("Eat Again Button", eatGui, gui, "EatAgainButtonClicked");
		m.EatHome = Button("Home Button", eatGui, eg, "HomeButtonClicked");
		gui.eatScreenInstructionText = Label("Eat Instruction", eatGui);

		// the selection panel and its list
		var sel = Obj("Selection Screen", m.UIRoot);
		var ss = m.Selection = sel.AddComponent<SelectionScreenScript>();
		var tween = ss.tweenPosition = sel.AddComponent<TweenPosition>();
		tween.from = new Vector3(0, -800, 0); tween.duration = 0.3f; tween.enabled = false;
		ss.bg = Obj("BG", sel);
		(ss.selectionButton = Button("Selection Button", sel, ss, "MyButtonClicked")).AddComponent<TweenScale>();
		ss.closeButton = Button("Close Button", sel, ss, "CloseButtonClicked");
		ss.selectionGFX = Obj("Selection GFX", ss.selectionButton).AddComponent<UITexture>();
		ss.selectionText = Label("Selection Text", ss.selectionButton);
		var scroll = Obj("Scroll View", sel);
		ss.scrollView = scroll.AddComponent<UIScrollView>();
		scroll.AddComponent<SpringPanel>().enabled = false;
		var pop = ss.itemPopulationScript = sel.AddComponent<PopulateItemsInScrollView>();
		pop.scrollView = ss.scrollView;
		pop.firstItemPos = Obj("First Item", scroll).transform;
		pop.firstItemPosCenter = Obj("First Item Center", scroll).transform;

		var elation = Obj("Elation", m.UIRoot);
		m.Elation = elation.AddComponent<ElationManager>();
		m.Elation.elations = new[] { Obj("Awesome", elation), Obj("Great", elation), Obj("Yummy", elation) };
		m.Elation.elationSound = elation.AddComponent<AudioSource>();
		Obj("ElationsConfetti").AddComponent<ParticleSystem>();

		// the maker
		common.allEatingStuff = eatingStuff.transform;
		common.drawOnCollider = drawOn;
		common.drawOnObjectPrefab = Prefab("Prefabs/Draw On Object", g => g.AddComponent<SpriteRenderer>());
		common.toppingObjectPrefab = Prefab("Prefabs/Topping Object", g => { g.tag = "ToppingObject"; g.AddComponent<Renderer>(); g.AddComponent<BoxCollider>(); });
		common.bgMenuItem = Item<BackGroundMenuItem>("Background Item");
		common.drawOnMenuItem = Item<DrawOnMenuItem>("Draw On Item");
		common.toppingMenuItem = Item<ToppingMenuItem>("Topping Item");
		common.flavorMenuItem = Item<FlavorMenuItem>("Flavor Item");
		common.flavorColors = Enumerable.Range(0, 12).Select(i => new Color(i / 12f, 1 - i / 12f, 0.5f, 1)).ToArray();
		(m.Screens = Obj("Screen Manager").AddComponent<ScreenManager>()).folderName = folder;
		maker?.Invoke(m);
	});

	/// Loads the scene and runs its first frames.
	public static Parts Open(string sceneName, int frames = 3)
	{
		Application.LoadLevel(sceneName);
		Host.RunFrames(frames);
		return Current;
	}

	/// Runs frames until Next shows (the screen is done), at most for the given seconds.
	public static bool WaitDone(float seconds = 10)
	{
		for (float t = 0; t < seconds && !Current.Next.activeSelf; t += Host.FrameTime) Host.Frame();
		return Current.Next.activeSelf;
	}

	/// Presses Next and waits out the one-second slide; returns the new screen object.
	public static GameObject Next()
	{
		Press(Current.Next);
		Host.Advance(1.1f);
		return Current.Screens.currentScreenObject;
	}

	/// An NGUI button press (the button must be shown), then one frame.
	public static void Press(GameObject button)
	{
		if (!button.activeInHierarchy) throw new InvalidOperationException(button.name + " is not shown");
		Fixture.Click(button);
		Host.Frame();
	}

	/// The live items of the selection list, in layout order.
	public static GameObject[] Items() => Current.Selection.scrollView.GetComponentsInChildren<UIDragScrollView>().Select(d => d.gameObject).ToArray();

	/// A part of the current screen by name (inactive ones too).
	public static GameObject Part(string name) => Current.Screens.currentScreenObject.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;

	/// Mouse down on target at the first world point, drags through the others, up at the last.
	public static void Drag(GameObject target, params Vector3[] worldPoints)
	{
		Vector3 Screen(Vector3 p) => Camera.main.WorldToScreenPoint(p);
		Host.MouseDown(target, Screen(worldPoints[0]));
		foreach (var p in worldPoints) Host.MouseDrag(target, Screen(p));
		Host.MouseUp(target, Screen(worldPoints[worldPoints.Length - 1]));
	}

	/// A screen registrar for the maker's folder that registers only the screens named in only (all when none are).
	public static Action<string, Action<GameObject>> Screens(string folder, string[] only) =>
		(name, build) => { if (only.Length == 0 || only.Contains(name)) Screen(folder, name, build); };

	/// Registers the screen prefabs "<prefix><number>" under folder: only those numbered in only (all when none are).
	public static void NumberedScreens(string folder, string prefix, int[] only, params (int number, Action<GameObject> build)[] screens)
	{
		var screen = Screens(folder, only.Select(n => prefix + n).ToArray());
		foreach (var (number, build) in screens) screen(prefix + number, build);
	}

	/// A child of parent (a root without one) at the local position.
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = Scenes.Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// A child with a Renderer.
	public static Renderer Rendered(string name, GameObject parent, float x = 0, float y = 0) => Obj(name, parent, x, y).AddComponent<Renderer>();

	public static AudioSource Sound(GameObject g) => g.AddComponent<AudioSource>();

	/// The tint (_TintColor) of g's material.
	public static Color Tint(GameObject g) => g.GetComponent<Renderer>().material.GetColor("_TintColor");

	/// Mouse down (and up) on g call these methods of the screen (MouseEventCallBack); a collider is added when g has none.
	public static GameObject Tap(GameObject g, MonoBehaviour screen, string down, string up = null)
	{
		if (!g.GetComponent<Collider>()) g.AddComponent<BoxCollider>();
		var t = g.AddComponent<MouseEventCallBack>();
		(t.scriptToInvokeOnMouseDown, t.methodToInvokeOnMouseDown) = (screen, down);
		if (up != null) (t.scriptToInvokeOnMouseUp, t.methodToInvokeOnMouseUp) = (screen, up);
		return g;
	}

	/// A 3D button: a collider and a SimpleButton calling target's method on mouse down.
	public static GameObject Button3D(GameObject g, MonoBehaviour target, string method)
	{
		g.AddComponent<BoxCollider>();
		var b = g.AddComponent<SimpleButton>();
		(b.scriptToInvoke, b.methodToInvoke) = (target, method);
		return g;
	}

	/// Dragged with the mouse inside +-bounds, with a collider. tip: the angle it turns to while held (0 upright; not given, it keeps
	/// its angle); back: it goes back to where it was on release; screen's method is called on release.
	public static MakeObjectDraggable Draggable(GameObject g, float bounds = 6, float? tip = null, bool back = false, MonoBehaviour screen = null, string method = null)
	{
		g.AddComponent<BoxCollider>();
		var d = g.AddComponent<MakeObjectDraggable>();
		(d.minX, d.minY, d.maxX, d.maxY) = (-bounds, -bounds, bounds, bounds);
		(d.shouldRotate, d.touchRotation, d.moveToInitialPos) = (tip != null, new Vector3(0, 0, tip ?? 0), back);
		(d.scriptToCallWhenMouseUp, d.methodToInvokeWhenMouseUp) = (screen, method);
		return d;
	}

	/// The whole egg (a tap cracks it) and its shells and yolk on screen s.
	public static GameObject Egg(GameObject s, GameObject egg, MonoBehaviour screen, out GameObject shell1, out GameObject shell2, out GameObject yolk)
	{
		(shell1, shell2, yolk) = (Obj("Shell 1", s), Obj("Shell 2", s), Obj("Yolk", s));
		return Tap(egg, screen, "CrackEgg");
	}

	/// A frame animation on g (looping unless loopCycles says otherwise).
	public static PackedSprite Anim(GameObject g, int frames = 4, int loopCycles = -1)
	{
		var a = g.AddComponent<PackedSprite>();
		a.animations = new[] { new UVAnimation_Auto { frameCount = frames, loopCycles = loopCycles } };
		return a;
	}

	/// The paid tool on this screen: ToolsManager calls method on target.
	public static void Tool(GameObject s, MonoBehaviour target, string method)
	{
		var simple = s.AddComponent<SimpleScreenManager>();
		(simple.showTool, simple.scriptToInvokeOnToolSelect, simple.toolMethodToCall) = (true, target, method);
	}

	/// Bits that drift between -border and border while mixing.
	public static RandomTranslation[] Bits(GameObject s, float border, params string[] names) => names.Select(n =>
	{
		var bit = Obj(n, s).AddComponent<RandomTranslation>();
		(bit.X_leftBorder, bit.X_rightBorder) = (-border, border);
		return bit;
	}).ToArray();

	/// A mixing step: stirring the spoon in the bowl (a box +-1.5 round the centre) mixes the mixture at speed and fades the ingredients.
	/// Without the paid mixer the spoon lies beside the bowl, free, and the mixing has a sound; with it the spoon stands in the bowl
	/// (+-3, upright while held, back in place on release) and carries the paid mixer's image (MixingScript), the screen's tool.
	public static IngredientMixingScreen Mixer(GameObject s, Renderer mixture, IngredientMixingScreen.MixingType type = IngredientMixingScreen.MixingType.Alpha,
		float speed = 1, bool paidMixer = false)
	{
		var mix = s.AddComponent<IngredientMixingScreen>();
		(mix.mixingType, mix.mixingSpeed, mix.finalMixture, mix.finalMixtureTransform) = (type, speed, mixture, mixture.transform);
		if (!paidMixer) mix.mixingSound = Sound(s);
		mix.itemsToFadeOut = new[] { Rendered("Ingredients", s) };
		(mix.topLeft, mix.bottomRight) = (Obj("Top Left", s, -1.5f, 1.5f).transform, Obj("Bottom Right", s, 1.5f, -1.5f).transform);
		var spoon = Obj("Spoon", s, paidMixer ? 0 : 2.5f);
		mix.spoon = spoon.transform;
		mix.spoonDraggableScript = paidMixer ? Draggable(spoon, 3, 0, back: true) : Draggable(spoon);
		if (!paidMixer) return mix;
		var mixer = s.AddComponent<MixingScript>();
		mixer.ingredientMixScript = mix;
		mixer.spoonImage = Obj("Spoon Image", spoon);
		mixer.toolImage = Obj("Mixer Image", spoon);
		mixer.toolImage.SetActive(false);
		mixer.toolAnimation = mixer.toolImage.AddComponent<PackedSprite>();
		var tap = mixer.toolMouseEventScript = mixer.toolImage.AddComponent<MouseEventCallBack>();
		tap.methodToInvokeOnMouseDown = "PlayToolAnimation";
		tap.methodToInvokeOnMouseUp = "StopToolAnimation";
		mixer.toolSound = Sound(s);
		Tool(s, mixer, "SetTool");
		return mix;
	}

	/// Mouse down on g, held this long, up, then a frame.
	public static void Hold(GameObject g, float seconds)
	{
		Host.MouseDown(g);
		Host.Advance(seconds);
		Host.MouseUp(g);
		Host.Frame();
	}

	/// Drags g from where it is to p and lets go there.
	public static void Drop(GameObject g, Vector3 p) => Drag(g, new[] { g.transform.position }.Concat(Enumerable.Repeat(p, 8)).ToArray());

	/// Drags target (the screen's spoon when not given) to and fro between x = -reach and reach at height y, three frames each way,
	/// for about this long, then lets the release settle for settle seconds.
	public static void Stir(float seconds, GameObject target = null, float reach = 0.8f, float y = 0, float settle = 0)
	{
		target ??= Part("Spoon");
		Drag(target, new[] { target.transform.position }
			.Concat(Enumerable.Range(0, (int)(seconds * 30)).Select(i => new Vector3(i % 6 < 3 ? -reach : reach, y))).ToArray());
		Host.Advance(settle);
	}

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

	/// Tilts the device the other way for this long, the screen's tilting parts free to swing back to -30 degrees.
	public static void TiltBack(float seconds)
	{
		foreach (var t in Current.Screens.currentScreenObject.GetComponentsInChildren<TiltObject>()) t.minimumAngle = -30;
		Tilt(seconds, 0.5f);
	}

	/// From the main menu: Play, tap the maker's booth; a locked one (product given) is bought first: the tap starts the purchase,
	/// the store pays, a second tap. Then `seconds` when given, else frames until its scene is up and three more; its scene is up.
	public static Parts FromBooth(GameType type, string product = null, float seconds = 0)
	{
		Fixture.OpenBoothMap(1.5f);
		Fixture.Click(Fixture.Booth(type).gameObject);
		if (product != null)
		{
			Host.Advance(1);
			Unibiller.SetPriceForTest(product, "$1.99", "USD");
			Unibiller.CompletePurchaseForTest(product);
			Fixture.Click(Fixture.Booth(type).gameObject);
		}
		if (seconds > 0) Host.Advance(seconds);
		else Fixture.WaitForScene(type.ToString(), 3);
		Assert.Equal(type.ToString(), Application.loadedLevelName);
		return Current;
	}

	/// A mystery short of coins opens the coin store and charges nothing; then item, picked from the list, is free.
	public static void RefusedMysteryThenPick(GameObject item)
	{
		StorePopups.Register();
		Game.NumCoins = 2;
		Press(Current.Mystery);
		Host.Frame();
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<CoinStorePopup>());
		Game.NumCoins = 10;
		Fixture.Click(item);
		Host.Advance(2.5f);
		Assert.Equal(10, Game.NumCoins);
	}

	/// The decoration's Eat button, then a bite by tap: two bite masks.
	public static void Eat()
	{
		Press(Current.Eat);
		Assert.True(Current.Gui.eatingScreenGUI.activeSelf);
		Host.Click(Current.Eating.gameObject);
		Assert.Equal(2, Current.Eating.maskContainer.childCount);
	}

	/// On the decoration the last screen opens: the list's second background (background number `background` shows), Eat and a bite,
	/// Home to the main menu, one maker game counted.
	public static void DecorateAndEat(int background)
	{
		Press(Current.BgTab);
		Fixture.Click(Items()[1]);
		Host.Frame();
		Assert.Equal(background.ToString(), Current.Decoration.bgRenderer.material.mainTexture.name);
		Eat();
		Press(Current.EatHome);
		Host.Advance(1);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("MakerGamePlayCount"));
	}
}
