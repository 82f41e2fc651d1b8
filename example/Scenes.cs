/*
 * Registers four scenes with the engine host, each built in code by creating objects, adding game
 * components and wiring their fields directly. Small helpers make a child at a local position, add
 * a component or size a collider. Larger builders assemble a bus, a rival, the SDK object with its
 * ads and purchases, and the menu screens with their selectors. BuildMenu and BuildRace combine
 * these pieces. Ads are wired afterwards by looking up children by name, so names given in
 * SparrowSdk must match the ones SdkAd asks for.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's scenes in code from its real classes, with blank placeholder art: "menju" (0),
/// "scigalka lm" (1), "empty" (2) and "sdk test" (3).
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The order of these names sets both the paint materials and the beat sounds, so paint i and
	/// beat i share an index.
	/// </summary>
	static readonly string[] paintNames = { "Red", "Blue", "Green", "Yellow" };

	public static void Register ()
	{
		EngineHost.RegisterScene("menju", 0, BuildMenu);
		EngineHost.RegisterScene("scigalka lm", 1, BuildRace);
		// The empty scene is registered with a builder that creates nothing.
		EngineHost.RegisterScene("empty", 2, () => { });
		EngineHost.RegisterScene("sdk test", 3, BuildSdkTest);
	}

	static GameObject Obj (string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so the position is relative to the parent, or a
		// world position when the parent is null.
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	static T Add<T> (GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	static BoxCollider Box (GameObject go, Vector3 size, Vector3 center, bool trigger = false)
	{
		// An existing BoxCollider is reused rather than a second one added, so calling Box again
		// on the same object only resizes it.
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return box;
	}

	static AudioSource Sound (string name, Transform parent)
	{
		// Each sound sits on its own child object and does not play on awake; it only plays when a
		// script starts it.
		AudioSource source = Add<AudioSource>(Obj(name, Vector3.zero, parent));
		source.playOnAwake = false;
		return source;
	}

	static T Button<T> (string name, Vector3 position, Transform parent) where T : MenuButton
	{
		GameObject go = Obj(name, position, parent);
		T button = Add<T>(go);
		// Every button gets a 1.2 by 0.6 by 0.2 collider for taps to hit, and an "Art" child with
		// a MeshRenderer that later GetComponentsInChildren<Renderer> calls pick up.
		Box(go, new Vector3(1.2f, 0.6f, 0.2f), Vector3.zero);
		Add<MeshRenderer>(Obj(name + "Art", Vector3.zero, go.transform));
		return button;
	}

	static TextMesh Text (string name, Vector3 position, Transform parent, string text = "")
	{
		TextMesh mesh = Add<TextMesh>(Obj(name, position, parent));
		mesh.text = text;
		return mesh;
	}

	static UILabel Label (string name, Transform parent)
	{
		return Add<UILabel>(Obj(name, Vector3.zero, parent));
	}

	static UISprite Bar (string name, Transform parent)
	{
		return Add<UISprite>(Obj(name, Vector3.zero, parent));
	}

	static void Paints ()
	{
		Add<BusPaintManager>(Obj("BusPaintManager", Vector3.zero)).materials = paintNames.Select(n => new Material(n)).ToArray();
	}

	/// <summary>The beats kept across scenes; a copy made by a later scene destroys itself.</summary>
	static void Beats ()
	{
		GameObject go = Obj("BusBeatManager", Vector3.zero);
		BusBeatManager beats = Add<BusBeatManager>(go);
		// Beat sounds are named "BeatRed", "BeatBlue" and so on, children of the manager object.
		beats.busBeats = paintNames.Select(n => Sound("Beat" + n, go.transform)).ToArray();
		beats.cheer = Sound("Cheer", go.transform);
		beats.boo = Sound("Boo", go.transform);
	}

	static GameObject[] Parts (string kind, Transform bus, int[] prices)
	{
		// The Select index gives the suffix and the price: Parts("Spoiler", bus, {0, 300, 600})
		// makes Spoiler0 at 0, Spoiler1 at 300 and Spoiler2 at 600, each 0.5 above the bus origin.
		return prices.Select((price, i) => {
			GameObject part = Obj(kind + i, new Vector3(0f, 0.5f, 0f), bus);
			Add<MeshRenderer>(part);
			Add<PartPrice>(part).price = price;
			return part;
		}).ToArray();
	}

	/// <summary>A bus with its parts, wheels, shadow, engine sound and body collider, as the garage and the race use it.</summary>
	static GameObject Bus (int carNo, Vector3 position, Transform parent)
	{
		// A new sparks template is made for every bus and given to CarBehaviour as sparksPrefab;
		// it is not parented under the bus.
		GameObject sparks = EngineHost.Prefab(new GameObject("Sparks"));
		Add<ParticleEmitter>(sparks);

		GameObject go = Obj("Bus" + carNo, position, parent);
		go.tag = "Player";
		// The bus price is indexed by carNo, so 0 to 3 give 0, 1500, 3000 and 5000, and any other
		// carNo throws. The race passes PlayerPreferences.selectedCar here.
		Add<PartPrice>(go).price = new[] { 0, 1500, 3000, 5000 }[carNo];
		CarAddons addons = Add<CarAddons>(go);
		addons.carNo = carNo;
		addons.carBody = Obj("Body" + carNo, Vector3.zero, go.transform);
		Add<MeshRenderer>(addons.carBody);
		addons.spoilers = Parts("Spoiler", go.transform, new[] { 0, 300, 600 });
		addons.bumpers = Parts("Bumper", go.transform, new[] { 0, 400, 800 });
		addons.neons = Parts("Neon", go.transform, new[] { 0, 200, 500 });
		addons.rims = Parts("Rims", go.transform, new[] { 0, 250, 500 });
		Add<Rigidbody>(go);
		// The 0.5-high body box is centred 0.25 up, so its bottom rests at the bus origin.
		Box(go, new Vector3(0.6f, 0.5f, 1.6f), new Vector3(0f, 0.25f, 0f));
		AudioSource engine = Add<AudioSource>(go);
		engine.loop = true;
		CarBehaviour car = Add<CarBehaviour>(go);
		car.shadow = Obj("Shadow", Vector3.zero, go.transform).transform;
		car.sparksPrefab = sparks;
		Add<CarInMenuMovement>(go);
		Add<DebugCar>(go);
		// Four wheels sit at the corners, 0.3 to each side and 0.6 fore and aft.
		foreach (Vector3 wheel in new[] { new Vector3(-0.3f, 0f, 0.6f), new Vector3(0.3f, 0f, 0.6f), new Vector3(-0.3f, 0f, -0.6f), new Vector3(0.3f, 0f, -0.6f) })
		{
			Add<WheelBehaviour>(Obj("Wheel", wheel, go.transform));
		}
		return go;
	}

	static CarAddonsEnemy Rival (string name, Vector3 position, Transform parent, int price)
	{
		GameObject go = Obj(name, position, parent);
		CarAddonsEnemy rival = Add<CarAddonsEnemy>(go);
		rival.carBody = Obj(name + "Body", Vector3.zero, go.transform);
		Add<MeshRenderer>(rival.carBody);
		Add<PartPrice>(go).price = price;
		return rival;
	}

	static SfAd Ad (string name, string placement, Transform parent)
	{
		SfAd ad = Add<SfAd>(Obj(name, Vector3.zero, parent));
		ad.placement = placement;
		return ad;
	}

	/// <summary>The SDK object, kept across scenes; built only while there is none.</summary>
	static Sparrow SparrowSdk ()
	{
		// Returning the existing SDK keeps menu reloads and the SDK test from building a second
		// copy. The SdkAd lookups then find the ads under the object that survived.
		if (Sparrow.GetInstance() != null) return Sparrow.GetInstance();
		GameObject go = Obj("Sparrow", Vector3.zero);
		Sparrow sparrow = Add<Sparrow>(go);
		// These child names are the keys SdkAd uses in BuildMenu and BuildSdkTest.
		Ad("SfAdMoreGames", "more-games", go.transform);
		Ad("SfAdMainMenu", "main-menu", go.transform);
		Ad("SfAdGameOver", "game-over", go.transform);
		SfAd earn = Ad("SfAdEarnCoins", "earn-coins", go.transform);
		// Only the earn-coins ad has custom rewards set.
		earn.rewards = SfAd.Rewards.Custom;
		earn.customRewards = SfAd.CustomRewards.VC;
		sparrow.exitAd = Ad("SfAdExit", "exit", go.transform);
		SfPurchase unlock = Add<SfPurchase>(Obj("NoAdsUnlockAll", Vector3.zero, go.transform));
		unlock._id = "NoAdsUnlockAll";
		// The unlock purchase gets per-store id overrides; the consumable keeps only its own id.
		unlock._googlePlay = new SfPurchase.StoreId { _override = true, _id = "noadsunlockall" };
		unlock._nokiaAppStore = new SfPurchase.StoreId { _override = true, _id = "nokia.noadsunlockall" };
		SfPurchase consumable = Add<SfPurchase>(Obj("TestConsumable", Vector3.zero, go.transform));
		consumable._id = "com.sparrow.test.consumable1";
		consumable._consumable = true;
		Add<SfLunaPromo>(Obj("SfLunaPromo", Vector3.zero, go.transform));
		Add<SfUnibillConfig>(Obj("SfUnibillConfig", Vector3.zero, go.transform));
		Add<SfNokiaBillerConfig>(Obj("SfNokiaBillerConfig", Vector3.zero, go.transform));
		Add<SfVungleConfig>(Obj("SfVungleConfig", Vector3.zero, go.transform));
		return sparrow;
	}

	static SfAd SdkAd (Sparrow sparrow, string name)
	{
		// Looks at direct children only. An unknown name makes Find return null, and the
		// GetComponent call then throws.
		return sparrow.transform.Find(name).GetComponent<SfAd>();
	}

	/// <summary>A menu screen: the anchor the menu camera moves to, with its id.</summary>
	static Transform Screen (int id)
	{
		// Screens are spaced 20 apart along x by id, so Screen(3) sits at x 60 and ids 0 to 9 span
		// 0 to 180.
		GameObject go = Obj("Screen" + id, new Vector3(id * 20f, 0f, 0f));
		Add<CameraMenuParametrs>(go).id = id;
		return go.transform;
	}

	/// <summary>
	/// Shared button slots 6 ahead of a screen anchor, 2 apart across.
	/// </summary>
	static readonly Vector3 left = new Vector3(-2f, 1f, 6f), middle = new Vector3(0f, 1f, 6f), right = new Vector3(2f, 1f, 6f);

	static void Selector (Transform screen, string label, ItemType type)
	{
		// Next and Prev are children of the selector, so their ±2 offsets are relative to it, not
		// to the screen.
		ItemSelector selector = Button<ItemSelector>(label + "Selector", new Vector3(0f, 0f, 6f), screen);
		selector.type = type;
		Button<ButtomNextPrev_For_ItemSelector>(label + "Next", new Vector3(2f, 0f, 0f), selector.transform).next = true;
		Button<ButtomNextPrev_For_ItemSelector>(label + "Prev", new Vector3(-2f, 0f, 0f), selector.transform).next = false;

		// The buy panel sits below the selector; its price, buy and have fields point at its own
		// children.
		BuPanel panel = Button<BuPanel>(label + "BuyPanel", new Vector3(0f, -1.5f, 6f), screen);
		panel.type = type;
		panel.price = Text(label + "Price", Vector3.zero, panel.transform);
		panel.buy = Obj(label + "Buy", Vector3.zero, panel.transform);
		panel.have = Text(label + "Have", Vector3.zero, panel.transform);
		Button<BackButton>(label + "Back", new Vector3(-2.5f, 1.5f, 6f), screen);
	}

	static void BuildMenu ()
	{
		Paints();
		Beats();
		Sparrow sparrow = SparrowSdk();
		Add<AudioSource>(Obj("click", Vector3.zero)).playOnAwake = false;

		// Ten screens with ids 0 to 9. The start and summary GUI cameras go on screens 0 and 3,
		// are disabled here and are handed to ADHandler.
		Transform[] screens = Enumerable.Range(0, 10).Select(Screen).ToArray();
		Camera startCamera = Add<Camera>(screens[0].gameObject);
		startCamera.enabled = false;
		Camera summaryCamera = Add<Camera>(screens[3].gameObject);
		summaryCamera.enabled = false;

		GameObject cameraObject = Obj("Main Camera", Vector3.zero);
		cameraObject.tag = "MainCamera";
		Add<Camera>(cameraObject);
		CameraManager cameraManager = Add<CameraManager>(cameraObject);
		// Screens are built in id order, so the camera list index equals the screen id.
		cameraManager.cameras = screens.Select(s => s.GetComponent<CameraMenuParametrs>()).ToList();
		cameraManager.summaryScreenId = 3;
		// -1 sets every bit of the mask, so no layer is left out.
		Add<KleszczInputManager>(cameraObject).layermask = -1;

		GameObject crowd = Obj("Crowd", Vector3.zero);
		Add<AudioSource>(crowd).loop = true;
		Add<FadeIn>(crowd);
		Add<EventDispatcherMainMenu>(Obj("EventDispatcherMainMenu", Vector3.zero));
		MainMenuManager menu = Add<MainMenuManager>(Obj("MainMenuManager", Vector3.zero));
		menu.StartPoint = screens[0].gameObject;
		menu.MainMenu = screens[0].gameObject;
		Add<SkillzDelegate>(Obj("SkillzDelegate", Vector3.zero));

		GameObject garage = Obj("Garage", new Vector3(0f, -20f, 40f));
		CarInMainMenu buses = Add<CarInMainMenu>(Obj("CarInMainMenu", Vector3.zero));
		// Bus i becomes carAddons[i], all placed at the garage origin; ADHandler later takes
		// carAddons[0].
		buses.carAddons = Enumerable.Range(0, 4).Select(i => Bus(i, Vector3.zero, garage.transform).GetComponent<CarAddons>()).ToArray();
		GameObject rivalGarage = Obj("RivalGarage", new Vector3(0f, -20f, 60f));
		CarInMainMenuEnemy rivals = Add<CarInMainMenuEnemy>(Obj("CarInMainMenuEnemy", Vector3.zero));
		// Rivals are priced i × 1000 (0, 1000, 2000, 3000) and start inactive.
		rivals.carAddons = Enumerable.Range(0, 4).Select(i => Rival("Rival" + i, Vector3.zero, rivalGarage.transform, i * 1000)).ToArray();
		foreach (CarAddonsEnemy rival in rivals.carAddons) rival.gameObject.SetActive(false);
		// The menu copy of EpicBeatManager is disabled; the race adds an enabled one.
		Add<EpicBeatManager>(Obj("EpicBeatManager", Vector3.zero)).enabled = false;

		GameObject stadium = Obj("Stadium", Vector3.zero);
		AudioSource stadiumSound = Add<AudioSource>(stadium);
		stadiumSound.playOnAwake = false;
		stadiumSound.loop = true;
		Add<StadiumSounds>(stadium);

		Button<STARTGAME>("StartSinglePlayer", left, screens[0]).mode = STARTGAME.GAME_MODES.SINGLE_PLAYER;
		Button<ApplicationQuit>("Quit", new Vector3(-2.5f, -1.5f, 6f), screens[0]);
		MoreGameButton moreGames = Button<MoreGameButton>("MoreGames", middle, screens[0]);
		BuyButton buy = Button<BuyButton>("BuyUnlockAll", right, screens[0]);
		// This is collected after Button has added the Art child, so its MeshRenderer is included.
		buy._renderers = buy.GetComponentsInChildren<Renderer>();
		RestoreButton restore = Button<RestoreButton>("Restore", new Vector3(2.5f, -1.5f, 6f), screens[0]);
		Add<SpriteRenderer>(Obj("RestoreIcon", Vector3.zero, restore.transform));
		EarnCoinsButton earn = Button<EarnCoinsButton>("EarnCoins", new Vector3(0f, -1.5f, 6f), screens[0]);
		earn._earnCoins = SdkAd(sparrow, "SfAdEarnCoins");
		earn._renderers = earn.GetComponentsInChildren<Renderer>();
		TextMesh gold = Text("Gold", new Vector3(0f, 2f, 6f), screens[0]);

		// Screen roles: 1 car selector, 2 store with only a back button, 3 summary, 4 multiplayer,
		// 5 to 9 paint and part selectors.
		Selector(screens[1], "Car", ItemType.CAR);
		Button<BackButton>("StoreBack", new Vector3(-2.5f, 1.5f, 6f), screens[2]);
		MoreGameButton moreGamesSummary = Button<MoreGameButton>("MoreGamesSummary", middle, screens[3]);
		Button<STARTGAME>("PlayAgain", left, screens[3]).mode = STARTGAME.GAME_MODES.SINGLE_PLAYER;
		Button<BackButton>("SummaryBack", new Vector3(-2.5f, 1.5f, 6f), screens[3]);
		Button<STARTGAME>("StartMultiplayer", left, screens[4]).mode = STARTGAME.GAME_MODES.MULTIPLAYER;
		Button<BackButton>("MultiplayerBack", new Vector3(-2.5f, 1.5f, 6f), screens[4]);
		Selector(screens[5], "Paint", ItemType.CARPAINT);
		Selector(screens[6], "Spoiler", ItemType.SPOILER);
		Selector(screens[7], "Bumper", ItemType.BUMPER);
		Selector(screens[8], "Neon", ItemType.NEON);
		Selector(screens[9], "Rims", ItemType.RIMS);

		ADHandler ads = Add<ADHandler>(Obj("ADHandler", Vector3.zero));
		ads._moreGamesButtonStart = moreGames.gameObject;
		ads._moreGamesButtonSummary = moreGamesSummary.gameObject;
		ads._earnCoinsButton = earn;
		ads._buyButton = buy;
		ads._restoreButton = restore;
		ads._guiCameraStart = startCamera;
		ads._guiCameraSummary = summaryCamera;
		ads._moreGames = SdkAd(sparrow, "SfAdMoreGames");
		ads._mainMenu = SdkAd(sparrow, "SfAdMainMenu");
		ads._gameOver = SdkAd(sparrow, "SfAdGameOver");
		ads._earnCoins = SdkAd(sparrow, "SfAdEarnCoins");
		ads._carAddOns = buses.carAddons[0];
		ads._goldText = gold;
	}

	static void BuildRace ()
	{
		Paints();
		Beats();
		Add<EpicBeatManager>(Obj("EpicBeatManager", Vector3.zero));

		// The bus starts unparented at z 0 in lane 2, x = TrackX(2) = 0.5 with the default track
		// width of 1.
		GameObject bus = Bus(PlayerPreferences.selectedCar, new Vector3(StraightEndlessGenerator.TrackX(2), 0f, 0f), null);

		GameObject cameraObject = Obj("Main Camera", Vector3.zero);
		cameraObject.tag = "MainCamera";
		Add<Camera>(cameraObject);
		StraightEndlessCamera follow = Add<StraightEndlessCamera>(cameraObject);
		// Both cameras follow the bus Rigidbody. The cinematic camera starts with both its Camera
		// and its script disabled.
		follow.target = bus.GetComponent<Rigidbody>();
		follow.distance = 3f;
		follow.height = 1.5f;
		follow.lookAbove = 0.5f;
		GameObject cinematic = Obj("CinematicCamera", new Vector3(2f, 1f, 5f));
		Add<Camera>(cinematic).enabled = false;
		CinemticCamera side = Add<CinemticCamera>(cinematic);
		side.cameraTarget = bus.GetComponent<Rigidbody>();
		side.height = 1f;
		side.distance = 5f;
		side.enabled = false;

		GameObject truckObject = Obj("CoinTruck", Vector3.zero);
		truckObject.tag = "CoinTruck";
		CoinTruckBehaviour truck = Add<CoinTruckBehaviour>(truckObject);
		// A solid body box plus two trigger boxes: a wider sides zone of 1.3 and a rear zone
		// centred 1.3 behind.
		Box(truckObject, new Vector3(0.7f, 0.8f, 2.2f), new Vector3(0f, 0.4f, 0f));
		CarAddonsEnemy rival = Add<CarAddonsEnemy>(truckObject);
		rival.carBody = Obj("TruckBody", Vector3.zero, truckObject.transform);
		Add<MeshRenderer>(rival.carBody);
		Box(Obj("sides", Vector3.zero, truckObject.transform), new Vector3(1.3f, 0.8f, 1.8f), new Vector3(0f, 0.4f, 0f), true);
		Box(Obj("rear", Vector3.zero, truckObject.transform), new Vector3(0.6f, 0.8f, 0.5f), new Vector3(0f, 0.4f, -1.3f), true);

		GameManager game = Add<GameManager>(Obj("GameManager", Vector3.zero));
		game.speed = 10f;
		game.playerCarBehaviour = bus.GetComponent<CarBehaviour>();
		game.playerTransform = bus.transform;
		game.coinTruckBehaviour = truck;
		// A distance of 3 replaces the default 20. PlaceTruck then puts truck 1 in lane 2 + (1 −
		// 1) % 2 = 2 at z 0 + 3 = 3, just ahead in the bus's own lane.
		Add<MobManager>(Obj("MobManager", Vector3.zero)).coinTruckDistance = 3f;

		Road();

		GameObject skid = Obj("Skidmarks", Vector3.zero);
		Add<Skidmarks>(skid);
		Add<ParticleEmitter>(Obj("SkidSmoke", Vector3.zero, skid.transform));

		GameObject sounds = Obj("CarSounds", Vector3.zero);
		CarSounds carSounds = Add<CarSounds>(sounds);
		carSounds.crashes = new[] { Sound("Crash1", sounds.transform), Sound("Crash2", sounds.transform) };
		carSounds.finalCrashes = new[] { Sound("FinalCrash", sounds.transform) };
		carSounds.cointruckHitSounds = new[] { Sound("TruckHit1", sounds.transform), Sound("TruckHit2", sounds.transform) };
		carSounds.cointruckCrashes = new[] { Sound("TruckCrash", sounds.transform) };

		GameObject frame = Obj("HitFrame", Vector3.zero);
		// The GUITexture is added to the same object and handed to HitFrame.
		Add<HitFrame>(frame).hitFrame = Add<GUITexture>(frame);

		Hud();
	}

	/// <summary>
	/// Six road pieces of 20, centred on 0, 20, ... so the bus starts in the middle of the first, with
	/// traffic and a bomb; lane 2, where the bus starts, is clear.
	/// </summary>
	static void Road ()
	{
		StraightEndlessGenerator road = Add<StraightEndlessGenerator>(Obj("Road", Vector3.zero));
		road.segmentLength = 20f;
		// One entry per piece, with -1 meaning no traffic. Piece 2 gets a car at TrackX(3) = 1.5,
		// piece 3 at -1.5 and piece 4 at -0.5.
		int[] trafficLanes = { -1, -1, 3, 0, 1, 3 };
		road.segments = Enumerable.Range(0, 6).Select(i => {
			// Pieces sit at z 0, 20, … 100 in rearmost-first order, as MoveToNextSegment expects.
			// Each move pushes the rearmost piece 6 × 20 = 120 ahead, so piece 0 goes from 0 to
			// 120.
			GameObject piece = Obj("RoadPiece" + i, new Vector3(0f, 0f, i * 20f));
			if (trafficLanes[i] >= 0)
			{
				GameObject car = Obj("Traffic" + i, new Vector3(StraightEndlessGenerator.TrackX(trafficLanes[i]), 0f, 0f), piece.transform);
				car.tag = "Obstacle";
				Box(car, new Vector3(0.6f, 0.6f, 1.4f), new Vector3(0f, 0.3f, 0f));
			}
			return piece.transform;
		}).ToArray();

		// As a child of piece 4 at z 80, the bomb ends up at world z 85 in lane 0, x -1.5.
		GameObject bomb = Obj("Bomb", new Vector3(StraightEndlessGenerator.TrackX(0), 0f, 5f), road.segments[4]);
		Add<BombBehaviour>(bomb);
		Add<Rigidbody>(bomb);
		Box(Obj("barrel", Vector3.zero, bomb.transform), new Vector3(0.4f, 0.4f, 0.4f), new Vector3(0f, 0.2f, 0f));
		Add<ParticleSystem>(Obj("particle", Vector3.zero, bomb.transform));
	}

	static void Hud ()
	{
		GameObject hud = Obj("GUIController", Vector3.zero);
		GUIController gui = Add<GUIController>(hud);
		gui.panelInGame = Obj("PanelInGame", Vector3.zero, hud.transform);
		gui.panelPause = Obj("PanelPause", Vector3.zero, hud.transform);
		Label("PausedLabel", gui.panelPause.transform).text = "Paused";
		// The pause panel is built with its label and then hidden, so the race starts on the
		// in-game panel.
		gui.panelPause.SetActive(false);

		Transform panel = gui.panelInGame.transform;
		foreach (GUIButtonController.Actions action in new[] { GUIButtonController.Actions.TurnLeft, GUIButtonController.Actions.TurnRight, GUIButtonController.Actions.HandBrake, GUIButtonController.Actions.Turbo, GUIButtonController.Actions.Pause })
		{
			GameObject button = Obj(action.ToString(), Vector3.zero, panel);
			Add<GUIButtonController>(button).action = action;
			// Only the Pause button is hidden in multiplayer.
			if (action == GUIButtonController.Actions.Pause) Add<HideForMultiplayer>(button);
		}
		gui.turboBar = Bar("TurboBar", panel);
		gui.hpBar = Bar("HpBar", panel);
		// The truck bar gets its own frame object, unlike the turbo and HP bars.
		gui.coinTruckHpBar = Bar("TruckBar", Obj("TruckBarFrame", Vector3.zero, panel).transform);

		GUIStatsController stats = Add<GUIStatsController>(hud);
		stats.HPLabel = Label("HPLabel", panel);
		stats.speedLabel = Label("SpeedLabel", panel);
		stats.coinsLabel = Label("CoinsLabel", panel);
		stats.scoreLabel = Label("ScoreLabel", panel);
		stats.GameTimer = Add<Timer>(hud);
		// The Timer sits on the HUD object and writes to its own label.
		stats.GameTimer.guiTimer = Label("TimerLabel", panel);

		GameObject thumb = Obj("TutorialThumb", Vector3.zero, panel);
		Add<UISprite>(thumb);
		Add<TutorialThumb>(thumb);
		// The tutorial thumb is also hidden in multiplayer.
		Add<HideForMultiplayer>(thumb);
		Add<BackCatcher>(hud);
	}

	static void BuildSdkTest ()
	{
		Sparrow sparrow = SparrowSdk();
		PromoTest promo = Add<PromoTest>(Obj("PromoTest", Vector3.zero));
		// The test objects reuse the SDK's ads, found by the same child names as in the menu.
		promo._ad = SdkAd(sparrow, "SfAdMainMenu");
		promo._moreGames = SdkAd(sparrow, "SfAdMoreGames");
		GameObject config = Obj("ConfigTest", Vector3.zero);
		Add<TextMesh>(config);
		Add<ConfigTest>(config);
		Add<MessageBoxTest>(Obj("MessageBoxTest", Vector3.zero));
	}
}
