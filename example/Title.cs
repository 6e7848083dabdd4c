/*
 * Builds the title, project and presentation screens entirely in code, and registers factories for
 * the button and confirm-panel prefabs. Each screen method creates a camera, an event system and a
 * canvas, adds one control component to the canvas, and fills that component's public fields with
 * elements made by Ui. Button clicks, end-of-edit and value-changed events are wired straight to
 * the control's methods. The prefab factories build parentless nodes whose control component gets
 * its fields set the same way, and Engine calls them by resource path.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	static void TitleScreen()
	{
		MainCamera();
		Ui.EventSystem();
		GameObject canvas = Ui.Canvas("Canvas");
		TitleScreenControl tsc = canvas.AddComponent<TitleScreenControl>();
		// The cast is valid because Ui.Canvas creates the object with a RectTransform.
		tsc.mainCanvas = (RectTransform)canvas.transform;
		Ui.Label("Heading", canvas.transform, "Projects");
		// The Content node sits under the Scroll View and is also made the ScrollRect's content,
		// so scrolling moves whatever is placed under buttonHolder.
		tsc.scrollRect = Ui.Node("Scroll View", canvas.transform).AddComponent<ScrollRect>();
		tsc.buttonHolder = (RectTransform)Ui.Node("Content", tsc.scrollRect.transform).transform;
		tsc.scrollRect.content = tsc.buttonHolder;
		// The quit button is created inactive, so it is neither drawn nor clickable until
		// something activates it.
		tsc.quitButton = Ui.Button("QuitButton", canvas.transform, "Quit", tsc.quitHit).gameObject;
		tsc.quitButton.SetActive(false);
	}

	static void ProjectScreen()
	{
		MainCamera();
		Ui.EventSystem();
		GameObject canvas = Ui.Canvas("Canvas");
		ProjectScreenControl psc = canvas.AddComponent<ProjectScreenControl>();
		psc.mainCanvas = (RectTransform)canvas.transform;
		// The Back button is not stored, because the control only needs its click callback.
		Ui.Button("BackButton", canvas.transform, "Back", psc.hitBackButton);
		psc.titleText = Ui.Label("Title", canvas.transform);
		psc.titleInput = Ui.Input("TitleInput", canvas.transform);
		// The edited string is discarded, and projectTitleSet runs with no argument on every end
		// of edit.
		psc.titleInput.onEndEdit.AddListener(s => psc.projectTitleSet());
		psc.descriptionInput = Ui.Input("DescriptionInput", canvas.transform);
		psc.descriptionInput.onEndEdit.AddListener(s => psc.projectDescriptionSet());
		psc.initialSceneDropdown = Ui.Dropdown("InitialScene", canvas.transform);
		// The chosen index is dropped in the same way, so the handler takes no argument.
		psc.initialSceneDropdown.onValueChanged.AddListener(i => psc.initialSceneDropDownChanged());
		Ui.Button("DeleteProjectButton", canvas.transform, "Delete Project", psc.hitDeleteProject);
		psc.scrollRect = Ui.Node("Scroll View", canvas.transform).AddComponent<ScrollRect>();
		psc.buttonHolder = (RectTransform)Ui.Node("Content", psc.scrollRect.transform).transform;
		psc.scrollRect.content = psc.buttonHolder;
	}

	// The presentation title: a curtain rises off it; Start plays the runner on the runner scene's own script, Credits
	// fills in the credits panel and a click on the panel empties it; resting the mouse on Start or Credits shows its hover picture.
	static void PresentationTitle()
	{
		MainCamera();
		Ui.EventSystem();
		GameObject canvas = Ui.Canvas("Canvas");
		RePresentTitleScene title = canvas.AddComponent<RePresentTitleScene>();
		title.startSprite = Ui.Sprite("Start");
		title.startSpriteHover = Ui.Sprite("StartHover");
		// Start sits 80 units below the canvas pivot and Credits at 160, so Credits appears one
		// button step lower.
		title.startImage = HoverButton("Start", canvas.transform, -80f, title.OnStartPlayingRePresent, title.OnStartHover, title.OnStartHoverEnd, title.startSprite);
		title.creditsSprite = Ui.Sprite("Credits");
		title.creditsSpriteHover = Ui.Sprite("CreditsHover");
		title.creditsImage = HoverButton("Credits", canvas.transform, -160f, title.OnCreditsOpen, title.OnCreditsHover, title.OnCreditsHoverEnd, title.creditsSprite);
		// A null label means Ui.Button adds no Text child, so the panel shows only its sprite.
		Button panel = Ui.Button("CreditsPanel", canvas.transform, null, title.OnCreditsClose);
		title.creditsPanelImage = panel.GetComponent<Image>();
		title.creditsPanelImage.sprite = Ui.Sprite("CreditsPanel");
		// With a Filled image and fillAmount 0, nothing of the panel is drawn at start.
		title.creditsPanelImage.type = Image.Type.Filled;
		title.creditsPanelImage.fillAmount = 0f;
		// Because raycasting is off, the panel's image receives no pointer raycasts, so its button
		// cannot be clicked while it stays in this state.
		title.creditsPanelImage.raycastTarget = false;
		// Ui.Button does not set targetGraphic, so it is pointed at the image here, and the
		// button's transitions tint this image.
		panel.targetGraphic = title.creditsPanelImage;
		((RectTransform)panel.transform).sizeDelta = new Vector2(600f, 400f);
		// The curtain is added last, so it is the last sibling and draws over every other canvas
		// element. With raycasting off, it does not block clicks on Start or Credits.
		title.curtain = Ui.Image("Curtain", canvas.transform);
		title.curtain.color = Color.black;
		title.curtain.raycastTarget = false;
		// The curtain is sized to the screen once, when the scene is built.
		title.curtain.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
	}

	/// <summary>
	/// Makes a label-less 200×60 button at (0, y) that shows the given sprite. An EventTrigger
	/// calls enter on pointer-enter and exit on pointer-exit. The image is returned so the caller
	/// can swap its sprite on hover.
	/// </summary>
	static Image HoverButton(string name, Transform parent, float y, UnityAction click, UnityAction enter, UnityAction exit, Sprite sprite)
	{
		Button b = Ui.Button(name, parent, null, click);
		Image image = b.GetComponent<Image>();
		image.sprite = sprite;
		b.targetGraphic = image;
		b.transform.localPosition = new Vector3(0f, y, 0f);
		((RectTransform)b.transform).sizeDelta = new Vector2(200f, 60f);
		EventTrigger trigger = b.gameObject.AddComponent<EventTrigger>();
		Trigger(trigger, EventTriggerType.PointerEnter, enter);
		Trigger(trigger, EventTriggerType.PointerExit, exit);
		return image;
	}

	/// <summary>
	/// Each factory with a bool flag is registered twice: true gives the full item and false gives
	/// only a create button.
	/// </summary>
	static void RegisterTitlePrefabs()
	{
		Engine.RegisterResource("UI/ProjectButton", () => ProjectButton(true));
		Engine.RegisterResource("UI/NewProjectButton", () => ProjectButton(false));
		Engine.RegisterResource("UI/SceneButton", () => SceneButton(true));
		Engine.RegisterResource("UI/NewSceneButton", () => SceneButton(false));
		Engine.RegisterResource("UI/ConfirmPanel", ConfirmPanel);
	}

	/// <summary>
	/// When project is false, only a "Create Project" button calling hitMe is built, and
	/// sceneImage, titleText and lastEditedText stay unset on the control.
	/// </summary>
	static GameObject ProjectButton(bool project)
	{
		GameObject go = Ui.Node("ProjectButton", null);
		ProjectButtonControl pbc = go.AddComponent<ProjectButtonControl>();
		pbc.myRect = (RectTransform)go.transform;
		if (!project)
		{
			Ui.Button("NewButton", go.transform, "Create Project", pbc.hitMe);
			return go;
		}
		pbc.sceneImage = Ui.Image("Thumbnail", go.transform);
		// The empty label is not null, so Ui.Button still creates a Text child, and
		// GetComponentInChildren finds it.
		pbc.titleText = Ui.Button("TitleButton", go.transform, "", pbc.hitMe).GetComponentInChildren<Text>();
		pbc.lastEditedText = Ui.Label("LastEdited", go.transform);
		Ui.Button("PlayButton", go.transform, "Play", pbc.playMe);
		Ui.Button("EditButton", go.transform, "Edit", pbc.editMe);
		Ui.Button("DuplicateButton", go.transform, "Duplicate", pbc.duplicateMe);
		Ui.Button("DeleteButton", go.transform, "Delete", pbc.deleteMe);
		return go;
	}

	/// <summary>
	/// A scene item's title button and title input share one role. Clicking the title calls
	/// hitEditName, and ending the edit calls finishEditName.
	/// </summary>
	static GameObject SceneButton(bool scene)
	{
		GameObject go = Ui.Node("SceneButton", null);
		SceneButtonControl sbc = go.AddComponent<SceneButtonControl>();
		sbc.myRect = (RectTransform)go.transform;
		if (!scene)
		{
			Ui.Button("NewButton", go.transform, "Create Scene", sbc.hitMe);
			return go;
		}
		sbc.sceneImage = Ui.Image("Thumbnail", go.transform);
		Button title = Ui.Button("TitleButton", go.transform, "", sbc.hitEditName);
		sbc.sceneTitleButton = title.gameObject;
		sbc.titleText = title.GetComponentInChildren<Text>();
		sbc.sceneTitleInput = Ui.Input("SceneTitleInput", go.transform);
		sbc.sceneTitleInput.onEndEdit.AddListener(s => sbc.finishEditName());
		// The input starts inactive after its listener is attached, so only the title button shows
		// at first.
		sbc.sceneTitleInput.gameObject.SetActive(false);
		sbc.lastEditedText = Ui.Label("LastEdited", go.transform);
		Ui.Button("LayoutButton", go.transform, "Layout", sbc.layoutHit);
		Ui.Button("ScriptButton", go.transform, "Script", sbc.scriptHit);
		Ui.Button("PlayButton", go.transform, "Play", sbc.playHit);
		Ui.Button("DuplicateButton", go.transform, "Duplicate", sbc.duplicateMe);
		Ui.Button("DeleteButton", go.transform, "Delete", sbc.deleteMe);
		return go;
	}

	static GameObject ConfirmPanel()
	{
		GameObject go = Ui.Node("ConfirmPanel", null);
		// The Image on the root serves as the panel's background behind the text and the Yes/No
		// buttons.
		go.AddComponent<Image>();
		ConfirmPanelControl cpc = go.AddComponent<ConfirmPanelControl>();
		cpc.confirmText = Ui.Label("ConfirmText", go.transform);
		Ui.Button("YesButton", go.transform, "Yes", cpc.yesHit);
		Ui.Button("NoButton", go.transform, "No", cpc.noHit);
		return go;
	}
}
