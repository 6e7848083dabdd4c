/*
 * Registers the older hub world's scenes and prefabs by name and builds each scene's objects in
 * code. RegisterHub maps every scene name to a lambda that runs Services and then one builder. It
 * also maps each prefab path to a factory, so a scene reader asking for that path gets a freshly
 * made object. The builders share small helpers. World sets up the camera, event system and
 * ground, Walker makes the player with a per-scene control script, Thing makes a sprite,
 * optionally clickable, and Place positions it. Panels hold scene names as strings that must match
 * names registered here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The older hub world: the hub, the personal spaces and their house, the barber shop, the experiments and the main menu,
// with the prefabs the scene catalogs (HubSceneReader, PSSceneReader, ExperimentCircleReader) load by path.
public static partial class Scenes
{
	static void RegisterHub()
	{
		// Each scene builder runs Services first and then its own objects, so every scene gets the
		// same base before its contents.
		Engine.RegisterScene("Hub", () => { Services(); Hub(); });
		// PS1 and PS2 share one builder and differ only by the name they were loaded under.
		Engine.RegisterScene("PS1", () => { Services(); PersonalSpace(); });
		Engine.RegisterScene("PS2", () => { Services(); PersonalSpace(); });
		Engine.RegisterScene("PSIndoor", () => { Services(); PSIndoor(); });
		Engine.RegisterScene("BarberShop", () => { Services(); BarberShop(); });
		Engine.RegisterScene("MainMenu", () => { Services(); MainMenu(); });
		// The three experiments share one builder; only the environment handed to the
		// SceneGenerator differs: water for two, city for FramingEffect.
		Engine.RegisterScene("EmotionalContagion", () => { Services(); Experiment(SceneUnit.EnvironmentType.water); });
		Engine.RegisterScene("DecoyEffect", () => { Services(); Experiment(SceneUnit.EnvironmentType.water); });
		Engine.RegisterScene("FramingEffect", () => { Services(); Experiment(SceneUnit.EnvironmentType.city); });

		// Keys are built from these prefixes and must equal, character for character, the paths
		// the scene readers request.
		const string hub = "Assets/Prefabs/GameWorld/Hub/", ps = "Assets/Prefabs/GameWorld/PersonalSpace/", pool = "Assets/Prefabs/GameWorld/ScenePool/";
		// Prefabs that carry scripts, each paired with the builder below that adds them.
		Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>
		{
			{ hub + "HubBridge.prefab", HubBridge }, { hub + "Billboard.prefab", Billboard }, { hub + "Newsboard.prefab", Newsboard },
			{ hub + "BarberShop/Babershop.prefab", Babershop }, { ps + "House.prefab", House }, { ps + "PSBridge.prefab", PSBridge },
			{ "Assets/Prefabs/GameWorld/ExperimentsBoard.prefab", ExperimentBoard },
		};
		// Each entry is registered as a factory, so every load of a path gets a new object rather
		// than a shared one.
		foreach (KeyValuePair<string, Func<GameObject>> p in prefabs) Engine.RegisterResource(p.Key, p.Value);
		// Decorations with no scripts: each is only a sprite named after its file.
		string[] decos = { hub + "HubViewBackGround.prefab", hub + "Fountain.prefab", hub + "Store/Store.prefab", ps + "PSBackGround.prefab",
			ps + "PsBackGround2.prefab", ps + "Castle.prefab", pool + "BlueBackground.prefab", "Assets/Prefabs/Scenario/Background/Background.prefab",
			"Assets/Prefabs/Scenario/Background/FramingEffectBackground.prefab", "Assets/Prefabs/Scenario/SceneObjects/Counter.prefab",
			pool + "DarkGreenLine_1.prefab", pool + "WaterLine_1.prefab", pool + "GreenLine_1.prefab", pool + "MountainLine_1.prefab", pool + "Grass_1.prefab",
			pool + "TreeGroup_1.prefab", pool + "TreeGroup_2.prefab", pool + "TreeGroup_3.prefab", pool + "TreeGroup_4.prefab", pool + "TreeGroup_5.prefab",
			pool + "CityTransitionBg.prefab" };
		foreach (string path in decos)
		{
			// The name is the last path segment without ".prefab":
			// "Assets/Prefabs/GameWorld/Hub/Store/Store.prefab" gives "Store", the name Thing
			// looks up as a sprite.
			string name = path.Substring(path.LastIndexOf('/') + 1).Replace(".prefab", "");
			// name is declared inside the loop, so each lambda captures its own copy, not the last
			// path's.
			Engine.RegisterResource(path, () => Thing(name));
		}
	}

	// ---- the scenes ----

	static void Hub()
	{
		// Camera, event system and ground come first; the objects below rely on them being
		// present.
		World();
		new GameObject("HubControl").AddComponent<HubControl>();
		// The hub's player is driven by PlayerScript; the personal spaces and rooms use
		// OldPlayerScript.
		Walker(typeof(PlayerScript));
		GameObject gen = new GameObject("SceneGenerator");
		// The generator and its callback sit together on one object named SceneGenerator.
		gen.AddComponent<HubSceneGeratorCallback>();
		gen.AddComponent<HubSceneGenerator>();
		// Two backgrounds side by side at x -8 and 8, at z 10 behind the scenery at z 5.
		Place(Thing("HubViewBackGround"), -8f, 1.25f, 10f);
		Place(Thing("HubViewBackGround"), 8f, 1.25f, 10f);
		Place(HubBridge(), -14f, -1.3f, 5f);
		Place(Billboard(), 4f, -1.1f, 5f);
		Place(Thing("Fountain"), 0f, -0.8f, 5f);
		Place(Newsboard(), 7f, -1.1f, 5f);
		Place(Babershop(), 12f, 0f, 5f);
		Place(Thing("Store"), -6f, 1.1995f, 5f);
		// One canvas holds the billboard panel, the news panel and the side menu; the panels start
		// hidden.
		Transform canvas = Ui.Canvas("Canvas").transform;
		BillboardPanel(canvas);
		GameObject news = Ui.Node("NewsboardPanel", canvas);
		NewsboardPanel np = news.AddComponent<NewsboardPanel>();
		Ui.Label("News", news.transform, "News: the new experiments are open");
		Ui.Button("X", news.transform, "X", np.onClickX);
		// Hidden until the newsboard opens it; its X button calls the panel's own onClickX.
		news.SetActive(false);
		ExMenu(canvas);
	}

	static void PersonalSpace()
	{
		World();
		new GameObject("PSControl").AddComponent<PSController>();
		Walker(typeof(OldPlayerScript));
		GameObject gen = new GameObject("PSSceneGenerator");
		gen.AddComponent<PSSceneGeneratorCallback>();
		gen.AddComponent<PSSceneGerator>();
		Place(Thing("PSBackGround"), 0f, 1.25f, 10f);
		Place(House(), 3.5f, 2.5f, 5f);
		Place(PSBridge(), -6.141f, -1.3408f, 5f);
		// The board sits between the bridge and the house, at the same depth as the other scenery.
		Place(ExperimentBoard(), -1.5367f, -0.7092f, 5f);
		Transform canvas = Ui.Canvas("Canvas").transform;
		GameObject panel = Ui.Node("ExperimentPanel", canvas);
		ExperimentPanelScript s = panel.AddComponent<ExperimentPanelScript>();
		// These strings are scene names that the panel loads; they must match registered names.
		s.creatorScene = "sceneCreator";
		s.experiment1 = "EmotionalContagion";
		Ui.Label("Title", panel.transform, "Experiments");
		GameObject list = Ui.Node("ListPanel", panel.transform);
		Ui.Button("EmotionalContagion", list.transform, "Emotional Contagion", s.onClickEmotionalContagion);
		Ui.Button("Create", panel.transform, "Create", s.onClickCreate);
		Ui.Button("Created", panel.transform, "Created", s.onClickCreated);
		Ui.Button("Played", panel.transform, "Played", s.onClickPlayed);
		Ui.Button("X", panel.transform, "X", s.onClickX);
		// The pie chart sits inside the panel, so it is hidden and shown with it.
		PieChart(panel.transform);
		panel.SetActive(false);
		ExMenu(canvas);
	}

	static void PSIndoor()
	{
		World();
		Walker(typeof(OldPlayerScript));
		// A size gives the desk a collider and the 2DColliderObj tag, so clicks reach DeskScript.
		Place(Thing("Desk", 2f, 1.5f), -3f, -2.2f, 5f).AddComponent<DeskScript>();
		InventoryScript inventory = new GameObject("Inventory").AddComponent<InventoryScript>();
		// The inventory draws 4 blocks, each 60 wide, with borders and margins of 2.
		inventory.inventorySkin = new GUISkin();
		inventory.blockWidth = 60;
		inventory.borderWidth = 2;
		inventory.marginWidth = 2;
		inventory.blockNum = 4;
		inventory.mouseIconWidth = 40;
		ChairScript chair = Place(Thing("Chair", 1f, 1.5f), 3f, -2.7f, 5f).AddComponent<ChairScript>();
		chair.gs = new GUIStyle();
		chair.sitbtnTex = new Texture2D(2, 2);
		GameObject podium = Place(Thing("Podium", 1.5f, 2f), 6f, -2.3f, 5f);
		// The podium carries a ScoreBoard node holding a TextMesh named Score; its text is listed
		// among what the screen shows.
		new GameObject("Score", typeof(TextMesh)).transform.SetParent(Ui.Node("ScoreBoard", podium.transform).transform, false);
		Podium p = podium.AddComponent<Podium>();
		p.intervalValue = 10;
		p.peopleStandRadius = 0.5f;
		podium.AddComponent<PodiumMenu>().skin = new GUISkin();
		NPCBossScript boss = Place(Thing("Boss", 1f, 2f), -6f, -2.5f, 5f).AddComponent<NPCBossScript>();
		boss.bubbleWidth = 200;
		boss.bubbleHeight = 100;
		boss.guiSkin = new GUISkin();
		boss.mat = new Material();
		// The door out, named DoorOut, carries DoorInScript and leads back to PS1.
		Place(Thing("DoorOut", 1.5f, 3f), -9f, -2f, 5f).AddComponent<DoorInScript>().scenelevel = "PS1";
		GameObject menu = Ui.Node("Menu", Ui.Canvas("Canvas").transform);
		MenuScript m = menu.AddComponent<MenuScript>();
		m.sceneleveHome = "PS1";
		m.scenelevelHub = "Hub";
		m.scenelevelMainmenu = "MainMenu";
		// The same three destinations as the side menu that ExMenu builds.
		Ui.Button("GoHome", menu.transform, "Home", m.onMouseDownGoHomeButton);
		Ui.Button("GoHub", menu.transform, "Hub", m.onMouseDownGoHubButton);
		Ui.Button("GoMainMenu", menu.transform, "Main Menu", m.onMouseDownMainMenuButton);
	}

	static void BarberShop()
	{
		World();
		Walker(typeof(OldPlayerScript));
		// The door is an empty parent at the doorway; the shutter under it keeps local position
		// zero, so it sits at the same point.
		GameObject door = Place(new GameObject("BarberDoor"), 3f, -2.6f, 5f);
		GameObject shutter = Thing("Shutter", 2f, 3f);
		shutter.transform.SetParent(door.transform, false);
		Animator a = shutter.AddComponent<Animator>();
		a.Play("Idle");
		// Both ways out of Idle wait on isChanging and are told apart by isOpen; the way back to
		// Idle has no condition.
		a.AddTransition("Idle", "DoorOpen", "isChanging", "!isOpen");
		a.AddTransition("Idle", "DoorClose", "isChanging", "isOpen");
		a.AddTransition("DoorOpen", "Idle");
		a.AddTransition("DoorClose", "Idle");
		shutter.AddComponent<OldDoorScript>();
		Place(Thing("Exit", 1.5f, 3f), -5f, -2f, 5f).AddComponent<DoorInScript>().scenelevel = "Hub";
	}

	static void MainMenu()
	{
		// No World here: the main menu has no ground or player and a camera that does not follow.
		MainCamera();
		Ui.EventSystem();
		GameObject canvas = Ui.Canvas("MainMenuCanvas");
		SceneChange change = canvas.AddComponent<SceneChange>();
		GameObject panel = Ui.Node("MainMenuPanel", canvas.transform);
		canvas.AddComponent<MainMenuCanvas>();
		MainMenuPanelScript s = panel.AddComponent<MainMenuPanelScript>();
		Ui.Button("Enter", panel.transform, "Enter Game", s.enterGame);
		// ToHub loads the hub through the canvas's SceneChange rather than through the panel
		// script.
		Ui.Button("ToHub", panel.transform, "Hub", () => change.LoadLevel("Hub"));
		Ui.Button("Exit", panel.transform, "Exit", s.exitGame);
		HubMenu(canvas.transform);
		// A board with a 4 by 2 sliced backing, whose TextMesh label hangs from the backing rather
		// than from the board.
		new GameObject("Label", typeof(TextMesh)).transform.SetParent(SlicedBacking(new GameObject("Board").transform, new Vector2(4f, 2f)).transform, false);
	}

	static void Experiment(SceneUnit.EnvironmentType environment)
	{
		// The experiment camera carries both CameraMovement and ExperimentCameraMovement on the
		// same object.
		MainCamera().gameObject.AddComponent<CameraMovement>().gameObject.AddComponent<ExperimentCameraMovement>();
		Ui.EventSystem();
		Walker(typeof(CharacterControlScript));
		GameObject gen = new GameObject("SceneGenerator");
		gen.AddComponent<SceneGeneratorCallBack>();
		// The environment is set at once on the new generator, before any frame runs.
		gen.AddComponent<SceneGenerator>().environmentType = environment;
		GameObject canvas = DialogCanvas();
		ScriptorSceneControl control = new GameObject("SceneControl").AddComponent<ScriptorSceneControl>();
		// The scene control gets the dialog canvas and two empty nodes under it, for blocking
		// input and for the authoring tools.
		control.dialogueCanvas = canvas;
		control.blockerPanel = Ui.Node("BlockerPanel", canvas.transform);
		control.authoringToolsUI = Ui.Node("AuthoringTools", canvas.transform);
		// An empty JSON file name is set explicitly rather than left unset.
		control.JsonFileName = string.Empty;
		GameObject npc = Place(Thing("Scientist"), 4f, -2.5f, 0f);
		npc.AddComponent<NPC>().headTexture = Ui.Sprite("ScientistHead");
		CharacterSpeakScript speak = npc.AddComponent<CharacterSpeakScript>();
		speak.dc = canvas.GetComponent<DialogCanvas>();
		// Built with no parent and turned into an asset, it serves as the template for the speech
		// bubble, not as a shown object.
		GameObject box = Ui.Node("DialogBox", null);
		Ui.Button("Content", box.transform, "");
		Ui.Button("BtnSelect", box.transform, "Select");
		Ui.Button("BtnLeft", box.transform, "<");
		Ui.Button("BtnRight", box.transform, ">");
		npc.AddComponent<CharacterSpeakScriptBubblebox>().dialogboxPrefab = Engine.MakeAsset(box);

		// The scientist's click event: he says his line; once it is heard, a click on him again offers the choices.
		Button talk = Ui.Button("ScientistTalk", canvas.transform, null, () =>
		{
			// control.onDetection chooses the branch: true offers three choices, false speaks the
			// welcome line.
			if (control.onDetection) speak.speakChoice(new List<string> { "Stay calm", "Smile back", "Walk away" });
			else speak.speakDialog("Welcome to the lab. Today you will watch how a mood spreads from one person to the people who stand around them.");
		});
		// The button draws its own Image, given the scientist's sprite, so it looks like him.
		talk.targetGraphic = talk.GetComponent<Image>();
		((Image)talk.targetGraphic).sprite = npc.GetComponent<SpriteRenderer>().sprite;
		// The button is moved to the scientist's screen point; this needs Camera.main, made by
		// MainCamera above.
		talk.transform.position = Camera.main.WorldToScreenPoint(npc.transform.position);
		((RectTransform)talk.transform).sizeDelta = new Vector2(80f, 160f);
		// The side menu goes on the dialog canvas, above the rest of the experiment.
		ExMenu(canvas.transform);
	}

	// The dialog canvas: a dialog line, a choice box with its pagers, the speaker's head.
	static GameObject DialogCanvas()
	{
		// The canvas carries the cursor, the callbacks and the DialogCanvas itself; dc is wired to
		// the children below.
		GameObject canvas = Ui.Canvas("DialogCanvas");
		canvas.AddComponent<CustomCursor>();
		canvas.AddComponent<DialogCanvasCallbacks>();
		DialogCanvas dc = canvas.AddComponent<DialogCanvas>();
		GameObject panel = Ui.Node("Panel", canvas.transform);
		// Labels become clickable by adding a Button that calls dc: the dialog line advances it
		// and the choice text picks.
		Ui.Label("Dialogbox", panel.transform).gameObject.AddComponent<Button>().onClick.AddListener(dc.onClickDialog);
		GameObject choice = Ui.Node("Choicebox", panel.transform);
		Ui.Label("ChoiceText", choice.transform).gameObject.AddComponent<Button>().onClick.AddListener(dc.onClickChoicetext);
		Ui.Label("DialogText", choice.transform);
		Ui.Node("ChoiceIndicator", choice.transform);
		Ui.Image("DialogImage", panel.transform);
		GameObject pager = Ui.Node("Pager", null);
		pager.AddComponent<Image>();
		// One line adds Image, Button and DialogIndicator; the click goes to the indicator's
		// onIndicatorClick.
		pager.AddComponent<Button>().onClick.AddListener(pager.AddComponent<DialogIndicator>().onIndicatorClick);
		// The pager is a template: DialogCanvas lays out copies pagerInterval, 30, apart.
		dc.pagerPref = Engine.MakeAsset(pager);
		dc.pagerInterval = 30f;
		return canvas;
	}

	// ---- the parts ----

	// Camera following the player, the ground bounding the walk, the event system.
	static void World()
	{
		// Used by the hub, the personal spaces, the room and the barber shop.
		MainCamera().gameObject.AddComponent<CameraMovement>();
		Ui.EventSystem();
		// The ground lies at y -3.5, stretched 400 times along x under the whole walk, and is
		// found by its BottomGround tag.
		GameObject ground = Place(new GameObject("BottomGround", typeof(SpriteRenderer)), 0f, -3.5f, 5f);
		ground.tag = "BottomGround";
		ground.transform.localScale = new Vector3(400f, 1f, 1f);
	}

	static GameObject Walker(Type control)
	{
		// The player stands at y -2.5 on z 0, in front of scenery at z 5.
		GameObject go = Place(Thing("Player"), 0f, -2.5f, 0f);
		go.tag = "Playerobj";
		// A 1 by 2 collider, tagged Playerobj, so other objects can detect the player.
		go.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		Animator animator = go.AddComponent<Animator>();
		go.AddComponent<Player>().headTexture = Ui.Sprite("PlayerHead");
		// The control script, given as a Type, is added after Player and before
		// CharacterMoveScript, which gets the same animator.
		go.AddComponent(control);
		CharacterMoveScript move = go.AddComponent<CharacterMoveScript>();
		move.faceRight = true;
		move.animator = animator;
		return go;
	}

	// A sprite; with a size, a clickable collider the hub's controls switch off while a panel is open.
	static GameObject Thing(string name, float width = 0f, float height = 0f)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>().sprite = Ui.Sprite(name);
		// Without a width the sprite has no collider or tag and cannot be clicked.
		if (width <= 0f) return go;
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		go.tag = "2DColliderObj";
		return go;
	}

	static GameObject Place(GameObject go, float x, float y, float z)
	{
		// Sets the world position and returns the same object, so creation and placing chain in
		// one expression.
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static GameObject HubBridge()
	{
		GameObject go = Thing("HubBridge", 4f, 3f);
		// The hub's bridge leads to PS1; PSBridge below leads back to the hub.
		go.AddComponent<HubBridgeScript>().scenelevel = "PS1";
		return go;
	}

	static GameObject Billboard()
	{
		GameObject go = Thing("Billboard", 2f, 3f);
		go.AddComponent<BillboardScript>();
		return go;
	}

	static GameObject Newsboard()
	{
		GameObject go = Thing("Newsboard", 2f, 3f);
		go.AddComponent<NewsBoardScript>();
		return go;
	}

	static GameObject Babershop()
	{
		// The prefab and sprite name is Babershop; the scene it opens is BarberShop.
		GameObject go = Thing("Babershop", 2f, 4f);
		go.AddComponent<BabershopDoorScript>().scenelevel = "BarberShop";
		return go;
	}

	static GameObject PSBridge()
	{
		GameObject go = Thing("PSBridge", 4f, 3f);
		go.AddComponent<psBridgeScript>().scenelevel = "Hub";
		return go;
	}

	static GameObject ExperimentBoard()
	{
		GameObject go = Thing("ExperimentBoard", 2f, 2f);
		go.AddComponent<ExperimentBoardScript>();
		return go;
	}

	// The house with its door, whose animator opens on isChanging before the door loads the room.
	static GameObject House()
	{
		GameObject house = Thing("House");
		GameObject door = Thing("HouseDoor", 2f, 3f);
		door.transform.SetParent(house.transform, false);
		// 3.5 units below the house's centre, in the house's own space, because SetParent was told
		// not to keep world position.
		door.transform.localPosition = new Vector3(0f, -3.5f, 0f);
		Animator a = door.AddComponent<Animator>();
		a.Play("CloseIdle");
		// The door cycles CloseIdle, DoorOpen, OpenIdle, DoorClose, back to CloseIdle; only the
		// two idle states wait on isChanging.
		a.AddTransition("CloseIdle", "DoorOpen", "isChanging");
		a.AddTransition("DoorOpen", "OpenIdle");
		a.AddTransition("OpenIdle", "DoorClose", "isChanging");
		a.AddTransition("DoorClose", "CloseIdle");
		door.AddComponent<DoorScript>().scenelevel = "PSIndoor";
		return house;
	}

	static void BillboardPanel(Transform canvas)
	{
		GameObject panel = Ui.Node("BillboardPanel", canvas);
		BillboardPanelScript s = panel.AddComponent<BillboardPanelScript>();
		// Scene names the panel loads; PS1, PS2 and the three experiments registered above.
		s.personalSpace1 = "PS1";
		s.personalSpace2 = "PS2";
		s.emotionalContagionScene = "EmotionalContagion";
		s.decoyEffectScene = "DecoyEffect";
		s.framingEffectScene = "FramingEffect";
		Ui.Label("Title", panel.transform, "Billboard");
		Ui.Button("X", panel.transform, "X", s.onClickX);
		Ui.Button("TopPersonalSpace", panel.transform, "Personal Spaces", s.onClickTopPersonalSpace);
		Ui.Button("TopExperiments", panel.transform, "Experiments", s.onClickTopExperiments);
		GameObject ex = Ui.Node("EXListPanel", panel.transform);
		Ui.Button("EmotionalContagion", ex.transform, "Emotional Contagion", s.onClickEmotionalContagion);
		Ui.Button("DecoyEffect", ex.transform, "Decoy Effect", s.onClickDecoyEffect);
		Ui.Button("FramingEffect", ex.transform, "Framing Effect", s.onClickFramingEffect);
		GameObject list = Ui.Node("PSListPanel", panel.transform);
		Ui.Button("PS1", list.transform, "Personal Space 1", s.onClickPS1);
		Ui.Button("PS2", list.transform, "Personal Space 2", s.onClickPS2);
		// Inside the panel the experiment list shows first and the personal-space list is hidden;
		// the whole panel starts hidden.
		list.SetActive(false);
		panel.SetActive(false);
	}

	// The menu at the side: its three-line button slides out the panel that leads home, to the hub or to the main menu.
	static void ExMenu(Transform canvas)
	{
		GameObject menu = Ui.Node("ExMenu", canvas);
		ExMenuScript ex = menu.AddComponent<ExMenuScript>();
		// The submenu has an Animator for sliding and stays hidden until the menu script brings it
		// out.
		GameObject sub = Ui.Node("SubMenuPanel", menu.transform);
		sub.AddComponent<Animator>();
		subMenuPanelScript s = sub.AddComponent<subMenuPanelScript>();
		s.sceneleveHome = "PS1";
		s.scenelevelHub = "Hub";
		s.scenelevelMainmenu = "MainMenu";
		Ui.Button("GoHome", sub.transform, "Home", s.onMouseDownGoHomeButton);
		Ui.Button("GoHub", sub.transform, "Hub", s.onMouseDownGoHubButton);
		Ui.Button("GoMainMenu", sub.transform, "Main Menu", s.onMouseDownMainMenuButton);
		sub.SetActive(false);
		// The three-line button is added after the submenu, as its sibling under the menu.
		Ui.Button("ThreeButton", menu.transform, "Menu", ex.onClickThreeButton);
	}
}
