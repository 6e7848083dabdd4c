/*
 * Builds the scriptor scene in code: a zoomable world board that holds stickers, lines and
 * variables, and a screen canvas with sticker creators, a double-click popup, variable panels, a
 * manipulation panel and a navigation bar. The StickerManager is the hub: it holds one prefab per
 * sticker kind, which both the left-hand creators and the popup's creators reuse, and it gets the
 * variable manager once that panel exists. StickerBase gives every sticker its common parts, and
 * each prefab method adds one kind's content and wires its field events to the content component's
 * setters. Place positions screen objects, while Part and At place sticker parts in sticker units.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	// The board where a scene's script is built: stickers in the world under the main camera, panels on the screen canvas.
	static void Scriptor()
	{
		// The sticker manager reads a released line after the stickers have connected it.
		Engine.SetExecutionOrder(typeof(StickerManager), 100);
		Camera cam = MainCamera();
		CameraZoom zoom = cam.gameObject.AddComponent<CameraZoom>();
		zoom.moveRate = 0.2f;
		// Zoom starts at 5, the same value the nav bar's zoom slider starts at.
		zoom.zoomInteval = 5f;
		Ui.EventSystem();
		new GameObject("MouseExtensions").AddComponent<MouseExtensions>();

		// the board in the world
		GameObject stickers = new GameObject("Stickers");
		GameObject lines = new GameObject("Lines");
		GameObject variables = new GameObject("Variables");
		GameObject variableLines = new GameObject("VariableLines");
		GameObject sceneControl = new GameObject("SceneControl");
		// SceneControl, and the furniture placed under it, sits 1000 world units below the board.
		sceneControl.transform.position = new Vector3(0f, -1000f, 0f);
		GameObject furniture = new GameObject("Furniture");
		furniture.transform.SetParent(sceneControl.transform, false);
		// The start sticker is 200 by 120 and has an output node but no input; it is not
		// removable, so StickerBase returns before adding its X mark, title strip and name field.
		GameObject head = StickerBase("HeadSticker", 200, 120, false, true, false);
		head.GetComponent<DraggableSticker>().isHead = true;
		head.AddComponent<StickerHeadStatic>();
		Ui.Label("Title", head.transform, "Start");
		head.transform.SetParent(stickers.transform, false);
		// Stickers sits at the origin, so the start sticker's centre is 3 world units above it.
		head.transform.localPosition = new Vector3(0f, 3f, 0f);

		GameObject managers = new GameObject("GameObject ScriptorControl");
		ScriptorControl sc = managers.AddComponent<ScriptorControl>();
		sc.lineParent = lines;
		sc.stickerParent = stickers;
		// This ObjectListSimu is shared with the save/load instance made at the end.
		sc.objectList = managers.AddComponent<ObjectListSimu>();
		StickerManager sm = new GameObject("StickerManager").AddComponent<StickerManager>();
		sc.stickerManager = sm;
		sm.stickerHolder = stickers;
		sm.onFocusStickers = new List<GameObject>();
		sm.variableLineColor = new Color(0f, 0.6f, 1f, 1f);
		// Each prefab is built once and turned into an asset, and the creators and the popup use
		// these same objects.
		sm.linePref = Engine.MakeAsset(LinePrefab());
		sm.marginPref = Engine.MakeAsset(new GameObject("Margin", typeof(SpriteRenderer)));
		sm.popupMarginPref = Engine.MakeAsset(new GameObject("PopupMargin", typeof(SpriteRenderer)));
		sm.dialogPrefab = Engine.MakeAsset(DialogPrefab());
		sm.choicePrefab = Engine.MakeAsset(ChoicePrefab());
		sm.actionPrefab = Engine.MakeAsset(ActionPrefab());
		sm.ifPrefab = Engine.MakeAsset(IfPrefab());
		sm.endPrefab = Engine.MakeAsset(EndPrefab());

		// the screen: sticker creators on the left, the popup, the variables on the right, the navigation bar
		GameObject canvas = Ui.Canvas("Screen Canvas");
		zoom.stickerHolder = stickers.transform;
		zoom.variableStickerHolder = variables.transform;
		zoom.panelsHolder = canvas.transform;
		Image left = Ui.Image("LeftPanel", canvas.transform);
		// A centre of (75, 384) and a size of 150 by 768 make the panel span x 0 to 150 and y 0 to
		// 768.
		Place(left.transform, 75f, 384f, 150f, 768f);
		sc.panel = left.gameObject.AddComponent<ScriptorPanel>();
		sc.panel.rectTransform = left.rectTransform;
		sc.panel.furniture = furniture;
		// kinds and prefabs must stay index-aligned, because creators[i] makes kinds[i]. The
		// creators therefore hold Dialog, Choice, Action, If and End in that order, which
		// PopupPrefab relies on.
		string[] kinds = { "Dialog", "Choice", "Action", "If", "End" };
		GameObject[] prefabs = { sm.dialogPrefab, sm.choicePrefab, sm.actionPrefab, sm.ifPrefab, sm.endPrefab };
		CreateStateBtn[] creators = new CreateStateBtn[5];
		for (int i = 0; i < 5; i++)
		{
			Image b = Ui.Image("Create" + kinds[i], left.transform);
			// The buttons step down 60 pixels each: Dialog at y 700, Choice 640, Action 580, If
			// 520, End 460.
			Place(b.transform, 75f, 700f - 60f * i, 120f, 40f);
			Ui.Label("Text", b.transform, kinds[i]);
			creators[i] = b.gameObject.AddComponent<CreateStateBtn>();
			creators[i].type = prefabs[i];
			creators[i].minimouseTex = new Texture2D(40, 40);
			// A pointer press on the button calls the creator's mouseDown; there is no click
			// handler.
			Trigger(b.gameObject.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, creators[i].mouseDown);
		}
		// The popup receives the same five creators, so both ways of making a sticker use the same
		// prefabs.
		PopupStickerManager popup = PopupPrefab(canvas.transform, creators);

		// The variable panel must exist before its manager is handed to the StickerManager and to
		// the create-variable panel.
		VariableManager vm = VariablePanel(canvas.transform, variables, variableLines, furniture, sm);
		sm.variableManager = vm;
		CreateVariablePanel(canvas.transform, vm);
		// ManipulationPanel reads GameControl.instance.resources, so Services must have run first,
		// as the scene registration ensures.
		ManipulationPanel(canvas.transform);

		Image bar = Ui.Image("NavBar", canvas.transform);
		// A centre of (587, 743) and a size of 874 by 50 make the bar span x 150 to 1024, just
		// right of the left panel, and y 718 to 768.
		Place(bar.transform, 587f, 743f, 874f, 50f);
		SharedNavControl nav = bar.gameObject.AddComponent<SharedNavControl>();
		nav.titleText = Ui.Label("Title", bar.transform);
		nav.layoutButton = Ui.Button("LayoutButton", bar.transform, "Layout", nav.layoutHit);
		nav.scriptButton = Ui.Button("ScriptButton", bar.transform, "Script", nav.scriptHit);
		nav.playButton = Ui.Button("PlayButton", bar.transform, "Play", nav.playHit);
		Ui.Button("ProjectButton", bar.transform, "Project", nav.projectHit);
		// Go to Start calls the start sticker's own StickerHeadStatic.
		Ui.Button("HeadButton", bar.transform, "Go to Start", head.GetComponent<StickerHeadStatic>().MoveCameraToHead);
		zoom.zoomSlider = Ui.Node("ZoomSlider", bar.transform).AddComponent<Slider>();
		zoom.zoomSlider.minValue = 2f;
		zoom.zoomSlider.maxValue = 15f;
		// The slider runs from 2 to 15 and starts at 5, matching the zoom interval set above.
		zoom.zoomSlider.value = 5f;
		Slider slider = zoom.zoomSlider;
		// The listener ignores the new value and passes the slider itself, captured in a local, so
		// SlideZoom reads the value from the slider.
		slider.onValueChanged.AddListener(v => zoom.SlideZoom(slider));

		SceneSaveLoadInstance ssl = new GameObject("SceneSaveLoad").AddComponent<SceneSaveLoadInstance>();
		// The save/load instance gets the same StickerManager, object list, furniture holder,
		// variable manager and nav bar as the board, with SceneControl as its scene root.
		ssl.sm = sm;
		ssl.scene = sceneControl.transform;
		ssl.ols = sc.objectList;
		ssl.furnitureHolder = furniture;
		ssl.variableManager = vm;
		ssl.sharedNav = nav;
		ssl.sceneStuff = new List<GameObject>();
	}

	// A UI object at a screen position (pixels) with a size.
	static void Place(Transform t, float x, float y, float w, float h)
	{
		// This sets the world position rather than an anchored position; the cast throws
		// InvalidCastException when t is not a RectTransform.
		t.position = new Vector3(x, y, 0f);
		((RectTransform)t).sizeDelta = new Vector2(w, h);
	}

	// A part of a world sticker, placed in the sticker's own units (a hundredth of a world unit).
	static GameObject Part(string name, Transform parent, float x, float y, float w = 30f, float h = 30f)
	{
		GameObject go = Ui.Node(name, parent);
		// A local z of -0.1 puts each part just in front of its parent's plane, toward the camera
		// at z -10.
		go.transform.localPosition = new Vector3(x, y, -0.1f);
		((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
		return go;
	}

	static T At<T>(T c, float x, float y, float w = 200f, float h = 30f) where T : Component
	{
		// At sets the local position, unlike Place, and its default size is 200 by 30 sticker
		// units.
		c.transform.localPosition = new Vector3(x, y, 0f);
		((RectTransform)c.transform).sizeDelta = new Vector2(w, h);
		return c;
	}

	static StringNode Node(string name, Transform parent, float x, float y, bool els = false)
	{
		GameObject go = Part(name, parent, x, y);
		go.AddComponent<Image>();
		// The hit circle of radius 15 fills the default 30 by 30 part.
		go.AddComponent<CircleCollider2D>().radius = 15f;
		StringNode node = go.AddComponent<StringNode>();
		// els marks an else output; only the If sticker's OutputNodeElse sets it.
		node.els = els;
		return node;
	}

	static VariableNode VarNode(string name, Transform parent, float x, float y, bool get, bool then, VisualVariable v, GameObject field)
	{
		GameObject go = Part(name, parent, x, y);
		go.AddComponent<Image>();
		// Variable nodes get a slightly smaller hit circle, of radius 12.
		go.AddComponent<CircleCollider2D>().radius = 12f;
		VariableNode node = go.AddComponent<VariableNode>();
		node.get = get;
		node.then = then;
		node.variable = v;
		node.inputField = field;
		return node;
	}

	// What every sticker has: its collider, the drag and double-click handler, input and output nodes, the X mark, the title strip and the name field.
	static GameObject StickerBase(string name, float w, float h, bool input, bool output, bool removable = true)
	{
		GameObject go = Ui.Node(name, null);
		// Scale 0.01 turns sticker units into world units: a 260 by 180 dialog sticker covers 2.6
		// by 1.8 world units, and the collider, sized in sticker units, scales with it.
		go.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
		DraggableSticker ds = go.AddComponent<DraggableSticker>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		go.AddComponent<StickerDoubleClick>();
		// The input mark at the top edge (y = h/2) is only an image, while the output at the
		// bottom edge (y = -h/2) is a StringNode with a collider.
		if (input) Part("InputNode", go.transform, 0f, h / 2f).AddComponent<Image>();
		if (output) Node("OutputNode", go.transform, 0f, -h / 2f);
		// Non-removable stickers stop here, with no X mark, title strip or name field.
		if (!removable) return go;
		// The X mark sits 20 units in from the top-right corner, at (110, 70) for a 260 by 180
		// sticker.
		GameObject x = Part("XMark", go.transform, w / 2f - 20f, h / 2f - 20f);
		x.AddComponent<BoxCollider2D>().size = new Vector2(30f, 30f);
		x.AddComponent<StickerRemove>();
		// The title strip is w - 80 units wide and shifted 20 left, clear of the X mark; for a
		// width of 260 it is 180 wide.
		GameObject ui = Part("StickerUI", go.transform, -20f, h / 2f - 20f, w - 80f, 24f);
		ui.AddComponent<BoxCollider2D>().size = new Vector2(w - 80f, 24f);
		ui.AddComponent<StickerPopupUI>();
		InputField nameField = At(Ui.Input("NameInputField", go.transform), 0f, h / 2f - 50f);
		// The sticker name is updated on each keystroke, not only when editing ends.
		nameField.onValueChanged.AddListener(ds.SetStickerName);
		return go;
	}

	static GameObject DialogPrefab()
	{
		GameObject go = StickerBase("DialogSticker", 260f, 180f, true, true);
		DialogSticker face = go.AddComponent<DialogSticker>();
		DialogContentInput dci = go.AddComponent<DialogContentInput>();
		// The speaker dropdown's caption text doubles as the face speaker label, so both show one
		// Text.
		dci.ownerLB = At(Ui.Dropdown("Speaker", go.transform), 0f, 10f);
		dci.ownerLB.onValueChanged.AddListener(dci.SetSpeaker);
		dci.field = At(Ui.Input("DialogText", go.transform), 0f, -25f, 240f, 40f);
		dci.field.onValueChanged.AddListener(dci.SetText);
		face.faceContent = dci.field;
		face.faceSpeaker = dci.ownerLB.captionText;
		dci.tt = go.AddComponent<ToggleText>();
		dci.tt.toggle = At(Ui.Toggle("Thinking", go.transform), -100f, -65f, 20f, 20f);
		dci.tt.text = At(Ui.Label("Mode", go.transform, "Speaking"), 0f, -65f);
		ToggleText tt = dci.tt;
		// The toggle's value is ignored; each change calls switchBox and then ToggleTextBox.
		tt.toggle.onValueChanged.AddListener(on => { dci.switchBox(); tt.ToggleTextBox(); });
		return go;
	}

	static GameObject ChoicePrefab()
	{
		// Choice stickers have no single output node: each choice row carries its own StringNode,
		// and OpenOutput serves open responses.
		GameObject go = StickerBase("ChoiceSticker", 260f, 220f, true, false);
		ChoiceSticker cs = go.AddComponent<ChoiceSticker>();
		cs.stickerFace = (RectTransform)Part("Face", go.transform, 0f, 0f).transform;
		cs.background = Part("Background", go.transform, 0f, 0f).transform;
		cs.choiceHolder = (RectTransform)Part("ChoiceHolder", go.transform, 0f, 0f).transform;
		// The first row sits 10 units above the holder's centre and is kept as firstChoice.
		GameObject row = Part("Choice 1", cs.choiceHolder, 0f, 10f, 240f, 40f);
		InputField text = At(Ui.Input("ChoiceText", row.transform), -20f, 0f, 180f, 30f);
		Toggle once = At(Ui.Toggle("Once", row.transform), 90f, 0f, 20f, 20f);
		StringNode node = Node("StringNode", row.transform, 130f, 0f);
		// The row's typed text is copied into its StringNode.
		text.onValueChanged.AddListener(node.SetContent);
		Transform rowT = row.transform;
		// rowT is captured so that the toggle first marks its own row as being edited and then
		// passes its value to ToggleOnce.
		once.onValueChanged.AddListener(on => { cs.SetEditing(rowT); cs.ToggleOnce(on); });
		cs.firstChoice = row.transform;
		cs.addChoiceButton = At(Ui.Button("AddChoice", go.transform, "+", cs.AddEmptyChoice), -40f, -30f, 40f, 30f).transform;
		At(Ui.Button("RemoveChoice", go.transform, "-", cs.RemoveLastChoice), 40f, -90f, 40f, 30f);
		ToggleGroup group = go.AddComponent<ToggleGroup>();
		cs.openResponseToggle = At(Ui.Toggle("OpenResponse", go.transform), -60f, -70f, 20f, 20f);
		// Both response toggles share one ToggleGroup, and closed starts on, so open starts off.
		cs.closedResponseToggle = At(Ui.Toggle("ClosedResponse", go.transform, true), 60f, -70f, 20f, 20f);
		cs.openResponseToggle.group = group;
		cs.closedResponseToggle.group = group;
		// Only the open toggle has a listener; choosing closed turns open off through the group,
		// which raises ChangeResponse with false.
		cs.openResponseToggle.onValueChanged.AddListener(cs.ChangeResponse);
		cs.openResponseOutput = Node("OpenOutput", go.transform, 0f, -110f);
		return go;
	}

	static GameObject ActionPrefab()
	{
		GameObject go = StickerBase("ActionSticker", 300f, 260f, true, true);
		ActionSticker labels = go.AddComponent<ActionSticker>();
		ActionContentInput aci = go.AddComponent<ActionContentInput>();
		aci.labels = labels;
		aci.ownerDropDown = At(Ui.Dropdown("Target", go.transform), 0f, 40f);
		aci.ownerDropDown.onValueChanged.AddListener(aci.SetActionDropDown);
		aci.actionDropDown = At(Ui.Dropdown("Action", go.transform), 0f, 5f);
		aci.actionDropDown.onValueChanged.AddListener(aci.ParametersForAction);
		aci.parameterInput = new List<InputField>();
		// Setter i is bound to field i. The fields step down 35 units from y -30 (Param1 at -30,
		// Param2 at -65, Param3 at -100), and each has a variable node beside it at x -125.
		UnityAction<string>[] setters = { aci.setParam1, aci.setParam2, aci.setParam3 };
		Text[] titles = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			InputField p = At(Ui.Input("Param" + (i + 1), go.transform), 0f, -30f - 35f * i);
			p.onValueChanged.AddListener(setters[i]);
			p.gameObject.SetActive(false);
			aci.parameterInput.Add(p);
			// includeInactive is true because the field was just deactivated; without it, no Text
			// would be found.
			titles[i] = p.GetComponentInChildren<Text>(true);
			VarNode("Param" + (i + 1) + "Node", go.transform, -125f, -30f - 35f * i, false, true, null, p.gameObject);
		}
		// The image dropdown takes Param1's spot and starts hidden.
		aci.dropdownInput = At(Ui.Dropdown("CustomImage", go.transform), 0f, -30f);
		aci.dropdownInput.onValueChanged.AddListener(aci.SetParam1FromList);
		aci.dropdownInput.gameObject.SetActive(false);
		// The popup labels and the face labels point at the same captions, titles and fields.
		labels.popupObject = labels.faceObject = aci.ownerDropDown.captionText;
		labels.popupAction = labels.faceAction = aci.actionDropDown.captionText;
		labels.popupInput1Title = labels.faceInput1Title = titles[0];
		labels.popupInput2Title = labels.faceInput2Title = titles[1];
		labels.popupInput3Title = labels.faceInput3Title = titles[2];
		labels.popupInput1 = labels.faceInput1 = aci.parameterInput[0];
		labels.popupInput2 = labels.faceInput2 = aci.parameterInput[1];
		labels.popupInput3 = labels.faceInput3 = aci.parameterInput[2];
		return go;
	}

	static GameObject IfPrefab()
	{
		GameObject go = StickerBase("IfSticker", 300f, 200f, true, false);
		go.AddComponent<IfSticker>();
		IfContentInput ici = go.AddComponent<IfContentInput>();
		ici.ds = go.GetComponent<DraggableSticker>();
		ici.left1Text = At(Ui.Input("Left", go.transform), -90f, 0f, 100f, 30f);
		ici.menu = At(Ui.Dropdown("Symbol", go.transform), 0f, 0f, 60f, 30f);
		// Option indexes 0 to 5 stand for "=", "!=", "<", "<=", ">" and ">=" in that order, and
		// SetConditional receives the index.
		ici.menu.AddOptions(new List<string> { "=", "!=", "<", "<=", ">", ">=" });
		ici.menu.onValueChanged.AddListener(ici.SetConditional);
		ici.right1Text = At(Ui.Input("Right", go.transform), 90f, 0f, 100f, 30f);
		// Each value node points at its own input field; the left node is made with then true and
		// the right with then false.
		ici.leftInput = VarNode("LeftNode", go.transform, -90f, 30f, false, true, null, ici.left1Text.gameObject);
		ici.rightInput = VarNode("RightNode", go.transform, 90f, 30f, false, false, null, ici.right1Text.gameObject);
		Node("OutputNodeThen", go.transform, -60f, -100f);
		// The then output sits at x -60 and the else output at x 60, and only the else output has
		// els set.
		Node("OutputNodeElse", go.transform, 60f, -100f, true);
		return go;
	}

	static GameObject EndPrefab()
	{
		GameObject go = StickerBase("EndSticker", 300f, 220f, true, false);
		EndContentInput eci = go.AddComponent<EndContentInput>();
		EndSticker es = go.AddComponent<EndSticker>();
		es.pairs = new List<VariablePairs>();
		eci.title = At(Ui.Label("Title", go.transform, "End Script"), 0f, 40f);
		eci.nextScriptDropdown = At(Ui.Dropdown("NextScript", go.transform), 0f, 10f);
		// PopulateList sits on the dropdown's own object and refers to the sticker's
		// DraggableSticker.
		eci.pl = eci.nextScriptDropdown.gameObject.AddComponent<PopulateList>();
		eci.pl.ds = go.GetComponent<DraggableSticker>();
		eci.nextScriptDropdown.onValueChanged.AddListener(eci.LoadOtherVariablesByIndex);
		eci.transitionText = At(Ui.Input("TransitionText", go.transform), 0f, -25f);
		es.faceContent = eci.transitionText;
		At(Ui.Button("AddPair", go.transform, "Pass a variable", eci.NewVariablePass), 0f, -60f);
		// The pair row, with its left and right variable dropdowns, is built here and left
		// inactive.
		eci.passVariables = Part("PassVariables", go.transform, 0f, -95f, 280f, 30f);
		At(Ui.Dropdown("LeftSideVariableDropdown", eci.passVariables.transform), -70f, 0f, 130f, 30f);
		At(Ui.Dropdown("RightSideVariableDropdown", eci.passVariables.transform), 70f, 0f, 130f, 30f);
		eci.passVariables.SetActive(false);
		return go;
	}

	static GameObject LinePrefab()
	{
		GameObject go = new GameObject("Line", typeof(LineRenderer), typeof(Line));
		GameObject cube = new GameObject("ColliderCube", typeof(LineCollider));
		// The line's collider sits on a child and is 0.2 wide by 1 tall.
		cube.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 1f);
		cube.transform.SetParent(go.transform, false);
		LineTexture(go);
		return go;
	}

	// The double-click popup: five zones around the mouse, each a sticker creator with its click zone.
	static PopupStickerManager PopupPrefab(Transform canvas, CreateStateBtn[] creators)
	{
		Image img = Ui.Image("PopupStickerManager", canvas);
		// The popup is centred at (512, 384) with a size of 220 and its image disabled; the circle
		// collider's radius of 110 is half that size.
		Place(img.transform, 512f, 384f, 220f, 220f);
		img.enabled = false;
		PopupStickerManager p = img.gameObject.AddComponent<PopupStickerManager>();
		p.canPopUp = true;
		p.overallCollider = img.gameObject.AddComponent<CircleCollider2D>();
		p.overallCollider.radius = 110f;
		// The five zone centres lie about 80 units from the middle and 72 degrees apart: (0, 80)
		// at the top, then clockwise (76, 25), (47, -65), (-47, -65) and (-76, 25).
		Vector2[] at = { new Vector2(0f, 80f), new Vector2(76f, 25f), new Vector2(47f, -65f), new Vector2(-47f, -65f), new Vector2(-76f, 25f) };
		string[] names = { "ActionZone", "ChoiceZone", "DialogueZone", "IfZone", "EndZone" };
		PolygonCollider2D[] zones = new PolygonCollider2D[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject z = Ui.Node(names[i], img.transform);
			z.transform.localPosition = new Vector3(at[i].x, at[i].y, 0f);
			zones[i] = z.AddComponent<PolygonCollider2D>();
			// Each zone is a 50 by 50 square around its centre.
			zones[i].points = new[] { new Vector2(-25f, -25f), new Vector2(25f, -25f), new Vector2(25f, 25f), new Vector2(-25f, 25f) };
		}
		// The zones follow names (Action, Choice, Dialogue, If, End), while the creators follow
		// the left panel (Dialog, Choice, Action, If, End), so the creator indexes on the next
		// line differ from the zone indexes.
		p.actionClickZone = zones[0]; p.choiceClickZone = zones[1]; p.dialogueClickZone = zones[2]; p.ifClickZone = zones[3]; p.endClickZone = zones[4];
		p.dialogueStateCreator = creators[0]; p.choiceStateCreator = creators[1]; p.actionStateCreator = creators[2]; p.ifStateCreator = creators[3]; p.endStateCreator = creators[4];
		p.actionSprite = Ui.Sprite("popupAction"); p.choiceSprite = Ui.Sprite("popupChoice"); p.dialogueSprite = Ui.Sprite("popupDialogue");
		p.ifSprite = Ui.Sprite("popupIf"); p.endSprite = Ui.Sprite("popupEnd");
		img.sprite = Ui.Sprite("popup");
		return p;
	}

	// The variables panel: owner list and the variables of the chosen owner, which a person drags onto the board.
	static VariableManager VariablePanel(Transform canvas, GameObject variables, GameObject variableLines, GameObject furniture, StickerManager sm)
	{
		Image panel = Ui.Image("VariablePanel", canvas);
		// A centre of (924, 450) and a size of 200 by 500 make the panel span x 824 to 1024 and y
		// 200 to 700.
		Place(panel.transform, 924f, 450f, 200f, 500f);
		panel.gameObject.AddComponent<SlideOpenClosed>();
		VariableManager vm = panel.gameObject.AddComponent<VariableManager>();
		Dropdown owners = Ui.Dropdown("Owners", panel.transform);
		Place(owners.transform, 924f, 680f, 180f, 30f);
		// Choosing an owner calls SelectOwner with the dropdown index.
		owners.onValueChanged.AddListener(vm.SelectOwner);
		vm.content = (RectTransform)Ui.Node("Content", panel.transform).transform;
		vm.content.position = new Vector3(924f, 640f, 0f);
		vm.variableHolder = variables.transform;
		vm.variableLinesHolder = variableLines.transform;
		vm.furnitureHolder = furniture.transform;
		// Four prefabs become assets: the owner label, the list row, the world variable and the
		// math sticker, and the math selector gets the same math prefab.
		vm.ownerLabelPrefab = Engine.MakeAsset(Ui.Label("OwnerLabel", null).gameObject);
		vm.visualVariablePrefab = Engine.MakeAsset(ListVariablePrefab());
		vm.worldVisualVariablePrefab = Engine.MakeAsset(WorldVariablePrefab());
		vm.mathPrefab = Engine.MakeAsset(MathPrefab());
		// The selector lives in the world under the variables holder, at sticker scale, and starts
		// hidden.
		GameObject selector = Ui.Node("MathSelector", variables.transform);
		selector.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		Dropdown menu = selector.AddComponent<Dropdown>();
		menu.captionText = Ui.Label("Label", selector.transform);
		// Option 0, "Operation", is a heading, and the operations take indexes 1 to 4.
		menu.AddOptions(new List<string> { "Operation", "Add", "Subtract", "Multiply", "Divide" });
		vm.mathDropdown = selector.AddComponent<MathSelector>();
		vm.mathDropdown.MathVariablePrefab = vm.mathPrefab;
		menu.onValueChanged.AddListener(vm.mathDropdown.OnValueChanged);
		selector.SetActive(false);
		return vm;
	}

	// A row of the variables list: pressing it makes a world variable that follows the mouse onto the board.
	static GameObject ListVariablePrefab()
	{
		GameObject go = Ui.Node("VisualVariable", null);
		((RectTransform)go.transform).sizeDelta = new Vector2(180f, 30f);
		go.AddComponent<Image>();
		VisualVariable v = go.AddComponent<VisualVariable>();
		v.displayText = Ui.Label("Name", go.transform);
		InputField value = At(Ui.Input("Value", go.transform), 60f, 0f, 60f, 30f);
		// The value is sent only when editing ends, not on each keystroke.
		value.onEndEdit.AddListener(v.ValueChanged);
		// A press on the row calls CreateWorld.
		Trigger(go.AddComponent<EventTrigger>(), EventTriggerType.PointerDown, v.CreateWorld);
		return go;
	}

	// A variable on the board: name, value, get and set buttons and their nodes, and a handle to drag it by.
	static GameObject WorldVariablePrefab()
	{
		GameObject go = Ui.Node("WorldVariable", null);
		go.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		((RectTransform)go.transform).sizeDelta = new Vector2(180f, 80f);
		VisualVariable v = go.AddComponent<VisualVariable>();
		DraggableSticker ds = go.AddComponent<DraggableSticker>();
		// The variable flag is set here, unlike on the sequence stickers built by StickerBase.
		ds.variable = true;
		go.AddComponent<BoxCollider2D>().size = new Vector2(180f, 80f);
		v.displayText = At(Ui.Label("Name", go.transform), 0f, 25f, 160f, 25f);
		InputField value = At(Ui.Input("Value", go.transform), 0f, 0f, 100f, 25f);
		value.onEndEdit.AddListener(v.ValueChanged);
		value.gameObject.AddComponent<SlideOpenClosed>();
		// The Get and Set buttons sit 28 units below centre, 50 to either side.
		v.get = At(Ui.Button("Get", go.transform, "Get", v.ClickedGet), -50f, -28f, 60f, 20f);
		v.get.gameObject.AddComponent<SlideOpenClosed>();
		v.set = At(Ui.Button("Set", go.transform, "Set", v.ClickedSet), 50f, -28f, 60f, 20f);
		v.set.gameObject.AddComponent<SlideOpenClosed>();
		// The get node sits on the right edge and the set node on the left; both point at this
		// variable and have no input field.
		v.getNode = VarNode("GetNode", go.transform, 100f, 0f, true, true, v, null);
		v.setNode = VarNode("SetNode", go.transform, -100f, 0f, false, true, v, null);
		// The drag handle is a 60 by 12 strip centred 45 units above the middle, at the top edge
		// of the 80-tall body.
		GameObject handle = Part("Handle", go.transform, 0f, 45f, 60f, 12f);
		handle.AddComponent<BoxCollider2D>().size = new Vector2(60f, 12f);
		handle.AddComponent<VariableDragging>();
		return go;
	}

	static GameObject MathPrefab()
	{
		GameObject go = Ui.Node("MathSticker", null);
		go.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
		((RectTransform)go.transform).sizeDelta = new Vector2(200f, 60f);
		VisualVariable v = go.AddComponent<VisualVariable>();
		MathFunction mf = go.AddComponent<MathFunction>();
		go.AddComponent<DraggableSticker>().variable = true;
		go.AddComponent<BoxCollider2D>().size = new Vector2(200f, 60f);
		mf.v = v;
		v.displayText = At(Ui.Label("Value", go.transform), 0f, 22f, 160f, 16f);
		mf.field1 = At(Ui.Input("Field1", go.transform), -55f, 0f, 60f, 25f);
		mf.operationDisplay = At(Ui.Label("Operation", go.transform), 0f, 0f, 20f, 25f);
		mf.field2 = At(Ui.Input("Field2", go.transform), 55f, 0f, 60f, 25f);
		mf.field1.onEndEdit.AddListener(mf.SetLeft);
		mf.field2.onEndEdit.AddListener(mf.SetRight);
		// Two set nodes feed the two fields, the first with then true and the second with then
		// false, and the get node on the right carries the result.
		mf.set1 = VarNode("Set1", go.transform, -100f, 10f, false, true, v, mf.field1.gameObject);
		mf.set2 = VarNode("Set2", go.transform, -100f, -15f, false, false, v, mf.field2.gameObject);
		mf.get = VarNode("Get", go.transform, 100f, 0f, true, true, v, null);
		v.getNode = mf.get;
		// The variable's own get and set nodes are the math sticker's get node and its first set
		// node.
		v.setNode = mf.set1;
		return go;
	}

	// New variables of the script's own ("Custom"): name, type and first value.
	static void CreateVariablePanel(Transform canvas, VariableManager vm)
	{
		Image panel = Ui.Image("CreateVariablePanel", canvas);
		// A centre of (924, 130) makes the panel span y 65 to 195; the name, type and value fields
		// sit at y 180, 150 and 120, and the button at 85.
		Place(panel.transform, 924f, 130f, 200f, 130f);
		CreateVariable cv = panel.gameObject.AddComponent<CreateVariable>();
		cv.variableManager = vm;
		cv.name = Ui.Input("VariableName", panel.transform);
		Place(cv.name.transform, 924f, 180f, 180f, 25f);
		cv.type = Ui.Dropdown("VariableType", panel.transform);
		Place(cv.type.transform, 924f, 150f, 180f, 25f);
		// Type index 0 is Number and index 1 is String.
		cv.type.AddOptions(new List<string> { "Number", "String" });
		cv.type.onValueChanged.AddListener(cv.TypeChanged);
		cv.value = Ui.Input("VariableValue", panel.transform);
		Place(cv.value.transform, 924f, 120f, 180f, 25f);
		Place(Ui.Button("CreateVariableButton", panel.transform, "Create Variable", cv.CreateCustomVariable).transform, 924f, 85f, 180f, 25f);
	}

	// Character manipulations: rows that swap a placed character for another when the script plays.
	static void ManipulationPanel(Transform canvas)
	{
		Image panel = Ui.Image("ManipulationPanel", canvas);
		Place(panel.transform, 75f, 120f, 150f, 200f);
		panel.gameObject.AddComponent<ManipulatorManager>();
		CreateManageTabs(panel.transform);
		CreateManipulation cm = panel.gameObject.AddComponent<CreateManipulation>();
		cm.holder = Ui.Node("Manipulations", panel.transform);
		cm.toggles = cm.holder.AddComponent<ToggleGroup>();
		// The row is built once, left inactive and kept as the manipulation template.
		GameObject row = Ui.Node("Manipulation", panel.transform);
		ManipulationInput mi = row.AddComponent<ManipulationInput>();
		List<string> characters = GameControl.instance.resources.GetStringList("Characters");
		mi.initialDropdown = Ui.Dropdown("InitialCharacter", row.transform);
		// The initial list shows only the characters placed in the saved scene, while the new list
		// shows every catalogued character.
		mi.initialDropdown.AddOptions(PlacedCharacters(characters));
		mi.newDropdown = Ui.Dropdown("NewCharacter", row.transform);
		mi.newDropdown.AddOptions(characters);
		mi.initialCharacterImage = Ui.Image("InitialImage", row.transform);
		mi.newCharacterImage = Ui.Image("NewImage", row.transform);
		Ui.Toggle("ShowImages", row.transform, true).onValueChanged.AddListener(mi.ToggleImages);
		row.SetActive(false);
		cm.manipulationTemplate = row;
		Ui.Button("AddManipulation", panel.transform, "Add Manipulation", cm.CreateNewManipulation);
		Ui.Button("SaveManipulations", panel.transform, "Save Manipulations", panel.GetComponent<ManipulatorManager>().SaveManipualtions);
	}

	// The characters placed in the scene being scripted, by the names its file holds ("Ann(1)"), as the runner matches them.
	static List<string> PlacedCharacters(List<string> characters)
	{
		List<string> placed = new List<string>();
		string json = SaveToPrefs.grabSceneByName(GameControl.instance.projectName, SceneSaveLoad.scriptorSaveName).jsonText;
		// A scene with no saved JSON text gives an empty list.
		if (json == null) return placed;
		foreach (Furniture f in Newtonsoft.Json.JsonConvert.DeserializeObject<SceneSavedStates>(json).scene.furniture)
			if (characters.Contains(f.name.Substring(0, f.name.LastIndexOf('(')))) placed.Add(f.name);
		return placed;
	}

	// Props and characters the scriptor's tests place in their scenes.
	static void CatalogScriptor(ResourceLibrary lib)
	{
		// Two test characters go under "Characters" and two custom images under "Custom".
		lib.Add("ScriptorAnn", Ui.Sprite("ScriptorAnn"), new[] { "Characters" }, "", "");
		lib.Add("ScriptorBob", Ui.Sprite("ScriptorBob"), new[] { "Characters" }, "", "");
		lib.Add("ScriptorSmile", Ui.Sprite("ScriptorSmile"), new[] { "Custom" }, "", "");
		lib.Add("ScriptorFrown", Ui.Sprite("ScriptorFrown"), new[] { "Custom" }, "", "");
		GameObject sign = new GameObject("ScriptorSign", typeof(SpriteRenderer), typeof(BoxCollider2D));
		CustomImagePD pd = sign.AddComponent<CustomImagePD>();
		// The sign has two actions and one numeric variable, score, which starts at "5".
		pd.actions = new List<MadAction> { new MadAction("Show Image", new[] { "Custom Images" }), new MadAction("Count", new[] { "From", "To" }) };
		pd.variableNames = new List<string> { "score" };
		pd.variableValues = new List<string> { "5" };
		pd.variableTypes = new List<VariableType> { VariableType.Number };
		// The sign becomes an asset before it is registered under "Props".
		lib.Add("ScriptorSign", Engine.MakeAsset(sign), new[] { "Props" }, "");
	}
}
