using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The Unity player's part: registers the scenes and prefabs the game loads by name, starts the first scene and runs frames.
public static partial class Host
{
	static Dictionary<FieldInfo, object> statics;

	public static void Start(string streamingAssets, string runnerScript = "")
	{
		Reset();
		Scenes.runnerScript = runnerScript;
		Application.streamingAssetsPath = Path.GetFullPath(streamingAssets);
		Directory.CreateDirectory(Path.Combine(Application.streamingAssetsPath, "Scriptor"));
		AssetServer("file://" + Path.Combine(Application.streamingAssetsPath, "AssetServer") + "/");
		Resources.Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		Scenes.Register();
		SceneManager.LoadScene("titleScreen");
		Frames(2);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Step();
	}

	// A fresh player: no objects, and the game's static fields as they were at the first start.
	static void Reset()
	{
		Engine.Reset();
		Assembly game = typeof(GameControl).Assembly;
		if (statics == null)
		{
			statics = new Dictionary<FieldInfo, object>();
			foreach (Type t in game.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
			}
		}
		foreach (KeyValuePair<FieldInfo, object> s in statics)
		{
			object v = s.Value;
			if (v is Array) v = ((Array)v).Clone();
			else if (v is IList || v is IDictionary)
			{
				object copy = Activator.CreateInstance(v.GetType());
				if (v is IList) foreach (object item in (IList)v) ((IList)copy).Add(item);
				else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)copy).Add(e.Key, e.Value);
				v = copy;
			}
			s.Key.SetValue(null, v);
		}
	}

	// ---- what a person sees and does ----

	public static IEnumerable<GameObject> Shown()
	{
		foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.root.gameObject).Distinct())
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
				yield return t.gameObject;
	}

	public static List<string> Screen()
	{
		List<string> lines = new List<string>();
		HashSet<Text> parts = new HashSet<Text>();
		foreach (GameObject go in Shown())
		{
			Button b = go.GetComponent<Button>();
			InputField f = go.GetComponent<InputField>();
			Dropdown d = go.GetComponent<Dropdown>();
			Text t = go.GetComponent<Text>();
			if (b != null && b.enabled)
			{
				Text[] labels = go.GetComponentsInChildren<Text>();
				foreach (Text l in labels) parts.Add(l);
				lines.Add("[" + (labels.Length > 0 ? string.Join(" | ", labels.Select(l => l.text).Where(s => s != "")) : Picture(b)) + "]");
			}
			else if (f != null && f.enabled)
			{
				foreach (Text l in go.GetComponentsInChildren<Text>()) parts.Add(l);
				lines.Add(go.name + ": <" + f.text + ">");
			}
			else if (d != null && d.enabled)
			{
				foreach (Text l in go.GetComponentsInChildren<Text>()) parts.Add(l);
				lines.Add(go.name + ": {" + (d.value < d.options.Count ? d.options[d.value].text : "") + "} of " + d.options.Count);
			}
			else if (t != null && t.enabled && !parts.Contains(t) && t.text != "") lines.Add(t.text);
			TextMesh m = go.GetComponent<TextMesh>();
			if (m != null && m.text != "") lines.Add(m.text);
		}
		foreach (GUI.Drawn d in GUI.drawn)
			if (d.button) lines.Add("[" + Label(d) + "]");
			else if (d.text != "") lines.Add(d.text);
		return lines;
	}

	// A button without a label shows its picture.
	static string Picture(Button b)
	{
		Image i = b.targetGraphic as Image;
		return i != null && i.sprite != null ? i.sprite.name : b.name;
	}

	// A button drawn in OnGUI shows its text, or where it is in screen pixels.
	static string Label(GUI.Drawn d)
	{
		return d.text != "" ? d.text : "button at " + (int)d.rect.center.x + "," + (int)(UnityEngine.Screen.height - d.rect.center.y);
	}

	// NAME is an object name, a button or toggle label or a button's picture; SCOPE/NAME takes the one beside a text
	// reading SCOPE (a label, else what a field or list shows): the nearest one in the smallest part around that text.
	static T Find<T>(string name) where T : Component
	{
		System.Func<T, bool> match = c => c.name == name || ((c is Button || c is Toggle) && c.GetComponentsInChildren<Text>().Any(l => l.text == name)) || (c is Button && Picture(c as Button) == name);
		int slash = name.LastIndexOf('/');
		if (slash <= 0) return Shown().SelectMany(g => g.GetComponents<T>()).FirstOrDefault(c => match(c));
		string scope = name.Substring(0, slash);
		name = name.Substring(slash + 1);
		T best = null;
		int up = int.MaxValue;
		System.Func<Text, bool> shows = t => t.GetComponentInParent<InputField>() != null || t.GetComponentInParent<Dropdown>() != null;
		foreach (Text anchor in Shown().Select(g => g.GetComponent<Text>()).Where(t => t != null && t.text == scope).OrderBy(shows))
		{
			if (best != null && shows(anchor)) break;
			int n = 0;
			for (Transform p = anchor.transform; p != null && n < up; p = p.parent, n++)
			{
				T hit = p.GetComponentsInChildren<T>().Where(c => match(c) && !anchor.transform.IsChildOf(c.transform)).OrderBy(c => (c.transform.position - anchor.transform.position).sqrMagnitude).FirstOrDefault();
				if (hit == null) continue;
				best = hit;
				up = n;
			}
		}
		return best;
	}

	// Where a control is on the screen: the middle of its rectangle; one in the world, outside a canvas, through the main camera.
	static Vector3 At(Component c)
	{
		RectTransform rt = c.transform as RectTransform;
		Vector3 p = rt != null ? rt.TransformPoint(rt.rect.center) : c.transform.position;
		if (c.GetComponentInParent<Canvas>() == null && Camera.main != null) p = Camera.main.WorldToScreenPoint(p);
		return new Vector3(p.x, p.y, 0f);
	}

	// A click on a button or toggle: the left button goes down there for a frame, and up for a frame, when the button's
	// click comes or the toggle switches.
	public static bool Click(string name)
	{
		Selectable s = (Selectable)Find<Button>(name) ?? Find<Toggle>(name);
		if (s == null) return ClickGui(name);
		if (!s.interactable) return false;
		PressAt(At(s));
		if (s is Button) ((Button)s).onClick.Invoke();
		else ((Toggle)s).isOn = !((Toggle)s).isOn;
		Engine.Step();
		return true;
	}

	// A button drawn in OnGUI: the mouse goes to it, and the left button goes down and up there.
	static bool ClickGui(string name)
	{
		int i = GUI.drawn.FindIndex(d => d.button && Label(d) == name);
		if (i < 0) return false;
		PressAt(new Vector3(GUI.drawn[i].rect.center.x, UnityEngine.Screen.height - GUI.drawn[i].rect.center.y, 0f));
		return true;
	}

	// The mouse to a screen point and the left button down there for a frame; it comes up for the next.
	static void PressAt(Vector3 point)
	{
		Input.mousePosition = point;
		Input.SetMouseButton(0, true);
		Engine.Step();
		Input.SetMouseButton(0, false);
	}

	public static bool Type(string name, string text)
	{
		InputField f = Find<InputField>(name);
		if (f == null) return false;
		f.Select();
		f.text = text;
		f.onEndEdit.Invoke(text);
		return true;
	}

	public static bool Pick(string name, int value)
	{
		Dropdown d = Find<Dropdown>(name);
		if (d == null) return false;
		d.value = value;
		return true;
	}

	public static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Step();
		Input.SetKey(key, false);
	}

	// The mouse wheel turned by D for a frame.
	public static void Scroll(float d)
	{
		Input.SetAxis("Mouse ScrollWheel", d);
		Engine.Step();
		Input.SetAxis("Mouse ScrollWheel", 0f);
	}

	// A mouse button (a number, none the left) or a key goes down or up.
	static void Hold(string what, bool down)
	{
		int button = 0;
		if (what == "" || int.TryParse(what, out button)) Input.SetMouseButton(button, down);
		else Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), what, true), down);
	}

	// One line of the start's input: click NAME, type NAME TEXT, pick NAME N, key KEY, mouse X Y (screen pixels), scroll D,
	// press [BUTTON|KEY], release [BUTTON|KEY], frames N, load SCENE, request PARAMETERS (the web page's request parameters, e.g. ?script=Park).
	public static string Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1] : "";
		bool ok = true;
		switch (words[0])
		{
			case "click": ok = Click(rest); break;
			case "type":
				int cut = rest.IndexOf(' ');
				for (int i = cut; i > 0; i = rest.IndexOf(' ', i + 1))
					if (Find<InputField>(rest.Substring(0, i)) != null) { cut = i; break; }
				ok = cut < 0 ? Type(rest, "") : Type(rest.Substring(0, cut), rest.Substring(cut + 1));
				break;
			case "pick":
				int last = rest.LastIndexOf(' ');
				ok = Pick(rest.Substring(0, last), int.Parse(rest.Substring(last + 1)));
				break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
			case "mouse":
				string[] xy = rest.Split(' ');
				Input.mousePosition = new Vector3(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture), 0f);
				break;
			case "scroll": Scroll(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
			case "press": Hold(rest, true); break;
			case "release": Hold(rest, false); break;
			case "frames": Frames(int.Parse(rest)); return null;
			case "load": SceneManager.LoadScene(rest); break;
			case "request": GameObject.Find("GameControl").SendMessage("SetRequestParameters", rest); break;
			case "": return null;
			default: return "unknown command: " + line;
		}
		Frames(3);
		return ok ? null : "nothing called " + rest;
	}
}
