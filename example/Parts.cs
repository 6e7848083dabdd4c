using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The small UI parts the scenes hold, each built under the object it hangs from by its scene's builder.
public static partial class Scenes
{
	// sceneCreator: the editing tools in a row along the top; resting the mouse on one shows its tip beside it after a moment.
	public static void ToolTips(Transform canvas, Transform tools)
	{
		string[] tips = { "Bring the object to the front", "Send the object to the back", "Move the object one layer forward", "Move the object one layer back", "Show the handles that resize the object" };
		tools.localPosition = new Vector3(-300f, Screen.height / 2f - 40f, 0f);
		GameObject box = Ui.Image("Tooltip", canvas).gameObject;
		((RectTransform)box.transform).sizeDelta = new Vector2(240f, 40f);
		Ui.Label("TooltipText", box.transform);
		TooltipManager tooltip = box.AddComponent<TooltipManager>();
		tooltip.delay = 0.5f;
		Transform texts = Ui.Node("Tips", canvas).transform;
		int i = 0;
		foreach (Transform t in tools)
		{
			((RectTransform)t).sizeDelta = new Vector2(100f, 40f);
			t.localPosition = new Vector3(i * 110f, 0f, 0f);
			if (i < tips.Length)
			{
				Text tip = Ui.Label("Tip", texts, tips[i]);
				GameObject button = t.gameObject;
				EventTrigger trigger = button.AddComponent<EventTrigger>();
				Trigger(trigger, EventTriggerType.PointerEnter, () => { tooltip.gameObject.SetActive(true); tooltip.SetText(tip); tooltip.MovePanel(button); });
				Trigger(trigger, EventTriggerType.PointerExit, () => { tooltip.WipeText(); tooltip.gameObject.SetActive(false); });
			}
			i++;
		}
		texts.gameObject.SetActive(false);
	}

