/*
 * Builds scene scripts in code, saves them into the project, plays them in the ScenarioRunner and
 * checks the dialog box, the props and the stored variables. Save writes a script whose head node
 * starts at the first given node, and Prop, Say, Ask, If, Act and End build the furniture and
 * nodes it holds, with Act chaining each action to the next index. Play opens the scene from the
 * project screen and lets it run twelve frames. Tests wait a number of frames for timed actions,
 * drive the dialog with Next and the choice arrows, and end by asserting that Engine.exceptions
 * stayed empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ScenarioRunnerTests : GameTest
	{
		// A project "New Project" with "Scene 1", open on the project screen.
		public ScenarioRunnerTests()
		{
			Do("click Create Project", "click New Project/Edit", "click Create Scene");
		}

		/// <summary>
		/// Builds a one-unit prop whose reference name equals its name. Each variable string
		/// "key=value" becomes a dictionary entry, so "Round=3" maps Round to 3. A repeated key
		/// makes ToDictionary throw, and with no variables the field keeps its Furniture default.
		/// </summary>
		static Furniture Prop(string name, params string[] variables)
		{
			Furniture f = new Furniture { name = name, refrenceName = name, size = Vector3.one };
			if (variables.Length > 0) f.variables = variables.Select(v => v.Split('=')).ToDictionary(v => v[0], v => v[1]);
			return f;
		}

		/// <summary>
		/// A dialog line at index that goes on to next. The tests give -1 as next on a script's
		/// last line.
		/// </summary>
		static DialogStateNode Say(int index, int next, string owner, string text)
		{
			return new DialogStateNode { index = index, next = next, owner = owner, content = text };
		}

		// Saves a script into a scene as the scriptor does: the head sticker first, then the nodes, the scene's furniture and custom variables.
		void Save(string scene, List<Furniture> furniture, string custom, params StateNode[] nodes)
		{
			GameControl.instance.sceneName = scene;
			MadScene mad = new MadScene(scene) { background = "Background9", furniture = furniture };
			SceneStates states = new SceneStates(mad);
			// Node 0 is the head: an action on Timer_0 with parameter "0" whose next is the first
			// given node. So nodes must hold at least one node, and nodes[0] runs first whatever
			// its index, as with 7 in the variable test.
			states.dictNodes.Add(0, new ActionStateNode { index = 0, next = nodes[0].index, actionTarget = "Timer_0", pList = new List<string> { "0" } });
			foreach (StateNode n in nodes) states.dictNodes.Add(n.index, n);
			List<Variable> vars = new List<Variable>();
			// Each space-separated "name=value" in custom becomes a Number variable, and empty
			// pieces from extra spaces are skipped, so "s=1 score=4" gives s=1 and score=4.
			foreach (string v in (custom ?? "").Split(' ').Where(v => v != "")) vars.Add(new Variable(v.Split('=')[0], VariableType.Number, v.Split('=')[1]));
			// A null custom saves the scene with no custom variables at all, while an empty string
			// saves an empty list.
			states.customVariables = custom == null ? null : new CustomVariables(vars);
			states.makeJson(scene);
		}

		void Play(string scene = "Scene 1")
		{
			// Clicks the scene's Play on the project screen and gives the runner twelve frames
			// before checking that it is the active scene.
			Do("click " + scene + "/Play", "frames 12");
			Assert.Equal("ScenarioRunner", SceneManager.GetActiveScene().name);
		}

		/// <summary>
		/// Looked up on every access, so it finds the dialog box of whichever play is running.
		/// </summary>
		DialogBox Box { get { return Object.FindObjectOfType<DialogBox>(); } }

		[Fact]
		public void DialogueReplacesVariablesShowsTheSpeakerAndGoesOnWithNext()
		{
			Furniture counter = Prop("RoundCounter(1)", "Round=3");
			// Text refers to this counter by its reference name, so [Counter:Round] reads its
			// Round of 3.
			counter.refrenceName = "Counter";
			Save("Scene 1", new List<Furniture> { Prop("Bob(1)"), counter }, "score=7",
				Say(1, 2, "Bob(1)", "Round [Counter:Round], score [Custom:score]"),
				new DialogStateNode { index = 2, next = -1, owner = null, content = "Who said that?" });
			Play();
			Assert.Contains("Round 3, score 7", Host.Screen());
			// The head sprite comes from the owner's name: Bob(1) shows BobHead.
			Assert.Equal("BobHead", Box.speaker.head.sprite.name);
			Do("click Next");
			Assert.Contains("Who said that?", Host.Screen());
			// Next plays the click sound through GameControl's audio source.
			Assert.Equal("click", GameControl.instance.GetComponent<AudioSource>().played.Last().name);
			// A line with no owner shows the dizzy head.
			Assert.Equal("dizzy", Box.speaker.head.sprite.name);
			// a character whose name has no number finds its head by the whole name
			DialogSpeaker speaker = new GameObject("Speaker").AddComponent<DialogSpeaker>();
			speaker.head = new GameObject("Head").AddComponent<Image>();
			speaker.SetHead(new GameObject("Sam").AddComponent<NPCPD>());
			Assert.Equal("Sam", speaker.head.sprite.name);
			Assert.Empty(Engine.exceptions);
		}

		static ChoiceStateNode Ask(int index, params string[] choices)
		{
			ChoiceStateNode c = new ChoiceStateNode { index = index, choices = new List<IndexAndContent>() };
			foreach (string ch in choices)
			{
				string[] p = ch.Split('|');
				c.choices.Add(new IndexAndContent { index = int.Parse(p[0]), content = p[1], once = p.Length > 2 });
			}
			return c;
		}

		// Turns the shown choice with ">" until it reads text, then takes it with Next.
		void Pick(string text)
		{
			// At most five turns, so a text that never shows fails the assert below instead of
			// looping.
			for (int i = 0; i < 5 && Box.choiceText.text != text; i++) Do("click >");
			Assert.Equal(text, Box.choiceText.text);
			Do("click Next");
		}

		[Fact]
		public void ChoicesAreShuffledTakeTheirBranchAndOnceOnlyChoicesGo()
		{
			// Stay and Left lead back to choice node 1, while Right leads on through the
			// open-response node 5 to Thanks and Bye.
			Save("Scene 1", new List<Furniture>(), "day=2",
				Ask(1, "2|Left|once", "3|Stay [Custom:day]", "4|Right"),
				Say(2, 1, "None", "You went left"), Say(3, 1, "None", "You stayed"), Say(4, 5, "None", "You went right"),
				new ChoiceStateNode { index = 5, next = 6, openResponseHuh = true }, Say(6, 7, "None", "Thanks"), Say(7, -1, "None", "Bye"));
			Play();
			List<string> shown = new List<string>();
			// Choices appear in shuffled order, so three turns collect them all and the check
			// compares them sorted.
			for (int i = 0; i < 3; i++) { shown.Add(Box.choiceText.text); Do("click >"); }
			Assert.Equal(new[] { "Left", "Right", "Stay 2" }, shown.OrderBy(c => c).ToArray());
			Pick("Stay 2");
			Assert.Contains("You stayed", Host.Screen());
			Do("click Next");
			Pick("Left");
			Do("click Next");
			// currentChoices keeps the raw text before [Custom:day] is replaced, and it no longer
			// holds the once-only Left.
			Assert.Equal(new[] { "Right", "Stay [Custom:day]" }, Box.currentChoices.OrderBy(c => c).ToArray());
			Pick("Right");
			Do("click Next");
			// Node 5 is an open response with no listed choices. Its input shows empty and is gone
			// once Next moves on to Thanks.
			Assert.Contains("OpenResponse: <>", Host.Screen());
			Do("type OpenResponse I liked it", "click Next");
			Assert.Contains("Thanks", Host.Screen());
			Assert.DoesNotContain("OpenResponse: <I liked it>", Host.Screen());
			Assert.Empty(Engine.exceptions);
		}

		static IfStateNode If(int index, string left, string sym, string right, int next, int nextF)
		{
			return new IfStateNode { index = index, left = left, sym = sym, right = right, next = next, nextF = nextF };
		}

		[Fact]
		public void IfTakesTheTrueOrFalseBranchOnAVariable()
		{
			foreach (string score in new[] { "7", "3" })
			{
				// Each pass overwrites Scene 1's script: score 7 takes the true branch to High,
				// and score 3 takes the false branch to Low.
				Save("Scene 1", new List<Furniture>(), "score=" + score,
					If(1, "Custom:score", ">", "5", 2, 3), Say(2, -1, "None", "High"), Say(3, -1, "None", "Low"));
				Play();
				Assert.Contains(score == "7" ? "High" : "Low", Host.Screen());
				// Project returns to the project screen so that the next pass can play the resaved
				// scene.
				Do("click Project");
			}
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void VariableNodeEvaluatesTheNewValueAndStoresIt()
		{
			// Runs nodes 7, 1, 2, 3 and 4 in that order. The meter's name becomes Ann, score
			// becomes 4*2+1 = 9, and Round becomes 3+9 = 12. Then score is set plainly to 2, so
			// the line reads Round 12, score 2.
			Save("Scene 1", new List<Furniture> { Prop("RoundCounter(1)", "Round=3"), Prop("GenericMeter(1)", "name=Tank", "value=20", "min=0", "max=100") }, "s=1 score=4",
				new VariableStateNode { index = 7, next = 1, owner = "GenericMeter(1)", displayName = "name", newValue = "Ann", get = false },
				new VariableStateNode { index = 1, next = 2, owner = "Custom", displayName = "score", newValue = "(Custom:score$5$*2+1)", fromVariable = true, get = false },
				new VariableStateNode { index = 2, next = 3, owner = "RoundCounter(1)", displayName = "Round", newValue = "(RoundCounter(1):Round$6$+Custom:score$5$)", fromVariable = true, get = false },
				new VariableStateNode { index = 3, next = 4, owner = "Custom", displayName = "score", newValue = "2", get = false },
				Say(4, -1, "None", "Round [RoundCounter(1):Round], score [Custom:score]"));
			Play();
			Assert.Contains("Round 12, score 2", Host.Screen());
			// The final values are read back from VariableManager and from the counter prop's
			// text.
			Assert.Equal("2", VariableManager.instance.variables["Custom"]["score"].value);
			Assert.Equal("12", Object.FindObjectOfType<RoundCounter>().currentRoundText.text);
			Assert.Equal("Ann", VariableManager.instance.GetVariableValue("GenericMeter(1):name"));
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void IfReadsAPropValueAnActionSet()
		{
			// Set Value makes the meter 35, so the If (35 > 30) takes node 3. Increase then adds
			// 5, giving 40.
			Save("Scene 1", new List<Furniture> { Prop("GenericMeter(1)", "name=Tank", "value=10", "min=0", "max=100") }, "",
				Act(1, "GenericMeter(1)", "Set Value", "35"), If(2, "GenericMeter(1):value", ">", "30", 3, 4),
				Say(3, 5, "None", "Tank [GenericMeter(1):value]"), Say(4, -1, "None", "Low"), Act(5, "GenericMeter(1)", "Increase", "5"), Say(6, -1, "None", "Up"));
			Play();
			// Actions take frames to apply, so the test waits before reading the line.
			Do("frames 30");
			Assert.Contains("Tank 35", Host.Screen());
			Do("click Next", "frames 30");
			Assert.Equal(40f, Placed<GenericMeter>("GenericMeter(1)").meter.value);
			Assert.Empty(Engine.exceptions);
		}

		static ActionStateNode Act(int index, string target, string action, params string[] parameters)
		{
			// Chains each action to the following index, so consecutive Act calls run in order.
			return new ActionStateNode(target, action) { index = index, next = index + 1, pList = parameters.ToList() };
		}

		T Placed<T>(string name) where T : Component
		{
			// Finds a placed prop by name under the Furniture object and returns its component.
			return GameObject.Find("Furniture").transform.Find(name).GetComponent<T>();
		}

		[Fact]
		public void ActionsChangeVariablesAndTexts()
		{
			// Traced with score=1: Math adds 10 to make 11, so the If takes node 3. RNG rolls in
			// its new range, and its max of 7 is doubled to 14. The counter goes from 3 to 3+2 =
			// 5, and the meter is set up as Health with a max of 50 before its 20 rises by 5 to
			// 25.
			Save("Scene 1", new List<Furniture> { Prop("Math(1)"), Prop("RNG(1)", "rand=0", "min=0", "max=100"), Prop("RandNum(1)"),
				Prop("RoundCounter(1)", "Round=3"), Prop("GenericMeter(1)", "name=Meter", "value=20", "min=0", "max=100"), Prop("BudgetManager(1)"),
				Prop("SlideText(1)"), Prop("Podium(1)"), Prop("Player(1)") }, "score=1",
				Act(1, "Math(1)", "Add", "Custom:score", "10"), If(2, "Custom:score", ">", "5", 3, 13),
				Act(3, "RNG(1)", "RandomizeNumber", "1", "7", "0.1"), Act(4, "Math(1)", "Multiply", "RNG(1):max", "2"),
				Act(5, "RandNum(1)", "Random Number", "1", "3"), Act(6, "RoundCounter(1)", "increment", "2"),
				Act(7, "GenericMeter(1)", "Setup", "Health", "0", "50"), Act(8, "GenericMeter(1)", "Increase", "5"),
				Act(9, "BudgetManager(1)", "AdjustBudget", "2000"), Act(10, "SlideText(1)", "Slide", "Round two"),
				Act(11, "Podium(1)", "Player At Podium"), Act(12, "Podium(1)", "Add Score"),
				Say(13, -1, "None", "Roll [RNG(1):rand] of [RNG(1):max], round [RoundCounter(1):Round], health [GenericMeter(1):value]"));
			Play();
			Do("frames 30");
			// The roll is random, so it is read from the RNG's text and only its range is checked.
			string roll = Placed<RNG>("RNG(1)").rightText.text;
			Assert.InRange(int.Parse(roll), 1, 6);
			Assert.Contains("Roll " + roll + " of 14, round 5, health 25", Host.Screen());
			Assert.Equal(11, GameControl.instance.session.GetInt("Custom:score"));
			Assert.Equal("5", Placed<RoundCounter>("RoundCounter(1)").currentRoundText.text);
			GenericMeter meter = Placed<GenericMeter>("GenericMeter(1)");
			Assert.Equal(new object[] { "Health", 25f, 50f }, new object[] { meter.title.text, meter.meter.value, meter.meter.maxValue });
			// Adjusting the budget by 2000 is expected to show $12K.
			Assert.Equal("$12K", Placed<BudgetManager>("BudgetManager(1)").budgetText.text);
			Assert.Equal("Round two", Placed<SlideText>("SlideText(1)").text.text);
			// Add Score takes effect later: the score is still 0 here and is 1 after 42 more
			// frames.
			Assert.Equal(0, Placed<Podium>("Podium(1)").score);
			Do("frames 42");
			Assert.Equal(1, Placed<Podium>("Podium(1)").score);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void RandomizeWithoutParametersRollsInTheStoredRange()
		{
			// The first roll sets the range 3 to 5. The second roll, given no parameters, reuses
			// that stored range, so the final roll is 3 or 4.
			Save("Scene 1", new List<Furniture> { Prop("RNG(1)", "rand=0", "min=0", "max=100") }, "",
				Act(1, "RNG(1)", "RandomizeNumber", "3", "5", "0.1"), Act(2, "RNG(1)", "RandomizeNumber"), Say(3, -1, "None", "Rolled"));
			// Seeding Unity's random generator makes the rolls repeat from run to run.
			Random.InitState(0);
			Play();
			Do("frames 150");
			Assert.Contains("Rolled", Host.Screen());
			Assert.InRange(int.Parse(Placed<RNG>("RNG(1)").rightText.text), 3, 4);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void ActionsShowObjectsPlaySoundsAndMoveCharacters()
		{
			// Registers a one-second clip under Sounds/Bell so that the SoundBox action named Bell
			// finds it.
			Engine.RegisterResource("Sounds/Bell", () => new AudioClip { length = 1f });
			Save("Scene 1", new List<Furniture> { Prop("GUI(1)"), Prop("Bob(1)"), Prop("CustomImage(1)"), Prop("CrisisShelf(1)"),
				Prop("GlobalVoice(1)"), Prop("Player(1)") }, "",
				Act(1, "GUI(1)", "Show", "0"), Act(2, "Bob(1)", "Toggle Visiblility"), Act(3, "CustomImage(1)", "Change Image", "Background9"),
				Act(4, "CrisisShelf(1)", "addFlag"), Act(5, "GlobalVoice(1)", "Ding"), Act(6, "SoundBox", "Bell", "False", "False"),
				Act(7, "Bob(1)", "Turn Around"), Act(8, "Bob(1)", "Move Forward", "1"), Act(9, "Player(1)", "Pick Character"),
				Say(10, -1, "Player(1)", "I am red now"));
			Play();
			// Pick Character waits for the player's choice, and clicking Character 1 makes the
			// player red, so the closing line shows PlayerRed.
			Do("frames 120", "click Character 1");
			Assert.Contains("I am red now", Host.Screen());
			Assert.Equal("PlayerRed", Box.speaker.head.sprite.name);
			Assert.True(Placed<SpriteRenderer>("GUI(1)").enabled);
			SpriteRenderer bob = Placed<SpriteRenderer>("Bob(1)");
			// Bob is hidden by the toggle and flipped by Turn Around, and Move Forward 1 after the
			// turn leaves him at x = -1.
			Assert.Equal(new object[] { false, true, -1f }, new object[] { bob.enabled, bob.flipX, Mathf.Round(bob.transform.position.x) });
			Assert.Equal("Background9", Placed<SpriteRenderer>("CustomImage(1)").sprite.name);
			Assert.True(Placed<Transform>("CrisisShelf(1)").Find("Flag").gameObject.activeSelf);
			Assert.Equal("ding", Placed<AudioSource>("GlobalVoice(1)").played.Single().name);
			Assert.Equal("Bell", Placed<AudioSource>("SoundBox").played.Single().name);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void TimersEndAndHoldTheNextButtonWhileWaiting()
		{
			Save("Scene 1", new List<Furniture> { Prop("Timer(1)"), Prop("WaitTimer(1)", "TimeLeft=0") }, "",
				Act(1, "Timer(1)", "Start Timer", "2"), Say(2, 3, "None", "Time is up"),
				Act(3, "WaitTimer(1)", "Wait", "1"), Say(4, 5, "None", "Waited"), Act(5, "Timer(1)", "Start Timer"), Say(6, -1, "None", "Three seconds"));
			Play();
			// Click returns false while the running timer holds the Next button.
			Assert.False(Host.Click("Next"));
			Do("frames 70");
			Assert.Contains("Time is up", Host.Screen());
			Do("click Next", "frames 10");
			Assert.False(Host.Click("Next"));
			// While the wait runs, TimeLeft counts down below its one second, and VariableManager
			// holds the same value.
			Assert.InRange(float.Parse(Placed<WaitTimerPD>("WaitTimer(1)").variables["TimeLeft"].value), 0f, 0.9f);
			Assert.Equal(Placed<WaitTimerPD>("WaitTimer(1)").variables["TimeLeft"].value, VariableManager.instance.GetVariableValue("WaitTimer(1):TimeLeft"));
			Do("frames 60");
			Assert.Contains("Waited", Host.Screen());
			Assert.True(Host.Click("Next"));
			// a timer given no time runs its own three seconds
			Do("frames 150");
			Assert.Contains("Three seconds", Host.Screen());
			Assert.Empty(Engine.exceptions);
		}

		static EndStateNode End(int index, string nextScript = "None", string transition = "None")
		{
			return new EndStateNode { index = index, nextScript = nextScript, transitionText = transition };
		}

		[Fact]
		public void EndShowsGameEndOrPlaysTheNextScriptWithThePassedVariables()
		{
			Do("click Create Scene");
			// The end node moves on to Scene 2 behind the transition text. Each pair gives a Scene
			// 2 prop variable the value of a Scene 1 custom variable, so Round becomes 4 and the
			// meter's name becomes Ann.
			EndStateNode end = End(2, "Scene 2", "The next day");
			end.AddVariablePair("RoundCounter(1):Round", "Custom:score");
			end.AddVariablePair("GenericMeter(1):name", "Custom:hero");
			Save("Scene 1", new List<Furniture>(), "score=4 hero=Ann", Say(1, 2, "None", "Day one"), end);
			// Scene 2 is saved with null custom variables and ends on a default end node, which
			// shows The End.
			Save("Scene 2", new List<Furniture> { Prop("RoundCounter(1)", "Round=1"), Prop("GenericMeter(1)", "name=Tank", "value=20", "min=0", "max=100") }, null,
				Say(1, 2, "None", "Round [RoundCounter(1):Round] for [GenericMeter(1):name]"), End(2));
			Play();
			Do("click Next", "frames 40");
			Assert.Contains("The next day", Host.Screen());
			Do("frames 100");
			Assert.Contains("Round 4 for Ann", Host.Screen());
			Assert.Equal("4", Object.FindObjectOfType<RoundCounter>().currentRoundText.text);
			// The passed Round is kept as a float under its full variable name.
			Assert.True(GameControl.instance.FloatHasKey("RoundCounter(1):Round"));
			Assert.DoesNotContain("The End", Host.Screen());
			Do("click Next");
			Assert.Contains("The End", Host.Screen());
			// Play Again restarts from Scene 1, and no transition text is shown.
			Do("click Play Again", "frames 12");
			Assert.Contains("Day one", Host.Screen());
			Assert.DoesNotContain("The next day", Host.Screen());
			// a play started from the project or title screen shows no transition an earlier play left
			Do("click Next", "frames 40", "click Project", "click Scene 2/Play", "frames 40");
			// A direct play of Scene 2 uses its own saved values, Round 1 for Tank.
			Assert.Contains("Round 1 for Tank", Host.Screen());
			Assert.DoesNotContain("The next day", Host.Screen());
			Do("click Project", "click Scene 1/Play", "click Next", "frames 40");
			Assert.Contains("The next day", Host.Screen());
			// Making Scene 2 the initial scene and playing the project also starts it with its own
			// values.
			Do("click Project", "pick InitialScene 1", "click Back", "click New Project/Play", "frames 40");
			Assert.Contains("Round 1 for Tank", Host.Screen());
			Assert.DoesNotContain("The next day", Host.Screen());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void RestartSurveyTextSizeMenuAndCharacterManipulation()
		{
			Save("Scene 1", new List<Furniture> { Prop("Bob(1)") }, "", Say(1, 2, "Bob(1)", "Hello"), End(2));
			// Bob(1) may be played by the player character instead.
			string json = System.IO.File.ReadAllText(System.IO.Path.Combine(assets, "NewProjectSystem/00_New Project/01_Scene 1.json"));
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", json.Replace("\"manipulator\": null", "\"manipulator\": {\"characterManipulations\": {\"Bob(1)\": [\"Player\"]}}"));
			// With seed 0 the player character takes Bob's place: Player(1) exists and speaks with
			// PlayerHead.
			Random.InitState(0);
			Play();
			Assert.NotNull(GameObject.Find("Player(1)"));
			Assert.Equal("PlayerHead", Box.speaker.head.sprite.name);
			// Two A+ clicks and one A- click leave the dialog text one step larger, at font size
			// 15.
			Do("click Menu", "click A+", "click A+", "click A-");
			Assert.Equal(15, Box.dialogText.fontSize);
			Do("click Close");
			Assert.DoesNotContain("[A+]", Host.Screen());
			// The End screen offers the survey, and taking it opens the survey address once.
			Do("click Next", "click Take the Survey");
			Assert.Equal("http://surveys.example/s/playtest/", Application.openedURLs.Single());
			// Play Again restarts the script at Hello, without The End.
			Do("click Play Again", "frames 12");
			Assert.Contains("Hello", Host.Screen());
			Assert.DoesNotContain("The End", Host.Screen());
			Assert.Empty(Engine.exceptions);
		}
	}
}
