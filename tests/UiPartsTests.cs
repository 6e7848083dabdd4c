/*
 * Checks small UI parts by driving a simulated mouse, keyboard and frame clock through the host,
 * then reading positions, sprites, colours and screen text. The helpers set `Input` state and
 * advance frames, so that components see a move or press before the next assertion; frame counts
 * stand in for elapsed time in animations and delays. `Shown` picks the first displayed object
 * with a given name that has the wanted component. Most tests end by requiring `Engine.exceptions`
 * to be empty, so an error raised during any frame fails the test even when the visible checks
 * pass.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	// The small UI parts, each where its scene's builder puts it; the parts of scenes still to come are built on the title screen.
	public class UiPartsTests : GameTest
	{
		/// <summary>
		/// Creates a project and one scene, then opens that scene's layout screen.
		/// </summary>
		static void OpenCreator()
		{
			Do("click Create Project", "click New Project/Edit", "click Create Scene", "click Scene 1/Layout");
		}

		/// <summary>
		/// Sets the mouse position and then runs the given number of frames, so hover delays can be
		/// tested by frame count.
		/// </summary>
		static void MouseAt(Vector3 screen, int frames = 2)
		{
			Input.mousePosition = screen;
			Host.Frames(frames);
		}

		/// <summary>
		/// Button 0 is the left and 1 the right mouse button; two frames let the press or release
		/// be seen.
		/// </summary>
		static void Press(int button, bool down)
		{
			Input.SetMouseButton(button, down);
			Host.Frames(2);
		}

		static Vector3 OnScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

		/// <summary>
		/// Loads the character creator directly instead of reaching it through the title screen.
		/// </summary>
		static void OpenCharCreator()
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("charCreator");
			Host.Frames(3);
		}

		static T Shown<T>(string name) where T : Component
		{
			// `First` throws if no shown object of that name has the component, which fails the
			// test.
			return Host.Shown().Where(g => g.name == name).Select(g => g.GetComponent<T>()).First(c => c != null);
		}

		[Fact]
		public void J55_ToolTipShowsBesideTheToolAfterADelayAndGoesWhenTheMouseLeaves()
		{
			OpenCreator();
			Transform front = GameObject.Find("FrontButton").transform;
			MouseAt(front.position);
			// Two frames are too short for the tooltip delay; forty are enough.
			Assert.DoesNotContain("Bring the object to the front", Host.Screen());
			MouseAt(front.position, 40);
			Assert.Contains("Bring the object to the front", Host.Screen());
			Transform tip = GameObject.Find("Tooltip").transform;
			// The tip is placed 100 units right of the hovered tool, checked to two decimals.
			Assert.Equal(front.position.x + 100f, tip.position.x, 2);
			// 110 units right of the front tool is expected to hover the send-to-back tool, whose
			// tip must replace the first.
			MouseAt(front.position + new Vector3(110f, 0f, 0f), 40);
			Assert.Contains("Send the object to the back", Host.Screen());
			Assert.DoesNotContain("Bring the object to the front", Host.Screen());
			MouseAt(Vector3.zero);
			// Moving off all tools deactivates the tooltip object itself.
			Assert.False(tip.gameObject.activeSelf);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J55_LayersSlideAwayAndBackFoldingTheExtendedBook()
		{
			OpenCreator();
			Transform layers = GameObject.Find("LayersPanel").transform;
			Toggle toggle = GameObject.Find("LayersToggle").GetComponent<Toggle>();
			RectTransform book = (RectTransform)GameObject.Find("Furniture Book").transform;
			Assert.Equal("minimize", toggle.GetComponent<Image>().sprite.name);
			toggle.isOn = true;
			Host.Frames(40);
			// Switched on, the panel slides within forty frames to half the screen width plus 150
			// and its sprite changes to `maximize`.
			Assert.Equal(Screen.width / 2f + 150f, layers.localPosition.x, 2);
			Assert.Equal("maximize", toggle.GetComponent<Image>().sprite.name);
			Do("click Objects", "frames 20");
			// Twenty frames after Objects is clicked, the book is between its folded width of 100
			// and its extended width of 600.
			Assert.InRange(book.sizeDelta.x, 101f, 599f);
			Do("frames 30");
			Assert.Equal(600f, book.sizeDelta.x);
			toggle.isOn = false;
			Host.Frames(40);
			// Switching back returns the panel to x 400 and also folds the extended book to 100.
			Assert.Equal(400f, layers.localPosition.x, 2);
			Assert.False(BookNavigation.instance.extended);
			Assert.Equal(100f, book.sizeDelta.x);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J55_VariablePanelDragsButNotByItsField()
		{
			OpenCreator();
			Do("click Lamp");
			// Drags from the creator position to world point (-5, -3.5) to place a Lamp, then
			// right-clicks it to open its variable panel.
			MouseAt(OnScreen(BookNavigation.instance.creatorPos.transform.position));
			Press(0, true);
			MouseAt(OnScreen(new Vector2(-5f, -3.5f)));
			Press(0, false);
			Press(1, true);
			Press(1, false);
			Assert.Contains("ReferenceName: <Lamp(1)>", Host.Screen());
			Transform panel = GameObject.Find("VariablePanel").transform;
			Vector3 start = panel.position;
			MouseAt(start + new Vector3(0f, -100f, 0f));
			Press(0, true);
			MouseAt(start + new Vector3(100f, -50f, 0f));
			Press(0, false);
			// The drag goes from start+(0,-100) to start+(100,-50), a move of (100,50), and the
			// panel must follow by exactly that offset.
			Assert.Equal(start + new Vector3(100f, 50f, 0f), panel.position);
			Vector3 field = panel.Find("ReferenceName").position;
			MouseAt(field);
			Press(0, true);
			MouseAt(field + new Vector3(60f, 60f, 0f));
			Press(0, false);
			// A drag that starts on the field must leave the panel where the previous drag left
			// it.
			Assert.Equal(start + new Vector3(100f, 50f, 0f), panel.position);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J55_BackgroundFillsTheScreenAndAnErrorFadesAway()
		{
			OpenCreator();
			// Background9 is square and the screen wide, so the background takes the screen's width.
			Assert.Equal(Camera.main.orthographicSize * 2f * Screen.width / Screen.height, GameObject.Find("SceneBackground").transform.localScale.x, 3);
			// Passing a save to the creator while already in it raises the error message this test
			// then watches.
			Object.FindObjectOfType<SceneSaveLoadInstance>().passSaveToSceneCreator();
			Host.Frames(60);
			Text error = GameObject.Find("ErrorMessage").GetComponent<Text>();
			Assert.Contains("Already in Scene Creator", Host.Screen());
			Assert.Equal(1f, error.color.a);
			Host.Frames(90);
			// The error stays fully opaque through sixty frames, is about half faded after ninety
			// more and gone after forty more.
			Assert.InRange(error.color.a, 0.4f, 0.6f);
			Host.Frames(40);
			Assert.Equal(0f, error.color.a);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J55_EndDarkensTheScreenAndTheMenuButtonFillsUnderTheMouse()
		{
			Do("click Create Project", "click New Project/Edit", "click Create Scene");
			GameControl.instance.sceneName = "Scene 1";
			// Builds a three-node scene by hand, a timer action, a dialog line and an end node
			// linked through `next`, and writes it as Scene 1 so Play loads it.
			SceneStates states = new SceneStates(new MadScene("Scene 1") { background = "Background9", furniture = new List<Furniture>() });
			states.dictNodes.Add(0, new ActionStateNode { index = 0, next = 1, actionTarget = "Timer_0", pList = new List<string> { "0" } });
			states.dictNodes.Add(1, new DialogStateNode { index = 1, next = 2, owner = "None", content = "Goodbye" });
			states.dictNodes.Add(2, new EndStateNode { index = 2, nextScript = "None", transitionText = "None" });
			states.customVariables = new CustomVariables(new List<Variable>());
			states.makeJson("Scene 1");
			Do("click Scene 1/Play", "frames 12");
			Transform menu = GameObject.Find("MenuButton").transform;
			Image fill = menu.Find("Fill").GetComponent<Image>();
			MouseAt(menu.position, 20);
			Assert.True(fill.enabled);
			// Hovering twenty frames fills the menu button completely; leaving for twenty empties
			// it again.
			Assert.Equal(1f, fill.fillAmount);
			MouseAt(Vector3.zero, 20);
			Assert.Equal(0f, fill.fillAmount);

			Image cover = GameObject.Find("ImageMask").GetComponent<Image>();
			Assert.Equal(0f, cover.color.a);
			Do("click Next", "frames 60");
			Assert.Contains("The End", Host.Screen());
			// Sixty frames after the end node is reached, the cover is partly dark, alpha between
			// 0.5 and 0.8.
			Assert.InRange(cover.color.a, 0.5f, 0.8f);
			Do("click Play Again", "frames 12");
			// The cover is fetched again after Play Again reloads the scene, and must start clear.
			cover = GameObject.Find("ImageMask").GetComponent<Image>();
			Assert.Equal(0f, cover.color.a);
			// Calling `startFade` directly must darken the cover the same way as reaching the end.
			cover.GetComponent<Mask>().startFade();
			Host.Frames(60);
			Assert.InRange(cover.color.a, 0.5f, 0.8f);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J55_TabsAndTheMenuShowHideAndHelp()
		{
			Do("click Create Project", "click New Project/Edit", "click Create Scene", "click Scene 1/Script");
			// The tab's sprite follows whichever tab toggle is on.
			Image tab = Shown<TabSwitch>("Tab").Tab.GetComponent<Image>();
			Assert.Equal("createTab", tab.sprite.name);
			Shown<Toggle>("ManageTab").isOn = true;
			Assert.Equal("manageTab", tab.sprite.name);
			Shown<Toggle>("CreateTab").isOn = true;
			Assert.Equal("createTab", tab.sprite.name);

			UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
			Host.Frames(2);
			// The main menu scene is expected to run at 960 by 540.
			Assert.Equal(new[] { 960, 540 }, new[] { Screen.width, Screen.height });
			Animator menu = GameObject.Find("Menu").GetComponent<Animator>();
			// Each Menu click flips the animator's `isHidden` flag.
			Do("click Menu");
			Assert.True(menu.GetBool("isHidden"));
			Do("click Menu");
			Assert.False(menu.GetBool("isHidden"));
			Assert.DoesNotContain("Click a door to go through it", Host.Screen());
			// The help text appears only after Help and goes again on Close.
			Do("click Help");
			Assert.Contains("Click a door to go through it", Host.Screen());
			Do("click Close");
			Assert.DoesNotContain("Click a door to go through it", Host.Screen());
			Assert.Empty(Engine.exceptions);
		}

		static string[] PartButtons()
		{
			// Keeps only the part buttons' lines, in screen order, so each page's contents can be
			// compared.
			return Host.Screen().Where(l => l == "[Arrow]" || l == "[Star]" || l == "[transparent]").ToArray();
		}

		[Fact]
		public void J55_PartsByPageWithTheirPicturesAndThePickedOneTinted()
		{
			OpenCharCreator();
			Assert.Equal(new[] { "[Arrow]", "[Star]" }, PartButtons());
			Assert.Equal("Star", Shown<Transform>("Star").Find("Picture").GetComponent<Image>().sprite.name);
			// The second page button holds only `transparent`; the active page button turns white
			// and the other black.
			Do("click PageButton(Clone)");
			Assert.Equal(new[] { "[transparent]" }, PartButtons());
			Assert.Equal(Color.white, Shown<Image>("PageButton(Clone)").color);
			Assert.Equal(Color.black, Shown<Image>("PageButton").color);
			Do("click transparent");
			Image transparent = Shown<Image>("transparent");
			Color tint = Object.FindObjectOfType<HighlightSelected>().highlightColor;
			// The picked part takes the highlight colour; picking another part restores the
			// previous one to white.
			Assert.Equal(tint, transparent.color);
			Do("click PageButton", "click Arrow");
			Assert.Equal(tint, Shown<Image>("Arrow").color);
			Assert.Equal(Color.white, transparent.color);
			// Building a picker for a missing part set must still raise no exception in the next
			// frame.
			Scenes.PartPicker(GameObject.Find("Canvas").transform, "Nowhere", 2);
			Host.Frames(1);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J55_SlicedBackingKeepsCornersAndChildrenAndLineTextureRepeats()
		{
			Do("click Create Project", "click New Project/Edit", "click Create Scene", "click Scene 1/Script");
			GameObject line = (GameObject)Object.Instantiate(StickerManager.instance.linePref);
			line.GetComponent<Line>().source = GameObject.Find("HeadSticker");
			line.GetComponent<Line>().target = new GameObject("Target");
			line.GetComponent<Line>().target.transform.position = line.GetComponent<Line>().source.transform.position + new Vector3(3f, 4f, 0f);
			Host.Frames(2);
			// Source and target are 5 apart, a (3,4) offset, and the line texture is expected to
			// repeat with scale (10,1).
			Assert.Equal(new Vector2(10f, 1f), line.GetComponent<LineRenderer>().material.mainTextureScale);

			UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
			Host.Frames(2);
			SpriteRendererSliced sliced = Object.FindObjectOfType<SpriteRendererSliced>();
			SpriteRenderer[] slices = sliced.GetComponentsInChildren<SpriteRenderer>();
			// The sliced backing has nine child sprites, `SlicedPanel_0` to `SlicedPanel_8`, in
			// order.
			Assert.Equal(Enumerable.Range(0, 9).Select(i => "SlicedPanel_" + i), slices.Select(s => s.sprite.name));
			Assert.Equal(new Vector3(1f, 1f, 1f), slices[0].transform.lossyScale);
			// Corners keep scale 1 while an edge slice stretches to 1.875 × 4 − 1 = 6.5; the
			// `Label` child stays at scale 1.
			Assert.Equal(new Vector3(1.875f * 4f - 1f, 1f, 1f), slices[1].transform.lossyScale);
			Assert.Equal(new Vector3(1f, 1f, 1f), sliced.transform.Find("Label").lossyScale);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J56_ColourPickerByHueBarBoxAndSliders()
		{
			OpenCharCreator();
			Assert.Contains("#FF0000", Host.Screen());
			Vector3[] hue = new Vector3[4], box = new Vector3[4];
			((RectTransform)GameObject.Find("HueBar").transform).GetWorldCorners(hue);
			((RectTransform)GameObject.Find("ColourBox").transform).GetWorldCorners(box);
			// A point a third of the way along the hue bar, just above its bottom, is expected to
			// give pure green.
			MouseAt(new Vector3(hue[0].x + (hue[2].x - hue[0].x) / 3f, hue[0].y + 5f, 0f));
			Press(0, true);
			Press(0, false);
			Assert.Contains("#00FF00", Host.Screen());
			// The top edge at the box's horizontal middle is expected to give `#7FFF7F`.
			MouseAt(new Vector3((box[0].x + box[2].x) / 2f, box[2].y, 0f));
			Press(0, true);
			Press(0, false);
			Assert.Contains("#7FFF7F", Host.Screen());

			Image sample = GameObject.Find("ColourSample").GetComponent<Image>();
			Text text = sample.transform.Find("Text").GetComponent<Text>();
			Assert.Equal(Color.black, text.color);
			sample.transform.Find("Red").GetComponent<Slider>().value = 1f;
			sample.transform.Find("Green").GetComponent<Slider>().value = 1f;
			sample.transform.Find("Blue").GetComponent<Slider>().value = 0.5f;
			Host.Frames(1);
			// Sliders at 1, 1 and 0.5 give the colour (0, 0, 0.5), so each channel comes out as
			// one minus its slider, and the text on the dark sample turns white.
			Assert.Equal(new Color(0f, 0f, 0.5f, 1f), sample.color);
			Assert.Equal(Color.white, text.color);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J56_PieChartDrawsTwoValuesAndANewPairOnA()
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("PS1");
			Host.Frames(2);
			MouseAt(OnScreen(GameObject.Find("ExperimentBoard").transform.position));
			Press(0, true);
			Press(0, false);
			PieChartMesh pie = Object.FindObjectOfType<PieChartMesh>();
			// Clicking the board draws a pie of 40 segments and radius 2.5 from two values between
			// 0 and 100.
			Assert.Equal(new object[] { 40, 2.5f }, new object[] { pie.segments, pie.radius });
			float[] first = pie.data;
			Assert.Equal(2, first.Length);
			Assert.All(first, v => Assert.InRange(v, 0f, 100f));
			Host.Key(KeyCode.A);
			Assert.Equal(2, pie.data.Length);
			// Pressing A must replace the data with a different pair.
			Assert.NotEqual(first, pie.data);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void LibraryListsAndFolderPanelFillAsTheyAreSet()
		{
			ResourceLibrary lib = GameControl.instance.resources;
			lib.Add("Kid", Ui.Sprite("Kid"), new[] { "Characters", "Embrace", "Prefabs" }, "", "");
			// An added sprite is expected to be missing from the list for the `Embrace/Prefabs`
			// path under `Characters`.
			Assert.DoesNotContain("Kid", lib.GetStringList("Embrace/Prefabs", "Characters"));

			Dropdown list = Ui.Dropdown("List", null);
			list.gameObject.AddComponent<LoadFromResourceLibrary>().lib = lib;
			list.GetComponent<LoadFromResourceLibrary>().loadBackgrounds = true;
			Host.Frames(1);
			// With nothing added as a background, the dropdown stays empty after its first frame.
			Assert.Empty(list.options);

			// The list folder sits beside the assets folder, not inside it.
			string folder = assets.Replace("game-test-", "game-list-");
			System.IO.Directory.CreateDirectory(folder);
			System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "Intro.json"), "{}");
			GameObject holder = new GameObject("Files");
			// The object stays inactive until the panel's fields are set, because activating it
			// runs the component's Unity start-up callbacks.
			holder.SetActive(false);
			ScrollPanel panel = holder.AddComponent<ScrollPanel>();
			panel.folders = new[] { folder };
			panel.buttonPrefab = Ui.Button("File", null, "").gameObject;
			holder.SetActive(true);
			// The panel is expected to make one button per `.json` file, named without the
			// extension.
			Assert.Equal("Intro", panel.buttons.Single().name);
			Assert.Empty(Engine.exceptions);
		}
	}
}