	static void Trigger(EventTrigger trigger, EventTriggerType type, UnityAction call)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
		entry.callback.AddListener(d => call());
		trigger.triggers.Add(entry);
	}

	// sceneCreator: the layers list slides off the right edge and back by its toggle; opening it folds an extended book back.
	public static void SlidingLayers(GameObject layers, Transform canvas)
	{
		SlideOpenClosed slide = layers.AddComponent<SlideOpenClosed>();
		slide.slideX = true;
		slide.time = 0.5f;
		slide.slidePos = new Vector2(Screen.width / 2f + 150f, 0f);
		slide.maximize = Ui.Sprite("maximize");
		slide.minimize = Ui.Sprite("minimize");
		Toggle toggle = Ui.Toggle("LayersToggle", canvas);
		toggle.gameObject.AddComponent<Image>();
		((RectTransform)toggle.transform).sizeDelta = new Vector2(40f, 40f);
		toggle.transform.localPosition = new Vector3(Screen.width / 2f - 30f, 250f, 0f);
		slide.button = toggle;
		toggle.onValueChanged.AddListener(on => slide.Toggle());
	}

	// sceneCreator: the variable panel is dragged about by any part of it but its reference name field.
	public static void DraggableVariables(GameObject panel)
	{
		((RectTransform)panel.transform).sizeDelta = new Vector2(300f, 260f);
		RectTransform field = (RectTransform)panel.transform.Find("ReferenceName");
		field.sizeDelta = new Vector2(200f, 30f);
		field.localPosition = new Vector3(0f, 80f, 0f);
		panel.AddComponent<DraggablePanel>().ignoreAreas = new[] { field };
	}

	// ScenarioRunner: the end darkens the screen behind its panel. ImageMask is a clear black cover that its Mask fades in
	// when told to (startFade), and the end panel's PanelMask fades it in while the panel shows.
	public static void EndFade(Transform dc, GameObject end)
	{
		Image cover = Ui.Image("ImageMask", dc);
		cover.color = new Color(0f, 0f, 0f, 0f);
		cover.raycastTarget = false;
		cover.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
		cover.transform.SetSiblingIndex(end.transform.GetSiblingIndex());
		cover.gameObject.AddComponent<Mask>().fadespeed = 1f;
		end.AddComponent<PanelMask>().fadespeed = 1f;
	}

	// ScenarioRunner: resting the mouse on the button fills its highlight up; leaving lets it drain back.
	public static void HoverFill(Transform button)
	{
		Image fill = Ui.Image("Fill", button);
		fill.transform.SetAsFirstSibling();
		fill.type = Image.Type.Filled;
		fill.fillAmount = 0f;
		fill.raycastTarget = false;
		fill.enabled = false;
		MaximizeViaFill max = button.gameObject.AddComponent<MaximizeViaFill>();
		max.fillImage = fill;
		max.fillRate = 4f;
		EventTrigger trigger = button.gameObject.AddComponent<EventTrigger>();
		Trigger(trigger, EventTriggerType.PointerEnter, max.Fill);
		Trigger(trigger, EventTriggerType.PointerExit, max.UnFill);
	}

	// scriptor, manipulations panel: the tab header's picture shows Create or Manage, as its two tabs are picked.
	public static TabSwitch CreateManageTabs(Transform parent)
	{
		Image tab = Ui.Image("Tab", parent);
		TabSwitch tabs = tab.gameObject.AddComponent<TabSwitch>();
		tabs.Tab = tab.gameObject;
		tabs.create = Ui.Sprite("createTab");
		tabs.manage = Ui.Sprite("manageTab");
		ToggleGroup group = tab.gameObject.AddComponent<ToggleGroup>();
		Toggle create = Ui.Toggle("CreateTab", tab.transform, true);
		Toggle manage = Ui.Toggle("ManageTab", tab.transform);
		create.group = group;
		manage.group = group;
		create.onValueChanged.AddListener(tabs.ChangeTabOnOffImage);
		return tabs;
	}

	// scriptor, line prefab: the line's texture repeats along its length.
	public static void LineTexture(GameObject line)
	{
		line.AddComponent<RepeatTexture>().repeatRate = 2f;
	}

	// scriptor, sticker: a backing of nine slices of the Resources texture SlicedPanel, sized without stretching its corners
	// or the sticker's own children.
	public static SpriteRendererSliced SlicedBacking(Transform parent, Vector2 size)
	{
		for (int i = 0; i < 9; i++)
		{
			string name = "SlicedPanel_" + i;
			Engine.RegisterResource("SlicedPanel/" + name, () => Ui.Sprite(name));
		}
		GameObject go = new GameObject("Backing");
		go.transform.SetParent(parent, false);
		SpriteRendererSliced sliced = go.AddComponent<SpriteRendererSliced>();
		sliced.texture = new Texture2D(96, 96) { name = "SlicedPanel" };
		sliced.color = Color.white;
		sliced.size = size;
		return sliced;
	}

	// hub: the canvas sets the window to 960 x 540; the menu slides away and back by its button (its animator's isHidden);
	// the help panel opens and closes.
	public static void HubMenu(Transform canvas)
	{
		canvas.gameObject.AddComponent<SetRes>();
		GameObject menu = Ui.Image("Menu", canvas).gameObject;
		menu.AddComponent<Animator>();
		ShowHide showHide = menu.AddComponent<ShowHide>();
		Ui.Button("MenuButton", canvas, "Menu", showHide.ToggleMenu);
		GameObject help = Ui.Image("HelpPanel", canvas).gameObject;
		Ui.Label("HelpText", help.transform, "Click a door to go through it");
		ToggleActive toggle = help.AddComponent<ToggleActive>();
		Ui.Button("HelpButton", canvas, "Help", toggle.Toggle);
		Ui.Button("CloseHelp", help.transform, "Close", toggle.Toggle);
		help.SetActive(false);
	}

	// hub, experiment: a pie chart of two values; the A key draws a new pair.
	public static void PieChart(Transform parent)
	{
		GameObject go = new GameObject("PieChart");
		go.transform.SetParent(parent, false);
		go.AddComponent<PieChartMeshController>();
	}

	// charCreator: a colour by hue bar and saturation/brightness box, its code shown beside them; and a sample tinted by
	// red, green and blue sliders.
	public static void ColourPicker(Transform parent)
	{
		GameObject picker = Ui.Node("ColourPicker", parent);
		picker.AddComponent<ExampleColorReceiver>();
		Image box = Ui.Image("ColourBox", picker.transform);
		box.rectTransform.sizeDelta = new Vector2(200f, 200f);
		box.gameObject.AddComponent<ColorDragPoint>();
		box.gameObject.AddComponent<ColorBox>();
		Image hue = Ui.Image("HueBar", picker.transform);
		hue.rectTransform.sizeDelta = new Vector2(200f, 20f);
		hue.transform.localPosition = new Vector3(0f, -120f, 0f);
		hue.gameObject.AddComponent<ColorDragPoint>();
		hue.gameObject.AddComponent<ColorHuePicker>();

		Image sample = Ui.Image("ColourSample", parent);
		sample.transform.localPosition = new Vector3(250f, 0f, 0f);
		Ui.Label("Text", sample.transform, "Sample");
		ColorGrabber grabber = sample.gameObject.AddComponent<ColorGrabber>();
		grabber.grabbedFrom = picker;
		string[] names = { "Red", "Green", "Blue" };
		UnityAction<float>[] setters = { grabber.SetRed, grabber.SetGreen, grabber.SetBlue };
		for (int i = 0; i < names.Length; i++)
		{
			Slider slider = Ui.Node(names[i], sample.transform).AddComponent<Slider>();
			slider.transform.localPosition = new Vector3(0f, -80f - 30f * i, 0f);
			slider.onValueChanged.AddListener(setters[i]);
		}
	}

	// charCreator: the parts of a Resources folder as picture buttons, perPage at a time with a button per page; the
	// picked part is tinted.
	public static void PartPicker(Transform parent, string folder, int perPage)
	{
		GameObject grid = Ui.Node("Parts", parent);
		HighlightSelected highlight = grid.AddComponent<HighlightSelected>();
		highlight.highlightColor = new Color(1f, 0.92f, 0.016f, 1f);
		GameObject tile = Ui.Node("Part", null);
		Button pick = tile.AddComponent<Button>();
		pick.targetGraphic = tile.AddComponent<Image>();
		Ui.Image("Picture", tile.transform).gameObject.AddComponent<GrabSpriteFromParent>();
		pick.onClick.AddListener(() => highlight.Highlight(tile));
		PopulateFromFolder populate = grid.AddComponent<PopulateFromFolder>();
		populate.folders = new[] { folder };
		populate.template = Engine.MakeAsset(tile);
		PageOrganization pages = grid.AddComponent<PageOrganization>();
		pages.objectsPerPage = perPage;
		pages.holder = Ui.Node("PageButtons", parent).transform;
		Button first = Ui.Button("PageButton", pages.holder, null);
		first.targetGraphic = first.GetComponent<Image>();
		Transform firstT = first.transform;
		first.onClick.AddListener(() => pages.ChangePage(firstT));
		pages.button = first.gameObject;
	}
}
