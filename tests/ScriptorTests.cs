/*
 * Drives the scriptor's sticker board through simulated mouse input and direct calls on UI
 * controls, then checks sticker objects, their state nodes, link lines and the saved JSON. The
 * constructor creates a project with two scenes, overwrites both scenes' saved data with the
 * Layout JSON, and opens Scene 1's script. The helpers build on each other: Mouse, Down and Up set
 * input and step frames; Create drags a creator from the left panel; Dialog, Choice, Action, If
 * and End fill a new sticker through its controls. Reopen leaves and reopens the script, so a test
 * can compare state across a save and a load, and Snapshot turns every sticker and line into
 * sorted text for that comparison.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	// The scriptor of "Scene 1", whose layout holds the character Ann and the sign Sign (variable score = 7);
	// "Scene 2" has a custom variable lives. Stickers are made and linked with the mouse as a person does.
	public class ScriptorTests : GameTest
	{
		/// <summary>
		/// The literal "variables":[] appears once, inside customVariables, because the furniture
		/// entries hold null and an object; that is why Scene 2's Replace touches only the custom
		/// list.
		/// </summary>
		const string Layout = "{\"dictNodes\":{},\"scene\":{\"name\":\"Scene 1\",\"pos\":{\"x\":0.0,\"y\":0.0,\"z\":0.0},\"uid\":0,\"background\":\"Background9\",\"furniture\":["
			+ "{\"uid\":0,\"name\":\"ScriptorAnn(1)\",\"pos\":{\"x\":0.0,\"y\":0.0,\"z\":0.0},\"size\":{\"x\":1.0,\"y\":1.0,\"z\":1.0},\"refrenceName\":\"Ann\",\"variables\":null},"
			+ "{\"uid\":1,\"name\":\"ScriptorSign(0)\",\"pos\":{\"x\":2.0,\"y\":0.0,\"z\":0.0},\"size\":{\"x\":1.0,\"y\":1.0,\"z\":1.0},\"refrenceName\":\"Sign\",\"variables\":{\"score\":\"7\"}}"
			+ "]},\"customVariables\":{\"variables\":[]},\"started\":false,\"startedVari\":false}";

		public ScriptorTests()
		{
			// The two Create Scene clicks give Scene 1 and Scene 2; the end sticker later offers
			// Scene 2 as its only script besides None.
			Do("click Create Project", "click New Project/Edit", "click Create Scene", "click Create Scene");
			// Both scenes' data is written before the script opens, so the sticker dropdowns are
			// filled from this layout.
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Layout);
			SaveToPrefs.changeSceneJSON("New Project", "Scene 2", Layout.Replace("Scene 1", "Scene 2").Replace("\"variables\":[]", "\"variables\":[{\"name\":\"lives\",\"type\":0,\"value\":\"3\"}]"));
			Do("click Scene 1/Script", "frames 5");
		}

		// ---- the mouse: screen pixels, the board under an orthographic camera ----
		static void Mouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); Host.Frames(1); }
		/// <summary>
		/// Starts from a world position and converts it through the main camera, so a sticker part
		/// can be pointed at wherever the board has been panned or zoomed.
		/// </summary>
		static void Mouse(GameObject go) { Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position); Mouse(p.x, p.y); }
		static void Down() { Input.SetMouseButton(0, true); Host.Frames(1); }
		static void Up() { Input.SetMouseButton(0, false); Host.Frames(2); }
		/// <summary>
		/// The mouse first sits at (400, 400) for 8 frames before it goes to the target, so every
		/// drag includes a move away from its start even when the target is close; 12 frames follow
		/// the release.
		/// </summary>
		static void Release(float x, float y) { Mouse(400f, 400f); Host.Frames(8); Mouse(x, y); Up(); Host.Frames(12); }
		static void Drag(GameObject from, float x, float y) { Mouse(from); Down(); Release(x, y); }
		static void Drag(GameObject from, GameObject to) { Vector3 p = Camera.main.WorldToScreenPoint(to.transform.position); Drag(from, p.x, p.y); }
		/// <summary>
		/// Two press-and-release pairs at one spot, then 20 frames for the result to appear.
		/// </summary>
		static void DoubleClick(GameObject go) { Mouse(go); Down(); Up(); Down(); Up(); Host.Frames(20); }

		static StickerManager SM { get { return StickerManager.instance; } }
		static VariableManager VM { get { return ScriptorControl.instance.variableManager; } }
		static GameObject Part(GameObject go, string name) { return go.transform.FindInAllChildren(name).gameObject; }
		static T Part<T>(GameObject go, string name) { return Part(go, name).GetComponent<T>(); }
		/// <summary>
		/// Casts the sticker's node to the expected type; the cast throws if the sticker holds
		/// another node type.
		/// </summary>
		static T State<T>(GameObject go) where T : StateNode { return (T)go.GetComponent<DraggableSticker>().state; }
		static string[] Options(Dropdown d) { return d.options.Select(o => o.text).ToArray(); }
		/// <summary>
		/// Imitates a finished edit: the field is selected, its text set, onEndEdit raised with
		/// that text, and then two frames pass.
		/// </summary>
		static void Type(InputField f, string text) { f.Select(); f.text = text; f.onEndEdit.Invoke(text); Host.Frames(2); }
		/// <summary>
		/// Options are matched by their exact label text.
		/// </summary>
		static void Pick(Dropdown d, string option) { d.value = Options(d).ToList().IndexOf(option); Host.Frames(2); }
		static void Press(GameObject go, string button) { Part<Button>(go, button).onClick.Invoke(); Host.Frames(2); }
		/// <summary>
		/// Lines without a target are left out of the count.
		/// </summary>
		static List<Line> Lines() { return Object.FindObjectsOfType<Line>().Where(l => l.target != null).ToList(); }
		/// <summary>
		/// Links store target indices rather than objects, so the tests compare parts through the
		/// index of the sticker that owns them.
		/// </summary>
		static int Index(GameObject part) { return part.GetComponentInParent<DraggableSticker>().state.index; }

		// A sticker creator on the left panel dragged onto the board: 0 dialog, 1 choice, 2 action, 3 if, 4 end.
		static GameObject Create(int kind, float x, float y)
		{
			// Creators are stacked 60 pixels apart from y 700 at x 75; for example, kind 2, the
			// action, is pressed at (75, 580). The new sticker is taken as the last one in
			// SM.stickers.
			Mouse(75f, 700f - 60f * kind); Down(); Release(x, y);
			return SM.stickers.Last();
		}

		static void Reopen() { Do("click Project", "frames 3", "click Scene 1/Script", "frames 10"); }

		static SceneStates Saved()
		{
			// Reads the single file starting with 01_ (Scene 1's) in the 00_New Project folder;
			// Single throws unless there is exactly one. The file is then deserialized as
			// SceneSavedStates and converted to SceneStates.
			string file = Directory.GetFiles(Path.Combine(Application.streamingAssetsPath, "NewProjectSystem", "00_New Project"), "01_*.json").Single();
			return JsonConvert.DeserializeObject<SceneSavedStates>(File.ReadAllText(file)).ToSceneStates();
		}

		// ---- stickers filled in as a person does ----
		static GameObject Dialog(float x, float y)
		{
			GameObject d = Create(0, x, y);
			Pick(Part<Dropdown>(d, "Speaker"), "Ann");
			Type(Part<InputField>(d, "DialogText"), "Hello there");
			// Setting isOn raises the toggle's event, so the node's speaking flag changes without
			// a click.
			Part<Toggle>(d, "Thinking").isOn = true;
			Type(Part<InputField>(d, "NameInputField"), "Greeting");
			return d;
		}

		static GameObject Choice(float x, float y)
		{
			GameObject c = Create(1, x, y);
			Type(Part<InputField>(c, "ChoiceText"), "Yes");
			// AddChoice appends the second row, choices[1], which is filled with No and marked
			// once.
			Press(c, "AddChoice");
			Transform row = c.GetComponent<ChoiceSticker>().choices[1];
			Type(row.GetComponentInChildren<InputField>(), "No");
			row.GetComponentInChildren<Toggle>().isOn = true;
			return c;
		}

		static GameObject Action(float x, float y)
		{
			GameObject a = Create(2, x, y);
			// The target is picked first because the Action options depend on it; the action test
			// shows Sign's list.
			Pick(Part<Dropdown>(a, "Target"), "Sign");
			Pick(Part<Dropdown>(a, "Action"), "Count");
			Type(Part<InputField>(a, "Param1"), "1");
			Type(Part<InputField>(a, "Param2"), "3");
			return a;
		}

		static GameObject If(float x, float y)
		{
			GameObject i = Create(3, x, y);
			// Sign:score names Sign's score variable in owner:variable form.
			Type(Part<InputField>(i, "Left"), "Sign:score");
			Pick(Part<Dropdown>(i, "Symbol"), ">");
			Type(Part<InputField>(i, "Right"), "3");
			return i;
		}

		static GameObject End(float x, float y)
		{
			GameObject e = Create(4, x, y);
			Pick(Part<Dropdown>(e, "NextScript"), "Scene 2");
			Type(Part<InputField>(e, "TransitionText"), "Later that day");
			return e;
		}

		// A variable of Sign from the variables panel, dragged onto the board.
		static GameObject WorldVariable(float x, float y)
		{
			// Setting the owner dropdown to Sign lists Sign's variables; the first entry with a
			// VisualVariable is dragged out, and the variables test reads it back as score.
			Pick(VM.GetComponentInChildren<Dropdown>(), "Sign");
			Vector3 p = VM.visualVariables.First(g => g.GetComponent<VisualVariable>() != null).transform.position;
			Mouse(p.x, p.y); Down(); Release(x, y);
			return SM.stickers.Last();
		}

		[Fact]
		public void CreatesEachKindOfStickerByDragOrPopup()
		{
			GameObject[] made = { Create(0, 300, 500), Create(1, 600, 500), Create(2, 300, 250), Create(3, 600, 250), Create(4, 450, 100) };
			// Each creator position makes its own node type.
			Assert.Equal(new[] { "dialogue", "choice", "action", "if", "end" }, made.Select(g => g.GetComponent<DraggableSticker>().state.type).ToArray());
			// Six distinct indices: the five new stickers plus the head sticker already on the
			// board.
			Assert.Equal(6, SM.stickers.Select(g => g.GetComponent<DraggableSticker>().state.index).Distinct().Count());
			Assert.All(made, g => Assert.Equal(ScriptorControl.instance.stickerParent.transform, g.transform.parent));
			// a double click on the board, the mouse slipping a pixel before it goes up, opens the popup; its dialogue zone makes a dialog sticker there
			Mouse(760, 380); Down(); Up(); Down(); Mouse(761, 380); Up();
			Image popup = PopupStickerManager.instance.GetComponent<Image>();
			Assert.True(popup.enabled);
			Host.Frames(60);
			// The popup's dialogue zone sits 47 pixels right of and 65 below the double click; the
			// 60 frames before this click let the popup appear first.
			Mouse(760 + 47, 380 - 65); Down(); Up();
			Assert.False(popup.enabled);
			Assert.Equal("dialogue", SM.stickers.Last().GetComponent<DraggableSticker>().state.type);
			// Seven stickers: the head, the five created earlier, and the one made from the popup.
			Assert.Equal(7, SM.stickers.Count);
			// one let go over the left panel is not kept
			Create(2, 100, 500);
			Assert.Equal(7, SM.stickers.Count);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void DialogStickerSpeakerTextAndThinking()
		{
			GameObject d = Create(0, 400, 400);
			// The speaker list holds None and Ann; Sign is not offered.
			Assert.Equal(new[] { "None", "Ann" }, Options(Part<Dropdown>(d, "Speaker")));
			Assert.Contains("Speaking", Host.Screen());
			Dialog(400, 400);
			DialogStateNode node = State<DialogStateNode>(SM.stickers.Last());
			Assert.Equal(new[] { "Greeting", "Ann", "Hello there" }, new[] { node.name, node.owner, node.content });
			// Thinking on leaves speaking false, and the sticker's label switches from Speaking to
			// Thinking.
			Assert.False(node.speaking);
			Assert.Contains("Thinking", Host.Screen());
		}

		[Fact]
		public void ChoiceStickerRowsOnceAndOpenResponse()
		{
			GameObject c = Choice(400, 400);
			ChoiceSticker cs = c.GetComponent<ChoiceSticker>();
			ChoiceStateNode node = State<ChoiceStateNode>(c);
			Press(c, "AddChoice");
			// A new row starts with empty text and once off.
			Assert.Equal("", cs.choices[2].GetComponentInChildren<InputField>().text);
			Assert.False(cs.choices[2].GetComponentInChildren<Toggle>().isOn);
			// RemoveChoice drops the last row, and the node keeps the first two rows with their
			// once flags.
			Press(c, "RemoveChoice");
			Assert.Equal(2, cs.choices.Count);
			Assert.Equal(new[] { "Yes:False", "No:True" }, node.choices.Select(x => x.content + ":" + x.once).ToArray());
			// a row added after one was removed is the node's next choice; a comma in its text comes back
			Press(c, "AddChoice");
			Type(cs.choices[2].GetComponentInChildren<InputField>(), "Maybe, later");
			Assert.Equal("Maybe, later", node.choices[2].content);
			// The two toggles set openResponseHuh to true and then to false.
			cs.openResponseToggle.isOn = true;
			Assert.True(node.openResponseHuh);
			cs.closedResponseToggle.isOn = true;
			Assert.False(node.openResponseHuh);
			// an open response not yet linked reopens
			cs.openResponseToggle.isOn = true;
			// After the reload, the three choices are read back from the save in their order.
			Reopen();
			Assert.Equal(new[] { "Yes", "No", "Maybe, later" }, State<ChoiceStateNode>(SM.stickers.Last()).choices.Select(x => x.content).ToArray());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void ActionStickerTargetActionAndParameters()
		{
			GameObject a = Create(2, 400, 350);
			Assert.Contains("Sign", Options(Part<Dropdown>(a, "Target")));
			Pick(Part<Dropdown>(a, "Target"), "Sign");
			// For Sign the list is None plus three actions, with the spelling exactly as shown.
			Assert.Equal(new[] { "None", "Show Image", "Count", "Toggle Visiblility" }, Options(Part<Dropdown>(a, "Action")));
			Pick(Part<Dropdown>(a, "Action"), "Count");
			// Count shows a second parameter labelled To and hides the third.
			Assert.True(Part(a, "Param2").activeSelf);
			Assert.False(Part(a, "Param3").activeSelf);
			Assert.Equal("To", Part(a, "Param2").GetComponentInChildren<Text>().text);
			Type(Part<InputField>(a, "Param1"), "1");
			Type(Part<InputField>(a, "Param2"), "3");
			ActionStateNode node = State<ActionStateNode>(a);
			// pList has three entries and the third is empty, so joining 1, 3 and an empty string
			// gives 1,3,.
			Assert.Equal("Sign Count 1,3,", node.actionTarget + " " + node.actionName + " " + string.Join(",", node.pList));
			// Show Image shows an image dropdown, and the picked name is stored in pList[0].
			Pick(Part<Dropdown>(a, "Action"), "Show Image");
			Dropdown images = Part<Dropdown>(a, "CustomImage");
			Assert.True(images.gameObject.activeSelf);
			Assert.Equal(new[] { "transparent", "Arrow", "Star", "ScriptorSmile", "ScriptorFrown" }, Options(images));
			Pick(images, "ScriptorFrown");
			Assert.Equal("Show Image ScriptorFrown", node.actionName + " " + node.pList[0]);
			// the action every placed object has comes back with the script
			Pick(Part<Dropdown>(a, "Action"), "Toggle Visiblility");
			// After the reload, pList still starts with the earlier image name, keeps 3, 4 whole
			// with its comma, and ends with an empty third entry: ScriptorFrown|3, 4|.
			Type(Part<InputField>(a, "Param2"), "3, 4");
			Reopen();
			Assert.Equal("Toggle Visiblility", Part<Dropdown>(SM.stickers.Last(), "Action").captionText.text);
			Assert.Equal("ScriptorFrown|3, 4|", string.Join("|", State<ActionStateNode>(SM.stickers.Last()).pList));
		}

		[Fact]
		public void IfStickerLeftOperatorRight()
		{
			IfStateNode node = State<IfStateNode>(If(400, 350));
			Assert.Equal("Sign:score > 3", node.left + " " + node.sym + " " + node.right);
			// a symbol kept as its short code is compared too
			IfStateNode coded = new IfStateNode { left = "5", right = "3" };
			coded.setSym("<");
			Assert.False(coded.isTrue(new Dictionary<string, string>()));
		}

		[Fact]
		public void EndStickerNextScriptTransitionAndVariablePairs()
		{
			GameObject e = Create(4, 400, 350);
			Assert.Equal(new[] { "None", "Scene 2" }, Options(Part<Dropdown>(e, "NextScript")));
			Assert.Contains("End Script", Host.Screen());
			End(400, 350);
			e = SM.stickers.Last();
			Press(e, "AddPair");
			// The left list offers only this script's Sign:score, while the right list adds Scene
			// 2's custom lives.
			Assert.Equal(new[] { "None", "Sign:score" }, Options(Part<Dropdown>(e, "LeftSideVariableDropdown")));
			Assert.Equal(new[] { "None", "Sign:score", "Custom:lives" }, Options(Part<Dropdown>(e, "RightSideVariableDropdown")));
			Pick(Part<Dropdown>(e, "LeftSideVariableDropdown"), "Sign:score");
			Pick(Part<Dropdown>(e, "RightSideVariableDropdown"), "Custom:lives");
			Host.Frames(5);
			EndStateNode node = State<EndStateNode>(e);
			// The pair is stored as a dictionary entry from Sign:score to Custom:lives.
			Assert.Equal("Scene 2|Later that day|Sign:score=Custom:lives", node.nextScript + "|" + node.transitionText + "|" + string.Join(",", node.variablePairs.Select(p => p.Key + "=" + p.Value)));
			Assert.Contains("Go to script:", Host.Screen());
			Vector3 at = e.transform.position;
			// the pair, keyed by this script's variable that the end node reads, comes back into its row
			Reopen();
			e = SM.stickers.Last();
			Host.Frames(5);
			Assert.Equal("Sign:score", Part<Dropdown>(e, "LeftSideVariableDropdown").captionText.text);
			Assert.Equal("Custom:lives", Part<Dropdown>(e, "RightSideVariableDropdown").captionText.text);
			Assert.Equal("Custom:lives", State<EndStateNode>(e).variablePairs["Sign:score"]);
			// The sticker comes back at its saved height, checked to three decimals.
			Assert.Equal(at.y, e.transform.position.y, 3);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void ConnectsAndDisconnectsStickers()
		{
			GameObject d = Create(0, 300, 480), i = Create(3, 600, 300), e = Create(4, 350, 120);
			// A link is made by dragging an output node onto a sticker: head to dialog, dialog to
			// if, the if's Then to the end sticker, and its Else back to the dialog.
			Drag(Part(SM.headSticker, "OutputNode"), d);
			Drag(Part(d, "OutputNode"), i);
			Drag(Part(i, "OutputNodeThen"), e);
			Drag(Part(i, "OutputNodeElse"), d);
			// next holds the target index of the normal or Then link, and nextF the target of the
			// Else link.
			Assert.Equal(new[] { Index(d), Index(i), Index(e), Index(d) }, new[] { SM.headSticker.GetComponent<DraggableSticker>().state.next, State<StateNode>(d).next, State<StateNode>(i).next, State<IfStateNode>(i).nextF });
			Assert.Equal(4, Lines().Count);
			// a double click on a line removes it and the link it stood for
			DoubleClick(Lines().First(l => l.source.name == "OutputNodeElse").transform.GetChild(0).gameObject);
			// This picks the line that ends at the if, which is the dialog's link into it.
			DoubleClick(Lines().First(l => Index(l.target) == Index(i)).transform.GetChild(0).gameObject);
			Assert.Equal(2, Lines().Count);
			// -1 marks a node with no link.
			Assert.Equal(-1, State<StateNode>(d).next);
			Assert.Equal(-1, State<IfStateNode>(i).nextF);
			Mouse(100, 100); Down(); Up();
			// a line let go on the board opens the popup; the sticker picked there is linked at once, as the node it came from
			Host.Frames(20);
			// Releasing Else at (650, 520) opens the popup there; its choice zone is 76 pixels
			// right and 25 up.
			Drag(Part(i, "OutputNodeElse"), 650, 520);
			Host.Frames(60);
			Mouse(650 + 76, 520 + 25); Down(); Up();
			GameObject c = SM.stickers.Last();
			Assert.Equal("choice", State<StateNode>(c).type);
			// The new choice sticker fills nextF, and the Then link to the end sticker is
			// unchanged.
			Assert.Equal(Index(c) + " " + Index(e), State<IfStateNode>(i).nextF + " " + State<IfStateNode>(i).next);
			// The expected links are written as source>target indices and sorted as strings; the
			// head sticker has index 0.
			string[] kept = { "0>" + Index(d), Index(i) + ">" + Index(e), Index(i) + ">" + Index(c) };
			Reopen();
			Assert.Equal(kept, Lines().Select(l => Index(l.source) + ">" + Index(l.target)).OrderBy(s => s).ToArray());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void SelectsDragsCopiesAndDeletesStickers()
		{
			GameObject d = Create(0, 300, 480), i = If(600, 300);
			Drag(Part(d, "OutputNode"), i);
			Drag(Part(i, "OutputNodeThen"), d);
			// pressing the title strip shows the focus margin until the mouse goes up
			Mouse(Part(d, "StickerUI")); Down();
			Assert.NotNull(d.transform.Find("Margin"));
			Assert.NotNull(d.transform.Find("StickerUI/PopupMargin"));
			Up(); Host.Frames(1);
			Assert.Null(d.transform.Find("Margin"));
			Drag(d, 250, 520);
			// Positions are saved in world units, so the expected point is the drop pixel (250,
			// 520) converted through the camera.
			Vector3 moved = Camera.main.ScreenToWorldPoint(new Vector3(250, 520, 0));
			Assert.Equal(moved.x, State<StateNode>(d).posX, 3);
			Assert.Equal(moved.y, State<StateNode>(d).posY, 3);
			// 'v' while holding a sticker copies it: its own node and index, no links of the original
			Mouse(i); Down(); Host.Key(KeyCode.V); Up();
			GameObject copy = SM.stickers.Last();
			IfStateNode original = State<IfStateNode>(i), twin = State<IfStateNode>(copy);
			Assert.NotSame(original, twin);
			Assert.NotEqual(original.index, twin.index);
			// The copy keeps the if's fields, but its next is -1.
			Assert.Equal("Sign:score > 3 -1", twin.left + " " + twin.sym + " " + twin.right + " " + twin.next);
			Assert.Equal(Index(d), original.next);
			// the X mark deletes the original with its lines
			Host.Frames(20);
			Mouse(Part(i, "XMark")); Down(); Up();
			Assert.DoesNotContain(i, SM.stickers);
			// Deleting the if removes both lines that touched it and resets the dialog's next to
			// -1.
			Assert.Empty(Lines());
			Assert.Equal(-1, State<StateNode>(d).next);
			Reopen();
			// After the reload the board holds the head, the dialog and the copy, whose type is
			// if.
			Assert.Equal(new[] { "head", "dialogue", "if" }, SM.stickers.Select(g => g.GetComponent<DraggableSticker>().isHead ? "head" : g.GetComponent<DraggableSticker>().state.type).ToArray());
			Assert.Empty(Lines());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void VariablesOwnersWorldVariablesLinesAndMath()
		{
			GameObject i = Create(3, 300, 250), a = Create(2, 300, 520);
			Pick(Part<Dropdown>(a, "Target"), "Sign");
			Pick(Part<Dropdown>(a, "Action"), "Count");
			// The owner list holds All, Custom and Sign; Ann, whose variables are null, is absent.
			Assert.Equal(new[] { "All", "Custom", "Sign" }, Options(VM.GetComponentInChildren<Dropdown>()));
			GameObject v = WorldVariable(600, 450);
			// Value <7> shows Sign's score from the layout.
			Assert.Contains("Value: <7>", Host.Screen());
			VariableStateNode get = State<VariableStateNode>(v);
			Assert.Equal("Sign score 7", get.owner + " " + get.displayName + " " + get.newValue);
			// A get link is written as owner:variable followed by the variable sticker's index
			// between dollar signs; for example, Sign:score$9$ if that index were 9.
			string equation = "Sign:score$" + get.index + "$";
			// get lines into the if's left side and the action's first parameter
			Drag(v.GetComponent<VisualVariable>().getNode.gameObject, i.GetComponent<IfContentInput>().leftInput.gameObject);
			Drag(v.GetComponent<VisualVariable>().getNode.gameObject, Part(a, "Param1Node"));
			Assert.Equal(equation, State<IfStateNode>(i).left);
			Assert.Equal(equation, State<ActionStateNode>(a).pList[0]);
			// a line let go on the board offers the math operations; Add makes a math sticker fed by the variable
			Drag(v.GetComponent<VisualVariable>().getNode.gameObject, 650, 200);
			Assert.True(VM.mathDropdown.gameObject.activeSelf);
			Pick(VM.mathDropdown.GetComponent<Dropdown>(), "Add");
			GameObject m = SM.stickers.Last();
			Assert.False(VM.mathDropdown.gameObject.activeSelf);
			Type(m.GetComponent<MathFunction>().field2, "2");
			// Equation puts both inputs and the operator in parentheses: (Sign:score$n$+2).
			Assert.Equal("(" + equation + "+2)", State<MathStateNode>(m).Equation());
			// a set line from the math sticker into a second variable, kept current when the math changes
			GameObject set = WorldVariable(500, 620);
			// Dragging the math sticker's output onto the second variable's set node feeds it from
			// the math, so newValue holds the equation, get is false and fromVariable is true.
			Drag(m.GetComponent<MathFunction>().get.gameObject, set.GetComponent<VisualVariable>().setNode.gameObject);
			// Changing field2 to 3 updates the set variable's newValue at once.
			Type(m.GetComponent<MathFunction>().field2, "3");
			VariableStateNode setState = State<VariableStateNode>(set);
			Assert.Equal("(" + equation + "+3) False True", setState.newValue + " " + setState.get + " " + setState.fromVariable);
			// Four variable lines: get lines into the if and the action, one into the math
			// sticker, and the line from the math sticker to the set node.
			Assert.Equal(4, VM.variableLines.Count);
			Reopen();
			// The lines come back after the reload with the same end-point names; they are sorted
			// as source>target names so the stored order does not matter.
			Assert.Equal(new[] { "Get>SetNode", "GetNode>LeftNode", "GetNode>Param1Node", "GetNode>Set1" }, VM.variableLines.Values.Select(n => n[0].name + ">" + n[1].name).OrderBy(s => s).ToArray());
			Assert.Equal("(" + equation + "+3)", State<VariableStateNode>(SM.stickers.Last()).newValue);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void CustomVariableIsSavedWithTheScript()
		{
			Create(4, 400, 300);
			Do("type VariableName lives", "pick VariableType 0", "type VariableValue 3", "click Create Variable");
			// VariableType option 1 makes hero a string, which the saved type below confirms as
			// VariableType.String.
			Do("type VariableName hero", "pick VariableType 1", "type VariableValue Ann", "click Create Variable");
			Pick(VM.GetComponentInChildren<Dropdown>(), "Custom");
			Assert.Contains("lives", Host.Screen());
			Assert.Contains("Value: <Ann>", Host.Screen());
			Reopen();
			// The saved custom variables keep the order in which they were created.
			Assert.Equal("lives=3 hero=Ann", string.Join(" ", Saved().customVariables.variables.Select(x => x.name + "=" + x.value)));
			Assert.Equal(VariableType.String, Saved().customVariables.GetVariable("hero").type);
			// GetVariableValue takes a Custom:name key.
			Assert.Equal("3", VM.GetVariableValue("Custom:lives"));
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void CharacterManipulationIsSaved()
		{
			// Option 1 of NewCharacter picks ScriptorBob, which is what the saved manipulator maps
			// ScriptorAnn(1) to; initialDropdown lists only the layout's character.
			Do("click Add Manipulation", "pick NewCharacter 1", "click Save Manipulations");
			Assert.Equal(new[] { "ScriptorAnn(1)" }, Options(Object.FindObjectOfType<ManipulationInput>().initialDropdown));
			Assert.Equal("ScriptorAnn(1):ScriptorBob", string.Join(";", Saved().manipulator.characterManipulations.Select(p => p.Key + ":" + string.Join(",", p.Value))));
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void BoardZoomsPansAndMovesToTheHeadSticker()
		{
			Camera cam = Camera.main;
			Slider slider = cam.GetComponent<CameraZoom>().zoomSlider;
			// A full positive wheel held for 30 frames zooms in to 2.5 and the slider follows; a
			// full negative wheel for 300 frames ends at 15; setting the slider to 5 sets the size
			// directly.
			Input.SetAxis("Mouse ScrollWheel", 1f); Host.Frames(30); Input.SetAxis("Mouse ScrollWheel", 0f);
			Assert.Equal(2.5f, cam.orthographicSize, 3);
			Assert.Equal(2.5f, slider.value, 3);
			Input.SetAxis("Mouse ScrollWheel", -1f); Host.Frames(300); Input.SetAxis("Mouse ScrollWheel", 0f);
			Assert.Equal(15f, cam.orthographicSize);
			slider.value = 5f;
			Assert.Equal(5f, cam.orthographicSize);
			// dragging the empty board moves it with the mouse
			Host.Frames(20);
			// Dragging the empty board from (500, 300) to (400, 250) moves the camera 100 and 50
			// pixels the other way; at 76.8 pixels per unit that is about 1.302 and 0.651.
			Mouse(500, 300); Down(); Mouse(400, 250); Up();
			Assert.Equal(100f / 76.8f, cam.transform.position.x, 3);
			Assert.Equal(50f / 76.8f, cam.transform.position.y, 3);
			// Holding Horizontal at 1 for 10 frames pans 2 units right.
			Input.SetAxis("Horizontal", 1f); Host.Frames(10); Input.SetAxis("Horizontal", 0f);
			Assert.Equal(100f / 76.8f + 2f, cam.transform.position.x, 3);
			// Go to Start centres the camera exactly on the head sticker within 45 frames.
			Do("click Go to Start", "frames 45");
			Assert.Equal(SM.headSticker.transform.position.x, cam.transform.position.x);
			Assert.Equal(SM.headSticker.transform.position.y, cam.transform.position.y);
		}

		[Fact]
		public void InputLinesReachThePopupTogglesFieldsWheelAndKeys()
		{
			// a double click held as a person does opens the popup; its choice zone makes a choice sticker
			Do("mouse 600 400", "press", "release", "press", "release", "frames 60", "mouse 676 425", "press", "release");
			ChoiceStateNode node = State<ChoiceStateNode>(SM.stickers.Last());
			// the second row's field beside the first's text, its once toggle beside its own text
			Do("type ChoiceText Yes", "click +", "type Yes/ChoiceText No", "click No/Once", "click OpenResponse", "click OpenResponse");
			Assert.Equal(new[] { "Yes:False", "No:True" }, node.choices.Select(x => x.content + ":" + x.once).ToArray());
			Assert.True(node.openResponseHuh);
			// a custom variable's value field, beside its name
			Do("type VariableName lives", "type VariableValue 3", "click Create Variable", "type VariableName coins", "type VariableValue 5", "click Create Variable");
			// Owners option 1 shows the custom variables; only coins is edited, so lives stays at
			// 3.
			Do("pick Owners 1", "type coins/Value 7");
			Assert.Equal("7 3", VM.GetVariableValue("Custom:coins") + " " + VM.GetVariableValue("Custom:lives"));
			// a wheel step zooms in; d held, once a click on the board has left the field, pans right
			Do("mouse 600 150", "press", "release", "scroll 1", "press d", "frames 20", "release d");
			Assert.True(Camera.main.orthographicSize < 5f);
			Assert.True(Camera.main.transform.position.x > 1f);
			Assert.Empty(Engine.exceptions);
		}

		static string Snapshot()
		{
			// Each sticker gives its node's fields from SceneStates.DictFromNode sorted by key,
			// then every input field's text, dropdown caption and toggle state. Sticker lines and
			// link lines are each sorted, so list order after a reload cannot change the result.
			IEnumerable<string> stickers = SM.stickers.Select(g => string.Join(",", SceneStates.DictFromNode(g.GetComponent<DraggableSticker>().state).OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value))
				+ " | " + string.Join(",", g.GetComponentsInChildren<InputField>().Select(f => f.name + "<" + f.text + ">"))
				+ string.Join(",", g.GetComponentsInChildren<Dropdown>().Select(d => d.name + "{" + d.captionText.text + "}"))
				+ string.Join(",", g.GetComponentsInChildren<Toggle>().Select(t => t.name + t.isOn)));
			// Each line is described by the index and part name at both ends.
			IEnumerable<string> lines = Lines().Select(l => Index(l.source) + "/" + l.source.name + ">" + Index(l.target) + "/" + l.target.name);
			return string.Join("\n", stickers.OrderBy(s => s).Concat(lines.OrderBy(s => s)));
		}

		[Fact]
		public void SavedScriptReopensUnchanged()
		{
			// Builds every sticker kind, with links through both choice rows, Then and Else, plus
			// a variable feeding a multiply into the if's right side.
			GameObject d = Dialog(250, 500), c = Choice(560, 500), a = Action(250, 260), i = If(520, 260), e = End(500, 85);
			Drag(Part(SM.headSticker, "OutputNode"), d);
			Drag(Part(d, "OutputNode"), c);
			Drag(c.GetComponent<ChoiceSticker>().choices[0].GetComponentInChildren<StringNode>().gameObject, a);
			Drag(c.GetComponent<ChoiceSticker>().choices[1].GetComponentInChildren<StringNode>().gameObject, i);
			Drag(Part(a, "OutputNode"), i);
			Drag(Part(i, "OutputNodeThen"), e);
			Drag(Part(i, "OutputNodeElse"), d);
			GameObject v = WorldVariable(730, 330);
			Drag(v.GetComponent<VisualVariable>().getNode.gameObject, 740, 160);
			Pick(VM.mathDropdown.GetComponent<Dropdown>(), "Multiply");
			Type(SM.stickers.Last().GetComponent<MathFunction>().field2, "2");
			Drag(SM.stickers.Last().GetComponent<MathFunction>().get.gameObject, i.GetComponent<IfContentInput>().rightInput.gameObject);
			// Eight stickers: the head, the five built here, the variable and the math sticker.
			Assert.Equal(8, SM.stickers.Count);
			// Nine lines: seven flow links and two variable lines.
			Assert.Equal(9, Lines().Count);
			string before = Snapshot();
			Reopen();
			Assert.Equal(before, Snapshot());
			// dictNodes in the saved file holds all eight stickers, the head included.
			Assert.Equal(8, Saved().dictNodes.Count);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void SavedScriptPlaysInTheScenarioRunner()
		{
			Drag(Part(SM.headSticker, "OutputNode"), Dialog(300, 450));
			// Play loads ScenarioRunner, which shows the text of the dialog linked from the head.
			Do("click Play", "frames 30");
			Assert.Equal("ScenarioRunner", SceneManager.GetActiveScene().name);
			Assert.Contains("Hello there", Host.Screen());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void TextVariableFieldStaysTextAfterAnEdit()
		{
			Do("type VariableName hero", "pick VariableType 1", "type VariableValue Ann", "click Create Variable", "pick Owners 1", "type hero/Value Bob");
			// Single finds the one visual variable that has an input field, hero's.
			InputField value = VM.visualVariables.Select(g => g.GetComponentInChildren<InputField>()).Single(f => f != null);
			Assert.Equal("Bob", VM.GetVariableValue("Custom:hero"));
			Assert.Equal(InputField.ContentType.Standard, value.contentType);
			Assert.Empty(Engine.exceptions);
		}
	}
}
