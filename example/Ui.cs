/*
 * Static helpers that create uGUI objects in code. Each helper makes a GameObject with a
 * RectTransform through Node, optionally under a parent, then adds the component and any child
 * labels that the component refers to. Button, Input and Dropdown also put an Image on the root.
 * Sprite makes a named sprite from a blank texture.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// What a scene file holds for its UI: canvases, panels, texts, buttons, fields and lists, with their references set.
public static class Ui
{
	public static GameObject Canvas(string name)
	{
		GameObject go = new GameObject(name, typeof(RectTransform), typeof(Canvas));
		RectTransform rt = (RectTransform)go.transform;
		// The canvas is sized to the screen and centred on it: a 1920×1080 screen gives a size of
		// 1920×1080 at position (960, 540).
		rt.sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
		rt.position = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0f);
		return go;
	}

	public static GameObject EventSystem()
	{
		return new GameObject("EventSystem", typeof(EventSystem));
	}

	public static GameObject Node(string name, Transform parent)
	{
		GameObject go = new GameObject(name, typeof(RectTransform));
		// SetParent with false keeps the new node's local values, and a null parent leaves it at
		// the scene root.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Node(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Image(string name, Transform parent)
	{
		return Node(name, parent).AddComponent<Image>();
	}

	public static Button Button(string name, Transform parent, string label, UnityAction onClick = null)
	{
		GameObject go = Node(name, parent);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		// Only null skips the label, so an empty string still creates an empty Text child.
		if (label != null) Label("Text", go.transform, label);
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	public static InputField Input(string name, Transform parent, string text = "")
	{
		GameObject go = Node(name, parent);
		go.AddComponent<Image>();
		InputField f = go.AddComponent<InputField>();
		Label("Placeholder", go.transform);
		// The Text child becomes the field's text component before the text is set, so the initial
		// text has somewhere to show.
		f.textComponent = Label("Text", go.transform);
		f.text = text;
		return f;
	}

	public static Dropdown Dropdown(string name, Transform parent)
	{
		GameObject go = Node(name, parent);
		go.AddComponent<Image>();
		Dropdown d = go.AddComponent<Dropdown>();
		d.captionText = Label("Label", go.transform);
		return d;
	}

	public static Toggle Toggle(string name, Transform parent, bool on = false)
	{
		GameObject go = Node(name, parent);
		Toggle t = go.AddComponent<Toggle>();
		t.graphic = Image("Checkmark", go.transform);
		t.isOn = on;
		// The checkmark's enabled state is matched to isOn, so the initial state is visible at
		// once.
		t.graphic.enabled = on;
		return t;
	}

	public static Sprite Sprite(string name)
	{
		// Each call creates a new 100×100 texture with a centred pivot, and the name is set so
		// that sprites can be told apart.
		Sprite s = UnityEngine.Sprite.Create(new Texture2D(100, 100), new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}
}
