/*
 * Builds the scenario runner scene in code and catalogs the runner's props and characters into a
 * ResourceLibrary. ScenarioRunner creates objects first and then wires them by assigning fields,
 * so one instance is shared by several components: the furniture holder by the variable manager,
 * save/load instance and scene control; the dizzy sprite by the scene control, dialog box and
 * speaker; the nav control by the save/load instance. Actions turns "Name|Param,Param" strings
 * into action lists, and Prop builds and registers one prefab. CatalogProps adds each prop's extra
 * parts and then makes every collected root an asset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The script the runner scene's SceneControl names in its inspector (JsonFileName); the start's second argument sets it.
	public static string runnerScript = "";

	static void ScenarioRunner()
	{
		// The camera and event system are made before the rest; the buttons built below receive
		// clicks only through an EventSystem in the scene.
		MainCamera();
		Ui.EventSystem();

		// The stage: background, and the furniture holder with the scene's own sound box and math prop.
		GameObject scene = new GameObject("Scene");
		GameObject background = new GameObject("Background", typeof(SpriteRenderer));
		background.transform.SetParent(scene.transform, false);
		GameObject furniture = new GameObject("Furniture");
		furniture.transform.SetParent(scene.transform, false);
		GameObject soundBox = new GameObject("SoundBox", typeof(SpriteRenderer), typeof(SoundBox), typeof(SoundBoxPD));
		// The sound box starts with an empty action list rather than none, and it gets no
		// variables, unlike props built through Prop.
		soundBox.GetComponent<SoundBoxPD>().actions = new List<MadAction>();
		soundBox.AddComponent<GenericObjectActions>().refrenceName = "SoundBox";
		soundBox.transform.SetParent(furniture.transform, false);
		GameObject math = new GameObject("Math", typeof(Math), typeof(MathPD));
		// MathActions builds a fresh list on each call, so this Math object and the catalog's Math
		// prefab never share one list.
		math.GetComponent<MathPD>().actions = MathActions();
		math.AddComponent<GenericObjectActions>().refrenceName = "Math";
		math.transform.SetParent(furniture.transform, false);

		GameObject variables = new GameObject("VariableManager");
		// The manager gets the same furniture holder that the save/load instance and scene control
		// receive just below.
		VariableManager vm = variables.AddComponent<VariableManager>();
		vm.inScriptor = false;
		vm.furnitureHolder = furniture.transform;

		GameObject control = new GameObject("SceneControl");
		// Both components sit on the one SceneControl object, and the ObjectListSimu is added
		// there too.
		SceneSaveLoadInstance ssli = control.AddComponent<SceneSaveLoadInstance>();
		ScriptorSceneControl ssc = control.AddComponent<ScriptorSceneControl>();
		ssli.scene = scene.transform;
		ssli.furnitureHolder = furniture;
		ssli.backgroundGO = background;
		ssli.background = "";
		ssli.sceneStuff = new List<GameObject>();
		ssli.ols = control.AddComponent<ObjectListSimu>();
		ssli.manipulate = true;
		ssc.furnitureHolder = furniture;
		ssc.variableManager = vm;
		// The sprite is loaded once, and the same reference is handed to the dialog box and its
		// speaker below.
		ssc.dizzyHead = Ui.Sprite("dizzy");
		// The script name is copied when the scene is built, so runnerScript must be set before
		// "ScenarioRunner" loads; changing it afterwards leaves this scene control untouched.
		ssc.JsonFileName = runnerScript;

		// The dialogue canvas "DC": the dialog box with its speaker, text, choices and Next, and the end panel.
		GameObject dc = Ui.Canvas("DC");
		ssc.dialogueCanvas = dc;
		GameObject boxGo = Ui.Node("DialogBox", dc.transform);
		DialogBox db = boxGo.AddComponent<DialogBox>();
		// The dialog box refers back to the control object itself, not to the ScriptorSceneControl
		// component on it.
		db.sceneControl = control;
		db.currentChoices = new List<string>();
		db.dizzyHead = ssc.dizzyHead;
		db.dialogPanel = boxGo;
		db.cSpeakBubble = boxGo.AddComponent<CharacterSpeakBubble>();
		db.cSpeakBubble.bubble = Ui.Image("Bubble", boxGo.transform);
		db.cSpeakBubble.speakBubble = Ui.Sprite("speakBubble");
		db.cSpeakBubble.thoughtBubble = Ui.Sprite("thoughtBubble");
		GameObject speakerGo = Ui.Node("Speaker", boxGo.transform);
		db.speaker = speakerGo.AddComponent<DialogSpeaker>();
		db.speaker.dizzy = ssc.dizzyHead;
		db.speaker.headBorder = Ui.Image("HeadBorder", speakerGo.transform);
		db.speaker.head = Ui.Image("Head", speakerGo.transform);
		// speakerHead and speaker.head are the same Image.
		db.speakerHead = db.speaker.head;
		db.dialogText = Ui.Label("DialogText", boxGo.transform);
		db.holder = Ui.Node("Holder", boxGo.transform).transform;
		GameObject choices = Ui.Node("Choices", db.holder);
		ssc.choicesHolder = choices;
		// One Choices node serves as the scene control's choicesHolder and as the dialog box's
		// choicePanel and dialogChoicesPanel; the previous and next buttons are its children, so
		// hiding it hides them too.
		db.choicePanel = choices;
		db.dialogChoicesPanel = choices;
		db.choiceText = Ui.Label("ChoiceText", choices.transform);
		Ui.Button("PreviousChoice", choices.transform, "<", db.PreviousChoice);
		Ui.Button("NextChoice", choices.transform, ">", db.NextChoice);
		choices.SetActive(false);
		db.openResponseInput = Ui.Input("OpenResponse", boxGo.transform);
		// Only the field's GameObject is turned off; the reference on the dialog box stays set.
		db.openResponseInput.gameObject.SetActive(false);
		db.nextButton = Ui.Button("NextButton", boxGo.transform, "Next", db.Next);
		// The end panel is fully built, with its label and its restart and survey buttons, before
		// it is turned off and passed to EndFade along with the dialogue canvas.
		GameObject end = Ui.Node("GameEnd", dc.transform);
		end.AddComponent<Image>();
		Ui.Label("EndText", end.transform, "The End");
		Ui.Button("RestartButton", end.transform, "Play Again", ssc.RestartGame);
		Ui.Button("SurveyButton", end.transform, "Take the Survey", ssc.OpenSurveyLink);
		end.SetActive(false);
		EndFade(dc.transform, end);

		// Loading blocker, the authoring navigation bar, and the settings menu (text size, restart, close).
		GameObject ui = Ui.Canvas("UI");
		ssc.blockerPanel = Ui.Image("Blocker", ui.transform).gameObject;
		GameObject nav = Ui.Node("AuthoringTools", ui.transform);
		ssc.authoringToolsUI = nav;
		SharedNavControl snc = nav.AddComponent<SharedNavControl>();
		// The save/load instance and this nav bar share one SharedNavControl.
		ssli.sharedNav = snc;
		snc.titleText = Ui.Label("Title", nav.transform);
		snc.layoutButton = Ui.Button("LayoutButton", nav.transform, "Layout", snc.layoutHit);
		snc.scriptButton = Ui.Button("ScriptButton", nav.transform, "Script", snc.scriptHit);
		snc.playButton = Ui.Button("PlayButton", nav.transform, "Play", snc.playHit);
		Ui.Button("ProjectButton", nav.transform, "Project", snc.projectHit);
		GameObject menu = Ui.Image("Menu", ui.transform).gameObject;
		SettingsManager settings = menu.AddComponent<SettingsManager>();
		// Only the dialog text and the choice text go to the settings manager; labels such as
		// EndText and the button captions are not in the array.
		settings.texts = new Text[] { db.dialogText, db.choiceText };
		Button menuButton = Ui.Button("MenuButton", ui.transform, "Menu", settings.ToggleMenu);
		// The menu button is a child of the UI canvas, not of Menu, so it stays visible when the
		// menu is turned off below; (450, 330) is its local position within the canvas.
		menuButton.transform.localPosition = new Vector3(450f, 330f, 0f);
		HoverFill(menuButton.transform);
		Ui.Button("BiggerText", menu.transform, "A+", settings.IncreaseTextSize);
		Ui.Button("SmallerText", menu.transform, "A-", settings.DecreaseTextSize);
		// The menu's Restart and the end panel's Play Again both call the same RestartGame.
		Ui.Button("RestartButton", menu.transform, "Restart", ssc.RestartGame);
		Ui.Button("CloseButton", menu.transform, "Close", settings.CloseMenu);
		menu.SetActive(false);

		// Called last, once control and ui hold every component and child wired above.
		RunnerAcross(control, ui);
	}

	static List<MadAction> Actions(params string[] names)
	{
		// Each entry is split on '|': the first part names the action, the second, if any, is
		// split on ',' into its parameters, and any further '|' parts are dropped.
		// "Add|Variable,Amount" gives ("Add", ["Variable", "Amount"]); "Ding" gives ("Ding", []),
		// an action with zero parameters.
		List<MadAction> list = new List<MadAction>();
		foreach (string n in names)
		{
			string[] parts = n.Split('|');
			list.Add(new MadAction(parts[0], parts.Length > 1 ? parts[1].Split(',') : new string[0]));
		}
		return list;
	}

	static List<MadAction> MathActions()
	{
		// Five actions: "Set" takes Variable and Value, and the other four take Variable and
		// Amount.
		return Actions("Add|Variable,Amount", "Subtract|Variable,Amount", "Multiply|Variable,Amount", "Divide|Variable,Amount", "Set|Variable,Value");
	}

	// A prop prefab: a sprite with a collider, its behaviour and detectable-and-playable part, actions and variables.
	static T Prop<T>(ResourceLibrary lib, string id, List<MadAction> actions, params string[] variables) where T : DetectableAndPlayable
	{
		// The object is named by id, and its sprite is looked up by the same id.
		GameObject go = new GameObject(id, typeof(SpriteRenderer), typeof(BoxCollider2D));
		go.GetComponent<SpriteRenderer>().sprite = Ui.Sprite(id);
		T pd = go.AddComponent<T>();
		pd.actions = actions;
		// The three variable lists stay index-aligned, so entry i of names, values and types
		// together describe one variable.
		pd.variableNames = new List<string>();
		pd.variableValues = new List<string>();
		pd.variableTypes = new List<VariableType>();
		foreach (string v in variables)
		{
			// Each variable is written "name=value" and must hold an '='; a second '=' cuts the
			// value there. "max=100" gives name "max", value "100" and type Number, since "100"
			// parses as a float, while "name=Meter" gives type String. float.TryParse here uses
			// the current culture.
			string[] nv = v.Split('=');
			pd.variableNames.Add(nv[0]);
			pd.variableValues.Add(nv[1]);
			float f;
			pd.variableTypes.Add(float.TryParse(nv[1], out f) ? VariableType.Number : VariableType.String);
		}
		// A PlayerPD counts as an NPCPD here, since it is stored as one below, so both characters
		// go under "Characters" and every other prop under "Embrace" and "Prefabs", keyed "prop-"
		// plus the id. The same GameObject is stored, so parts the caller adds afterwards are on
		// it too.
		lib.Add(id, go, go.GetComponent<NPCPD>() != null ? new[] { "Characters" } : new[] { "Embrace", "Prefabs" }, "prop-" + id);
		return pd;
	}

	static TextMesh Mesh(string name, Transform parent, string text)
	{
		// The text mesh becomes a child of parent and keeps its local placement, because SetParent
		// is called with false.
		GameObject go = new GameObject(name, typeof(TextMesh));
		go.transform.SetParent(parent, false);
		go.GetComponent<TextMesh>().text = text;
		return go.GetComponent<TextMesh>();
	}

	static AudioClip Clip(string name)
	{
		// A one-second clip that carries only a name and holds no samples.
		return new AudioClip { name = name, length = 1f };
	}

	// The action props and characters of the ResourceLibrary, as prefabs with their components.
	static void CatalogProps(ResourceLibrary lib)
	{
		// Every prop root is collected here and becomes an asset only at the end, after all its
		// parts are attached.
		List<GameObject> prefabs = new List<GameObject>();
		prefabs.Add(Prop<MathPD>(lib, "Math", MathActions()).gameObject);
		// The last element is the Math prop just added; Math is attached separately because Prop
		// adds only the PD component.
		prefabs[prefabs.Count - 1].AddComponent<Math>();

		// RNG starts with three numeric variables (rand 0, min 0, max 100) and two text meshes
		// that both show "0".
		RNGPD rng = Prop<RNGPD>(lib, "RNG", Actions("RandomizeNumber|Min,Max,Time"), "rand=0", "min=0", "max=100");
		RNG roll = rng.gameObject.AddComponent<RNG>();
		roll.leftText = Mesh("Left", rng.transform, "0");
		roll.rightText = Mesh("Right", rng.transform, "0");
		prefabs.Add(rng.gameObject);

		RandNumPD rand = Prop<RandNumPD>(lib, "RandNum", Actions("Random Number|Min,Max"));
		rand.gameObject.AddComponent<RandNum>();
		prefabs.Add(rand.gameObject);

		// The round counter's variable Round starts at 1, matching the "1" its text mesh shows.
		RoundCounterPD rounds = Prop<RoundCounterPD>(lib, "RoundCounter", Actions("increment|Amount", "decrement|Amount"), "Round=1");
		rounds.gameObject.AddComponent<RoundCounter>().currentRoundText = Mesh("RoundText", rounds.transform, "1");
		prefabs.Add(rounds.gameObject);

		// Four variables: name is a String ("Meter"), while value 20, min 0 and max 100 are
		// Numbers.
		GenericMeterPD meterPd = Prop<GenericMeterPD>(lib, "GenericMeter", Actions("Setup|Name,Min,Max", "Increase|Amount", "Decrease|Amount", "Set Value|Value", "Hide", "Show"), "name=Meter", "value=20", "min=0", "max=100");
		// The meter's Slider and title label are children of the prop, which carries its own
		// Canvas.
		meterPd.canvas = meterPd.gameObject.AddComponent<Canvas>();
		GenericMeter meter = meterPd.gameObject.AddComponent<GenericMeter>();
		meter.meter = Ui.Node("Slider", meterPd.transform).AddComponent<Slider>();
		meter.title = Ui.Label("Title", meterPd.transform);
		prefabs.Add(meterPd.gameObject);

		GUIPD gui = Prop<GUIPD>(lib, "GUI", new List<MadAction>());
		// The GUI prop's renderer list holds only its own sprite renderer.
		gui.renderers = new List<Renderer> { gui.GetComponent<SpriteRenderer>() };
		prefabs.Add(gui.gameObject);

		GlobalVoicePD voice = Prop<GlobalVoicePD>(lib, "GlobalVoice", Actions("Ding", "Buzz", "Applause", "Aw"));
		voice.gameObject.AddComponent<AudioSource>();
		voice.soundDing = Clip("ding");
		voice.soundBuzz = Clip("buzz");
		voice.soundApplause = Clip("applause");
		voice.soundAw = Clip("aw");
		prefabs.Add(voice.gameObject);

		// Like the runner's sound box, this prefab has no actions and no variables.
		SoundBoxPD sound = Prop<SoundBoxPD>(lib, "SoundBox", new List<MadAction>());
		sound.gameObject.AddComponent<SoundBox>();
		prefabs.Add(sound.gameObject);

		TimerPD timer = Prop<TimerPD>(lib, "Timer", Actions("Start Timer|Seconds"));
		timer.gameObject.AddComponent<TimerScript>();
		prefabs.Add(timer.gameObject);

		WaitTimerPD wait = Prop<WaitTimerPD>(lib, "WaitTimer", Actions("Wait|Seconds"), "TimeLeft=0");
		wait.textM = Mesh("TimeText", wait.transform, "0");
		// The canvas is made on its own and then parented to the wait timer, keeping its local
		// placement, so the slider moves with the prop.
		GameObject waitCanvas = Ui.Canvas("Canvas");
		waitCanvas.transform.SetParent(wait.transform, false);
		wait.meter = Ui.Node("Slider", waitCanvas.transform).AddComponent<Slider>();
		prefabs.Add(wait.gameObject);

		SlideTextPD slidePd = Prop<SlideTextPD>(lib, "SlideText", Actions("Slide|Text"));
		SlideText slide = slidePd.gameObject.AddComponent<SlideText>();
		slide.anim = slidePd.gameObject.AddComponent<Animator>();
		GameObject slideCanvas = Ui.Canvas("Canvas");
		slideCanvas.transform.SetParent(slidePd.transform, false);
		slide.text = Ui.Label("SlideText", slideCanvas.transform);
		prefabs.Add(slidePd.gameObject);

		prefabs.Add(Prop<CustomImagePD>(lib, "CustomImage", Actions("Change Image|Custom Images")).gameObject);

		BudgetManagerPD budget = Prop<BudgetManagerPD>(lib, "BudgetManager", Actions("AdjustBudget|Amount"));
		budget.gameObject.AddComponent<BudgetManager>().budgetText = Mesh("BudgetText", budget.transform, "$10K");
		prefabs.Add(budget.gameObject);

		CrisisShelfPD shelf = Prop<CrisisShelfPD>(lib, "CrisisShelf", Actions("addFlag"));
		GameObject flag = new GameObject("Flag", typeof(SpriteRenderer));
		flag.transform.SetParent(shelf.transform, false);
		// The flag stays an inactive child and serves as the shelf's flag prefab.
		flag.SetActive(false);
		shelf.gameObject.AddComponent<CrisisShelf>().flagPrefab = flag;
		prefabs.Add(shelf.gameObject);

		PodiumPD podiumPd = Prop<PodiumPD>(lib, "Podium", Actions("Player At Podium", "Add Score"));
		Podium podium = podiumPd.gameObject.AddComponent<Podium>();
		podium.intervalValue = 1;
		podium.peopleStandRadius = 1f;
		GameObject board = new GameObject("ScoreBoard");
		board.transform.SetParent(podiumPd.transform, false);
		// The score text mesh can be reached only through the ScoreBoard child, because no field
		// points at it.
		Mesh("Score", board.transform, "0");
		prefabs.Add(podiumPd.gameObject);

		// Characters: an NPC and the player, who picks a look from the "Player" sprites; each has a head.
		foreach (string id in new[] { "Bob", "Player" })
		{
			// The array order puts "Player" last, and the PlayerPD result is stored as an NPCPD.
			NPCPD npc = id == "Player" ? Prop<PlayerPD>(lib, id, new List<MadAction>()) : Prop<NPCPD>(lib, id, new List<MadAction>());
			npc.gameObject.AddComponent<CharacterControlScript>();
			npc.cms = npc.gameObject.AddComponent<CharacterMoveScript>();
			// Each character also gets a head sprite under "Heads", keyed "head-" plus the id.
			lib.Add(id, Ui.Sprite(id + "Head"), new[] { "Heads" }, "head-" + id, "");
			prefabs.Add(npc.gameObject);
		}
		// This depends on the loop's order: the last prefab is the player, so reordering the ids
		// would make GetComponent return null here and the next lines fail.
		PlayerPD player = prefabs[prefabs.Count - 1].GetComponent<PlayerPD>();
		GameObject select = Ui.Canvas("CharacterSelect");
		select.transform.SetParent(player.transform, false);
		// The cast requires the canvas root's transform to be a RectTransform.
		player.characterSelectPanel = (RectTransform)select.transform;
		select.SetActive(false);
		// The two looks are registered under "Player", the category the player picks from.
		lib.Add("PlayerBlue", Ui.Sprite("PlayerBlue"), new[] { "Player" }, "player-blue", "");
		lib.Add("PlayerRed", Ui.Sprite("PlayerRed"), new[] { "Player" }, "player-red", "");

		// Each prefab becomes an asset only now, once all its parts and registrations are done.
		foreach (GameObject go in prefabs) Engine.MakeAsset(go);
	}
}
