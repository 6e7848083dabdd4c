/*
 * Builds two editor scenes out of plain GameObjects and components. SceneCreator lays out a
 * snapping cursor and grid, a stage, the object book, a staging tube, editing tools, a layers
 * list, a variable panel, a nav bar and a save/load control. The BookNavigation returned by
 * ObjectBook is the hub that the tube, the tools, the layers panel and the SceneSaveLoadInstance
 * are all wired to, so it is built before them. LayerRow makes the row template handed to the
 * book. CreatorMachine builds the older block-and-machine scene. CatalogBook, BookObject and
 * Picture add library entries and register resource factories under their paths.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	static void SceneCreator()
	{
		Camera cam = MainCamera();
		SceneCreatorZoom zoom = cam.gameObject.AddComponent<SceneCreatorZoom>();
		zoom.maxSize = 10f;
		zoom.minSize = 2f;
		zoom.zoomRate = 10f;
		Ui.EventSystem();

		// The cursor the book drags with; it snaps to the lines of the grid when snapping is on.
		GameObject grid = new GameObject("Grid");
		// Each axis gets 41 lines, from i = -20 to 20, spaced 0.5 apart, so they cover -10 to 10;
		// GridX lines vary in x and GridY lines in y.
		foreach (string axis in new[] { "GridX", "GridY" })
		{
			Transform lines = new GameObject(axis).transform;
			lines.SetParent(grid.transform, false);
			for (int i = -20; i <= 20; i++)
			{
				Transform line = new GameObject("Line").transform;
				line.SetParent(lines, false);
				line.localPosition = axis == "GridX" ? new Vector3(i * 0.5f, 0f, 0f) : new Vector3(0f, i * 0.5f, 0f);
			}
		}
		GameObject mouse = new GameObject("mouse");
		SnapToGridMouse snap = mouse.AddComponent<SnapToGridMouse>();
		snap.grid = grid;

		// The stage: placed objects go under Scene/Furniture, in front of the background.
		GameObject scene = new GameObject("Scene");
		GameObject furniture = new GameObject("Furniture");
		furniture.transform.SetParent(scene.transform, false);
		GameObject background = new GameObject("SceneBackground", typeof(SpriteRenderer));
		// z = 1 keeps the background one unit further along z than Scene and its furniture at z =
		// 0.
		background.transform.position = new Vector3(0f, 0f, 1f);
		// The renderer comes from the typeof argument above, so GetComponent finds it.
		background.AddComponent<SizeToScreen>().mySpriteRenderer = background.GetComponent<SpriteRenderer>();

		GameObject canvas = Ui.Canvas("Screen Canvas");
		// ObjectBook hands the stage, the furniture parent and the background to the book and to
		// the background tile, tying both to this stage.
		BookNavigation book = ObjectBook(canvas.transform, scene, furniture.transform, background);

		// The tube: a picked object waits here until it is dragged out, its reference name and Close beside it.
		GameObject tube = new GameObject("Tube");
		tube.transform.position = new Vector3(-5f, 3f, 0f);
		// creatorPos sits at the tube's origin, (-5, 3), because it is parented with
		// worldPositionStays false.
		book.creatorPos = new GameObject("CreatorPos");
		book.creatorPos.transform.SetParent(tube.transform, false);
		InputField tubeName = Ui.Input("TubeName", tube.transform);
		tubeName.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		// At 0.01 scale, the name field and Close sit 1.5 and 2.5 units to the right of the
		// anchor.
		tubeName.transform.localPosition = new Vector3(1.5f, 0f, 0f);
		tubeName.onEndEdit.AddListener(book.SetRefrenceNameInTube);
		Button closeTube = Ui.Button("CloseTube", tube.transform, "Close", () => { book.ClosedPanel(); tube.SetActive(false); });
		closeTube.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		closeTube.transform.localPosition = new Vector3(2.5f, 0f, 0f);
		tube.SetActive(false);

		// Editing tools for the grabbed object.
		GameObject tools = Ui.Node("Tools", canvas.transform);
		Ui.Button("FrontButton", tools.transform, "To Front", book.moveToFront);
		Ui.Button("BackButton", tools.transform, "To Back", book.moveToBack);
		Ui.Button("ForwardButton", tools.transform, "Forward", book.moveForward);
		Ui.Button("BackwardButton", tools.transform, "Backward", book.moveBackward);
		// book.adjustText keeps the label Text under the Adjust button rather than the button
		// itself.
		book.adjustText = Ui.Button("AdjustButton", tools.transform, "Adjust", book.Adjusting).GetComponentInChildren<Text>();
		LabelledToggle("LockX", tools.transform, "Lock X").onValueChanged.AddListener(book.LockX);
		LabelledToggle("LockY", tools.transform, "Lock Y").onValueChanged.AddListener(book.LockY);
		// Each toggle passes its new bool straight to the book's axis locks or to the cursor's
		// Snapping.
		LabelledToggle("Snap", tools.transform, "Snap to grid").onValueChanged.AddListener(snap.Snapping);
		ToolTips(canvas.transform, tools.transform);

		// The layers list: one row per placed object, front first; rows are dragged to reorder.
		GameObject layers = Ui.Node("LayersPanel", canvas.transform);
		layers.transform.localPosition = new Vector3(400f, 100f, 0f);
		AdjustmentPanelManager apm = layers.AddComponent<AdjustmentPanelManager>();
		apm.book = book;
		apm.contentPanel = Ui.Node("Content", layers.transform);
		((RectTransform)apm.contentPanel.transform).sizeDelta = new Vector2(200f, 300f);
		// The Content node is 200 by 300 and each row is 200 by 30, so ten rows fill it with the
		// layout group's default zero spacing.
		apm.contentPanel.AddComponent<VerticalLayoutGroup>();
		// The book's list parent and the manager's content panel are the same node.
		book.sceneItemListParent = apm.contentPanel;
		// LayerRow is built once here as the row template.
		book.sceneItemListPrefab = LayerRow();
		SlidingLayers(layers, canvas.transform);

		// Right click on an object: its reference name and variables.
		GameObject varPanel = Ui.Node("VariablePanel", canvas.transform);
		varPanel.AddComponent<Image>();
		VariableAssigner va = varPanel.AddComponent<VariableAssigner>();
		Ui.Label("Title", varPanel.transform, "Reference name");
		va.inputFieldInstance = Ui.Input("ReferenceName", varPanel.transform).gameObject;
		va.start = Ui.Label("VariableName", varPanel.transform);
		Ui.Node("Varis", varPanel.transform);
		va.xSpace = 100;
		va.ySpace = 40;
		// Save calls SaveValues and then hides the panel; Close hides it without calling
		// SaveValues.
		Ui.Button("SaveVariables", varPanel.transform, "Save", () => { va.SaveValues(); varPanel.SetActive(false); });
		Ui.Button("CloseVariables", varPanel.transform, "Close", () => varPanel.SetActive(false));
		varPanel.SetActive(false);
		DraggableVariables(varPanel);

		GameObject nav = Ui.Node("NavBar", canvas.transform);
		// The nav control keeps the title and the Layout, Script and Play buttons; the Project
		// button is only wired to projectHit.
		SharedNavControl snc = nav.AddComponent<SharedNavControl>();
		snc.titleText = Ui.Label("Title", nav.transform);
		snc.layoutButton = Ui.Button("LayoutButton", nav.transform, "Layout", snc.layoutHit);
		snc.scriptButton = Ui.Button("ScriptButton", nav.transform, "Script", snc.scriptHit);
		snc.playButton = Ui.Button("PlayButton", nav.transform, "Play", snc.playHit);
		Ui.Button("ProjectButton", nav.transform, "Project", snc.projectHit);

		GameObject control = new GameObject("SceneControl");
		SceneSaveLoadInstance ssli = control.AddComponent<SceneSaveLoadInstance>();
		ssli.book = book;
		ssli.scene = scene.transform;
		ssli.furnitureHolder = furniture;
		ssli.backgroundGO = background;
		// The names start as empty strings and sceneStuff as an empty list, so these fields are
		// not null on first use.
		ssli.background = "";
		ssli.currentSaveName = "";
		ssli.currentScriptorSaveName = "";
		ssli.sceneStuff = new System.Collections.Generic.List<GameObject>();
		ssli.sharedNav = snc;
		ErrorMessage error = Ui.Label("ErrorMessage", canvas.transform).gameObject.AddComponent<ErrorMessage>();
		error.waitTime = 2f;
		error.fadeTime = 1f;
		ssli.errorMessage = error;
		// Unlike the runner's SavePanel, this panel holds only the SceneName field, and it starts
		// hidden.
		ssli.savePanel = Ui.Node("SavePanel", canvas.transform);
		ssli.sceneName = Ui.Input("SceneName", ssli.savePanel.transform);
		ssli.savePanel.SetActive(false);
	}

	// The book of objects, backgrounds and characters, with its tabs, pages and search.
	static BookNavigation ObjectBook(Transform canvas, GameObject scene, Transform furniture, GameObject background)
	{
		GameObject panel = Ui.Node("Furniture Book", canvas);
		panel.AddComponent<Image>();
		// x = -350 shifts the book left of the canvas centre.
		panel.transform.localPosition = new Vector3(-350f, 0f, 0f);
		BookNavigation book = panel.AddComponent<BookNavigation>();
		book.scene = scene;
		book.furnitureParent = furniture;
		book.objectPanel = Ui.Node("ObjectPanel", panel.transform).transform;
		book.layout = book.objectPanel.gameObject.AddComponent<GridLayoutGroup>();
		book.layout.cellSize = new Vector2(55f, 55f);
		// The panel and its object grid both get ExtendAndRetract, set to the same endWidth of 600
		// and time of 0.5.
		book.extenders = new[] { panel.AddComponent<ExtendAndRetract>(), book.objectPanel.gameObject.AddComponent<ExtendAndRetract>() };
		foreach (ExtendAndRetract e in book.extenders)
		{
			e.endWidth = 600f;
			e.time = 0.5f;
		}
		book.blueTab = Ui.Sprite("blueTab");
		book.yellowTab = Ui.Sprite("yellowTab");
		book.objectsTab = Ui.Button("ObjectsTab", panel.transform, "Objects", book.ExtendOrRetractObjects).gameObject;
		book.backgroundsTab = Ui.Button("BackgroundsTab", panel.transform, "Backgrounds", book.ExtendOrRetractBackgrounds).gameObject;
		book.charactersTab = Ui.Button("CharactersTab", panel.transform, "Characters", book.ExtendOrRetractCharacters).gameObject;
		// onValueChanged fires on every edit, so SearchObjects runs on each keystroke.
		Ui.Input("Search", panel.transform).onValueChanged.AddListener(book.SearchObjects);

		GameObject pages = Ui.Node("PageButtons", panel.transform);
		PageButtonsManager pbm = pages.AddComponent<PageButtonsManager>();
		pbm.book = book;
		book.pageButtons = pbm;
		Ui.Button("PreviousPage", pages.transform, "<", book.PreviousPage);
		pbm.pageNum = Ui.Label("PageNumber", pages.transform);
		// Makes five page buttons, each labelled i + 1 and indexed i; the first is Page1, with
		// label 1 and index 0.
		pbm.spawnedButtons = new GameObject[5];
		for (int i = 0; i < pbm.spawnedButtons.Length; i++)
		{
			Button b = Ui.Button("Page" + (i + 1), pages.transform, (i + 1).ToString());
			b.targetGraphic = b.GetComponent<Image>();
			b.gameObject.AddComponent<pageButton>().index = i;
			// t is declared inside the loop, so each click handler keeps its own button; capturing
			// i instead would give every handler its final value, 5.
			Transform t = b.transform;
			// RefreshPage runs after the page manager has moved to the page and centred it, so it
			// sees the new page.
			b.onClick.AddListener(() => { pbm.GoToPage(t); pbm.Center(t); book.RefreshPage(); });
			pbm.spawnedButtons[i] = b.gameObject;
		}
		Ui.Button("NextPage", pages.transform, ">", book.NextPage);

		// A background tile sets the stage's background; the book makes one per background of the library.
		GameObject tiles = Ui.Node("BackgroundTiles", panel.transform);
		PopulateFromFolder pff = tiles.AddComponent<PopulateFromFolder>();
		pff.folders = new[] { "FunitureCreator/Backgrounds" };
		// Shows ten background tiles per page, using the book's page buttons.
		pff.objectsPerPage = 10;
		pff.buttonManager = pbm;
		book.backgroundOrganizer = pff;
		GameObject tile = Ui.Node("BackgroundTile", tiles.transform);
		Button tileButton = tile.AddComponent<Button>();
		tileButton.targetGraphic = tile.AddComponent<Image>();
		BackgroundItem item = tile.AddComponent<BackgroundItem>();
		// The template's BackgroundItem points at the stage background passed in.
		item.bgObject = background;
		tileButton.onClick.AddListener(item.ChangeBG);
		// The template stays inactive; it is stored both as pff.template and as the book's
		// background button template.
		tile.SetActive(false);
		pff.template = tile;
		book.backgroundButtonTemplate = tile;

		// A null parent leaves the button at the root of the hierarchy.
		GameObject button = Ui.Node("ObjectButton", null);
		Button ob = button.AddComponent<Button>();
		ob.targetGraphic = button.AddComponent<Image>();
		Ui.Image("ObjectPicture", button.transform);
		book.buttonPrefab = Engine.MakeAsset(button);

		GameObject corner = new GameObject("Corner", typeof(SpriteRenderer));
		// Assigning a tag throws unless "circle" is defined in the project's tag list.
		corner.tag = "circle";
		corner.GetComponent<SpriteRenderer>().sprite = Ui.Sprite("corner");
		// A 0.3 by 0.3 collider gives the corner its hit area for ScaleFurniture.
		corner.AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		corner.AddComponent<ScaleFurniture>();
		book.cornerPrefab = Engine.MakeAsset(corner);
		return book;
	}

	// A row of the layers list: a drag handle, the object's name (selects it), visible and locked toggles.
	static GameObject LayerRow()
	{
		GameObject row = Ui.Node("LayerRow", null);
		row.AddComponent<Image>();
		((RectTransform)row.transform).sizeDelta = new Vector2(200f, 30f);
		SceneCreatorItemListEntry entry = row.AddComponent<SceneCreatorItemListEntry>();
		GameObject handle = Ui.Image("Handle", row.transform).gameObject;
		// Pointer down on the handle reports the row to the manager that SceneCreatorItemListEntry
		// finds in Start, so Start must have run first.
		Trigger(handle.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, entry.SendGrabbedToManager);
		Button name = Ui.Button("Name", row.transform, "", entry.ToggleEntry);
		entry.nameText = name.GetComponentInChildren<Text>();
		entry.visibilityToggle = Ui.Toggle("Visible", row.transform);
		entry.visibilityToggle.onValueChanged.AddListener(entry.OnToggle);
		entry.movementToggle = Ui.Toggle("Locked", row.transform);
		// Turning the Locked toggle on sets the item's canMove to false.
		entry.movementToggle.onValueChanged.AddListener(entry.ToggleCanMove);
		// With centre pivots, these spans tile a 200-wide row centred on x = 0: handle -100 to
		// -70, name -70 to 30, Visible 35 to 65, Locked 70 to 100.
		Place(handle.transform, -85f, 30f);
		Place(name.transform, -20f, 100f);
		((RectTransform)entry.nameText.transform).sizeDelta = new Vector2(100f, 30f);
		Place(entry.visibilityToggle.transform, 50f, 30f);
		Place(entry.movementToggle.transform, 85f, 30f);
		return Engine.MakeAsset(row);
	}

	/// <summary>
	/// Every placed element is 30 high at y = 0; only x and width vary.
	/// </summary>
	static void Place(Transform t, float x, float width)
	{
		RectTransform rt = (RectTransform)t;
		rt.sizeDelta = new Vector2(width, 30f);
		rt.localPosition = new Vector3(x, 0f, 0f);
	}

	/// <summary>
	/// The label is a child of the toggle, so it moves and hides with the toggle.
	/// </summary>
	static Toggle LabelledToggle(string name, Transform parent, string label)
	{
		Toggle t = Ui.Toggle(name, parent);
		Ui.Label("Label", t.transform, label);
		return t;
	}

	// The older creator machine, a scene of its own: a book of blocks, a machine that hands out the picked
	// block's furniture to drag onto the stage's grid, a resizable background, and the buttons that switch
	// between placing furniture, adjusting it and characters. A right click on a placed item opens its flip menu.
	static void CreatorMachine()
	{
		MainCamera();
		Ui.EventSystem();
		GameObject mouse = new GameObject("mouse");
		mouse.AddComponent<SnapToGridMouse>();
		new GameObject("Scene");
		GameObject root = new GameObject("Creator Machine");
		// One blank 16 by 16 texture serves as every cursor below.
		Texture2D cursor = new Texture2D(16, 16);

		SceneCreate sc = Child(root, "StageControl").AddComponent<SceneCreate>();
		Transform canvas = Ui.Canvas("Screen Canvas").transform;
		Ui.Button("FurnitureButton", canvas, "Furniture", sc.CreateFurn);
		Ui.Button("AdjustButton", canvas, "Adjust", sc.AdjustPos);
		Ui.Button("CharacterButton", canvas, "Characters", sc.CreateCharacter);
		sc.cursorNormal = cursor;
		sc.widthCut = 20;
		sc.heightCut = 15;
		sc.mat = new Material();
		sc.guiSkin = new GUISkin();
		sc.showGrid = true;

		GameObject bg = Child(root, "Background");
		bg.AddComponent<SpriteRenderer>().sprite = Ui.Sprite("stage");
		bg.transform.position = new Vector3(0f, 0f, 2f);
		// Each grid block is 2/3 of a unit, so the 16 by 11 background scales to about 10.67 by
		// 7.33.
		bg.transform.localScale = new Vector3(16f * 2f / 3f, 11f * 2f / 3f, 1f);
		BGDrag drag = bg.AddComponent<BGDrag>();
		drag.cursorNormal = drag.cursorLR = drag.cursorTB = cursor;
		drag.bgSizeWidth = 16;
		drag.bgSizeHeight = 11;
		GameObject ground = Child(root, "BottomGround");
		ground.AddComponent<SpriteRenderer>().sprite = Ui.Sprite("ground");
		ground.transform.localScale = new Vector3(14f, 1f, 1f);

		GameObject machine = Child(root, "FurnitureCreator");
		machine.transform.position = new Vector3(-4.5f, 3f, 0f);
		machine.AddComponent<Animator>();
		FurnitureCreator fc = machine.AddComponent<FurnitureCreator>();
		fc.wMouse = mouse;
		// Each template's scale follows its block count; for example, the 3 by 2 Desk becomes 2 by
		// 1.33.
		fc.Window = MachineItem("Window", 2, 2);
		fc.Door = MachineItem("Door", 2, 3);
		fc.Chair = MachineItem("Chair", 2, 2);
		fc.Desk = MachineItem("Desk", 3, 2);
		GameObject holder = Child(machine, "FurnitureHolder");
		holder.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.5f);
		holder.AddComponent<FurnitureCreatorHolder>();

		GameObject blocks = Child(root, "FurnitureBook");
		blocks.AddComponent<Animator>();
		blocks.AddComponent<BookListMove>();
		string[] names = { "Window", "Door", "Chair", "Desk" };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject block = Child(blocks, names[i]);
			// Blocks stack at x = 4.5, going down 1.5 each time: y = 3, 1.5, 0 and -1.5.
			block.transform.position = new Vector3(4.5f, 3f - 1.5f * i, 0f);
			block.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
			block.AddComponent<BookBlock>();
		}
		// The character shelf gets no children here.
		GameObject shelf = Child(root, "CharacterShelf");
		shelf.AddComponent<Animator>();
		shelf.AddComponent<BookListMove>();
	}

	/// <summary>
	/// worldPositionStays false keeps the new object's local transform at the identity under its
	/// parent.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	// A furniture item of the machine, sized to its blocks of the stage's grid, with its flip menu.
	static GameObject MachineItem(string name, int width, int height)
	{
		GameObject go = new GameObject(name, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator));
		go.GetComponent<SpriteRenderer>().sprite = Ui.Sprite(name);
		go.transform.position = new Vector3(0f, 0f, -1f);
		go.transform.localScale = new Vector3(width * 2f / 3f, height * 2f / 3f, 1f);
		AdjustableObject ao = go.AddComponent<AdjustableObject>();
		ao.widthBlockNum = width;
		ao.heightBlockNum = height;
		GUISkin skin = new GUISkin();
		string[] menu = { "Flip", "Copy", "Paste" };
		// Style i gets a 35 by 35 texture named after menu entry i: 0 is Flip, 1 is Copy and 2 is
		// Paste.
		for (int i = 0; i < menu.Length; i++) skin.customStyles[i].normal.background = new Texture2D(35, 35) { name = menu[i] };
		go.AddComponent<CreatorContextMenu>().skin = skin;
		return Engine.MakeAsset(go);
	}

	// The book's entries of the ResourceLibrary: objects, backgrounds, characters' heads, custom images, sounds;
	// and the Resources folders AllSceneProps loads.
	static void CatalogBook(ResourceLibrary lib)
	{
		// Twelve objects are tagged Embrace and Actors; the next four are tagged Represent only.
		foreach (string name in new[] { "Armchair", "Bookshelf", "Cabinet", "Couch", "Curtain", "Fern", "Lamp", "Mirror", "Painting", "Plant", "Rug", "Shelf" })
			BookObject(lib, name, "Embrace", "Actors");
		foreach (string name in new[] { "Sofa", "Stool", "Table", "Vase" })
			BookObject(lib, name, "Represent");
		foreach (string name in new[] { "Background9", "Classroom", "Office", "Park", "Street" })
		{
			// Catalog adds Background9 before calling here, so Has skips re-adding it, while
			// Picture still runs for all five.
			if (!lib.Has(name)) lib.Add(name, Ui.Sprite(name), new[] { "Backgrounds" }, "", "");
			Picture("FunitureCreator/Backgrounds/" + name);
		}
		foreach (string name in new[] { "Alex", "Sam", "Jordan" })
			lib.Add(name, Ui.Sprite(name), new[] { "Heads" }, "", "");
		foreach (string name in new[] { "transparent", "Arrow", "Star" })
		{
			lib.Add(name, Ui.Sprite(name), new[] { "Custom" }, "", "");
			Picture("FunitureCreator/CustomImages/" + name);
		}
		foreach (string name in new[] { "Applause", "Bell", "Knock" })
			Engine.RegisterResource("Sounds/" + name, () => new AudioClip { length = 1f });
	}

	static void BookObject(ResourceLibrary lib, string name, params string[] tags)
	{
		lib.Add(name, Ui.Sprite(name), tags, "", "");
		// The lambda calls lib.GetSprite only when the factory runs, so the sprite is looked up at
		// that point, not at registration.
		Engine.RegisterResource("FunitureCreator/StaticFurniture/" + name, () =>
		{
			GameObject go = new GameObject(name, typeof(SpriteRenderer));
			go.GetComponent<SpriteRenderer>().sprite = lib.GetSprite(name);
			return go;
		});
	}

	// An image of a Resources folder: the texture, and the sprite imported from it.
	static void Picture(string path)
	{
		// The name is the last path segment: "FunitureCreator/Backgrounds/Park" gives "Park", so
		// the sprite is registered at that path plus "/Park". A path without '/' uses itself as
		// the name.
		string name = path.Substring(path.LastIndexOf('/') + 1);
		Engine.RegisterResource(path, () => new Texture2D(100, 100));
		Engine.RegisterResource(path + "/" + name, () => Ui.Sprite(name));
	}
}
