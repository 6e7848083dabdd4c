using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
	public class ScriptorTests : GameTest
	{
		readonly ITestOutputHelper output;
		const string SceneJson = "{\"dictNodes\":{},\"scene\":{\"name\":\"Scene 1\",\"pos\":{\"x\":0.0,\"y\":0.0,\"z\":0.0},\"uid\":0,\"background\":\"Background9\",\"furniture\":["
			+ "{\"uid\":0,\"name\":\"ScriptorAnn(0)\",\"pos\":{\"x\":0.0,\"y\":0.0,\"z\":0.0},\"size\":{\"x\":1.0,\"y\":1.0,\"z\":1.0},\"refrenceName\":\"Ann\",\"variables\":null},"
			+ "{\"uid\":1,\"name\":\"ScriptorSign(0)\",\"pos\":{\"x\":2.0,\"y\":0.0,\"z\":0.0},\"size\":{\"x\":1.0,\"y\":1.0,\"z\":1.0},\"refrenceName\":\"Sign\",\"variables\":{\"score\":\"7\"}}"
			+ "]},\"customVariables\":{\"variables\":[]},\"started\":false,\"startedVari\":false}";

		void Do(params string[] lines)
		{
			foreach (string line in lines) Assert.Null(Host.Do(line));
		}

		public ScriptorTests(ITestOutputHelper o)
		{
			output = o;
			Do("click Create Project", "click New Project/Edit", "click Create Scene", "click Create Scene");
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", SceneJson);
			SaveToPrefs.changeSceneJSON("New Project", "Scene 2", SceneJson.Replace("Scene 1", "Scene 2").Replace("\"variables\":[]", "\"variables\":[{\"name\":\"lives\",\"type\":0,\"value\":\"3\"}]"));
			Do("click Scene 1/Script", "frames 5");
		}

		static void Mouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); Host.Frames(1); }
		static void Mouse(GameObject go) { Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position); Mouse(p.x, p.y); }
		static void Down() { Input.SetMouseButton(0, true); Host.Frames(1); }
		static void Up() { Input.SetMouseButton(0, false); Host.Frames(2); }
		static void Drag(GameObject from, float x, float y) { Mouse(from); Down(); Mouse(x, y); Host.Frames(10); Up(); }
		static void Drag(GameObject from, GameObject to) { Mouse(from); Down(); Mouse(300, 300); Host.Frames(10); Mouse(to); Up(); }
		static StickerManager SM { get { return StickerManager.instance; } }
		static GameObject Create(int kind, float x, float y)
		{
			Mouse(75, 700 - 60 * kind); Down(); Mouse(300, 300); Host.Frames(5); Mouse(x, y); Up(); Host.Frames(20);
			return SM.stickers.Last();
		}
		static GameObject Part(GameObject go, string name) { return go.transform.FindInAllChildren(name).gameObject; }
		static T Part<T>(GameObject go, string name) { return Part(go, name).GetComponent<T>(); }
		static void Type(InputField f, string text) { f.Select(); f.text = text; f.onEndEdit.Invoke(text); Host.Frames(2); }
		static void Pick(Dropdown d, string option) { d.value = d.options.FindIndex(o => o.text == option); Host.Frames(2); }
		static T State<T>(GameObject go) where T : StateNode { return (T)go.GetComponent<DraggableSticker>().state; }

		void Dump(string when)
		{
			output.WriteLine("== " + when);
			foreach (GameObject g in SM.stickers)
			{
				output.WriteLine(g.name + " " + g.transform.position + " " + string.Join(",", SceneStates.DictFromNode(g.GetComponent<DraggableSticker>().state).Select(p => p.Key + "=" + p.Value)));
				output.WriteLine("   ui " + string.Join(" | ", g.GetComponentsInChildren<InputField>().Select(f => f.name + "<" + f.text + ">").Concat(g.GetComponentsInChildren<Dropdown>().Select(d => d.name + "{" + d.captionText.text + "}")).Concat(g.GetComponentsInChildren<Toggle>().Select(t => t.name + t.isOn))));
			}
			foreach (var l in Object.FindObjectsOfType<Line>()) output.WriteLine("line " + l.source.transform.parent.name + "/" + l.source.name + " -> " + l.target.transform.parent.name);
		}

		[Fact]
		public void Explore2()
		{
			GameObject dialog = Create(0, 300, 500);
			GameObject ifs = Create(3, 600, 300);
			GameObject end = Create(4, 400, 150);
			Drag(Part(SM.headSticker, "OutputNode"), dialog);
			Drag(Part(dialog, "OutputNode"), ifs);
			Drag(Part(ifs, "OutputNodeThen"), end);
			Drag(Part(ifs, "OutputNodeElse"), dialog);
			Dump("linked");
			// double click the dialog -> if line
			Line line = Object.FindObjectsOfType<Line>().First(l => l.target.transform.parent.gameObject == ifs);
			Host.Frames(30);
			Mouse(line.transform.Find("ColliderCube").gameObject); Down(); Up(); Down(); Up(); Host.Frames(30);
			Line line2 = Object.FindObjectsOfType<Line>().First(l => l.source.name == "OutputNodeElse");
			Mouse(line2.transform.Find("ColliderCube").gameObject); Down(); Up(); Down(); Up(); Host.Frames(30);
			output.WriteLine("popup " + PopupStickerManager.instance.GetComponent<Image>().enabled);
			Dump("unlinked");
			// drag the dialog
			Mouse(dialog); Down(); Mouse(400, 450); Host.Frames(5); Up(); 
			// copy the if
			Host.Frames(30);
			Mouse(ifs); Down(); Host.Key(KeyCode.V); Up(); Host.Frames(30);
			// focus margin
			Mouse(Part(end, "StickerUI")); Down(); output.WriteLine("margin " + (end.transform.Find("Margin") != null) + " " + (end.transform.Find("StickerUI/PopupMargin") != null) + " focus " + SM.onFocusStickers.Count); Up();
			output.WriteLine("margin after " + (end.transform.Find("Margin") != null));
			// delete end by X
			Host.Frames(30);
			Mouse(Part(end, "XMark")); Down(); Up();
			Dump("edited");
			foreach (var e in Engine.exceptions) output.WriteLine(e.ToString());
			Do("click Project", "frames 3", "click Scene 1/Script", "frames 10");
			Dump("reopened");
			foreach (var e in Engine.exceptions) output.WriteLine(e.ToString());
		}

		[Fact]
		public void Explore()
		{
			GameObject dialog = Create(0, 300, 500);
			Pick(Part<Dropdown>(dialog, "Speaker"), "Ann");
			Type(Part<InputField>(dialog, "DialogText"), "Hello there");
			Part<Toggle>(dialog, "Thinking").isOn = true; Host.Frames(2);
			Type(Part<InputField>(dialog, "NameInputField"), "Greeting");
			var d = State<DialogStateNode>(dialog);
			output.WriteLine($"dialog {d.name} {d.owner} {d.content} {d.speaking} {d.index}");
			GameObject choice = Create(1, 600, 500);
			Type(Part<InputField>(choice, "ChoiceText"), "Yes");
			Host.Click("AddChoice"); Host.Frames(2);
			output.WriteLine(string.Join(",", choice.GetComponentsInChildren<InputField>().Select(f => f.name)));
			var c = State<ChoiceStateNode>(choice);
			output.WriteLine("choices " + string.Join(";", c.choices.Select(x => x.index + ":" + x.content + ":" + x.once)));
			var rows = choice.GetComponent<ChoiceSticker>().choices;
			Type(rows[1].GetComponentInChildren<InputField>(), "No");
			rows[1].GetComponentInChildren<Toggle>().isOn = true; Host.Frames(2);
			Host.Click("AddChoice"); Host.Frames(2); Host.Click("RemoveChoice"); Host.Frames(2);
			output.WriteLine("choices " + string.Join(";", c.choices.Select(x => x.index + ":" + x.content + ":" + x.once)) + " rows " + choice.GetComponent<ChoiceSticker>().choices.Count);
			choice.GetComponent<ChoiceSticker>().openResponseToggle.isOn = true; Host.Frames(2);
			output.WriteLine("open " + c.openResponseHuh + " " + choice.GetComponent<ChoiceSticker>().closedResponseToggle.isOn);
			GameObject action = Create(2, 300, 200);
			Pick(Part<Dropdown>(action, "Target"), "Sign");
			output.WriteLine("actions " + string.Join(",", Part<Dropdown>(action, "Action").options.Select(x => x.text)));
			Pick(Part<Dropdown>(action, "Action"), "Count");
			Type(Part<InputField>(action, "Param1"), "1"); Type(Part<InputField>(action, "Param2"), "3");
			var a = State<ActionStateNode>(action);
			output.WriteLine($"action {a.actionTarget} {a.actionName} {string.Join(",", a.pList)}");
			Pick(Part<Dropdown>(action, "Action"), "Show Image");
			output.WriteLine("images " + string.Join(",", Part<Dropdown>(action, "CustomImage").options.Select(x => x.text)) + " " + Part(action, "CustomImage").activeSelf);
			Pick(Part<Dropdown>(action, "CustomImage"), "ScriptorFrown");
			output.WriteLine($"action {a.actionTarget} {a.actionName} {string.Join(",", a.pList)}");
			GameObject ifs = Create(3, 600, 200);
			Type(Part<InputField>(ifs, "Left"), "Sign:score"); Pick(Part<Dropdown>(ifs, "Symbol"), ">"); Type(Part<InputField>(ifs, "Right"), "3");
			var i = State<IfStateNode>(ifs);
			output.WriteLine($"if {i.left} {i.sym} {i.right}");
			GameObject end = Create(4, 450, 350);
			output.WriteLine("scripts " + string.Join(",", Part<Dropdown>(end, "NextScript").options.Select(x => x.text)));
			Pick(Part<Dropdown>(end, "NextScript"), "Scene 2");
			Type(Part<InputField>(end, "TransitionText"), "Later that day");
			Host.Click("Pass a variable"); Host.Frames(3);
			output.WriteLine("left " + string.Join(",", Part<Dropdown>(end, "LeftSideVariableDropdown").options.Select(x => x.text)) + " right " + string.Join(",", Part<Dropdown>(end, "RightSideVariableDropdown").options.Select(x => x.text)));
			Pick(Part<Dropdown>(end, "LeftSideVariableDropdown"), "Sign:score"); Pick(Part<Dropdown>(end, "RightSideVariableDropdown"), "Custom:lives");
			var en = State<EndStateNode>(end);
			output.WriteLine($"end {en.nextScript} {en.transitionText} {string.Join(",", en.variablePairs.Select(p => p.Key + "=" + p.Value))}");
			choice.GetComponent<ChoiceSticker>().closedResponseToggle.isOn = true; Host.Frames(2);
			Drag(Part(SM.headSticker, "OutputNode"), dialog);
			Drag(Part(dialog, "OutputNode"), choice);
			Drag(rows[0].GetComponentInChildren<StringNode>().gameObject, action);
			Drag(rows[1].GetComponentInChildren<StringNode>().gameObject, ifs);
			Drag(Part(action, "OutputNode"), ifs);
			Drag(Part(ifs, "OutputNodeThen"), end);
			Drag(Part(ifs, "OutputNodeElse"), dialog);
			Dump("before");
			Do("click Project", "frames 3", "click Scene 1/Script", "frames 10");
			Dump("after");
			foreach (var e in Engine.exceptions) output.WriteLine(e.ToString());

			Assert.Empty(Engine.exceptions);
		}
	}
}
