/*
 * Exercises the scene creator end to end: it simulates mouse input and runs scripted steps, then
 * checks scene objects, the on-screen text and BookNavigation's state. xUnit builds a new instance
 * for each test, so the constructor runs before every test. It registers an Hourglass prop
 * carrying a TimerPD with two number variables, creates a project and a scene, and opens that
 * scene's layout. The mouse helpers set Input.mousePosition or a button and then step frames, so
 * the game's update loop sees each input before the next one. Each test ends by asserting that
 * Engine.exceptions is empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class SceneCreatorTests : GameTest
	{
		/// <summary>
		/// Cached BookNavigation instance; J24 reassigns it after the layout is reopened, so later
		/// reads use the instance for the reloaded scene.
		/// </summary>
		BookNavigation book;
		/// <summary>
		/// Kept so J24 can null the registered prefab's values after a save and check that saved
		/// values still load.
		/// </summary>
		TimerPD timer;

		// A project with "Scene 1" open in the scene creator; the library also holds a prop with a variable.
		public SceneCreatorTests()
		{
			// The SpriteRenderer, given the Hourglass sprite just below, is what gives the prop a
			// visible body on the stage.
			GameObject hourglass = new GameObject("Hourglass", typeof(SpriteRenderer));
			hourglass.GetComponent<SpriteRenderer>().sprite = Ui.Sprite("Hourglass");
			timer = hourglass.AddComponent<TimerPD>();
			// The three lists run in parallel: index 0 is seconds (Number, value 3) and index 1 is
			// minutes (Number, value 0); J21 expects that 3 in the property panel.
			timer.variableNames = new List<string> { "seconds", "minutes" };
			timer.variableValues = new List<string> { "3", "0" };
			timer.variableTypes = new List<VariableType> { VariableType.Number, VariableType.Number };
			// Registered under Embrace/Prefabs; J21 and J24 reach it in the book by searching for
			// Hour.
			GameControl.instance.resources.Add("Hourglass", Engine.MakeAsset(hourglass), new[] { "Embrace", "Prefabs" }, "");
			// The order matters: the project must exist before its Edit button can be clicked, and
			// the scene before its Layout button.
			Do("click Create Project", "click New Project/Edit", "click Create Scene", "click Scene 1/Layout");
			book = BookNavigation.instance;
		}

		/// <summary>
		/// Converts a stage point to screen pixels through the main camera, so tests can work in
		/// world units; the two frames let the game read the new position.
		/// </summary>
		static void MouseAt(Vector2 world)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(world);
			Host.Frames(2);
		}

		/// <summary>
		/// Button 0 is the left button and 1 the right; the tests use a right click to open a
		/// placed prop's menu or property panel.
		/// </summary>
		static void Click(int button, bool down)
		{
			Input.SetMouseButton(button, down);
			Host.Frames(2);
		}

		/// <summary>
		/// Press, move while held, then release; because every step advances frames, the game sees
		/// a down, a move and an up as separate events.
		/// </summary>
		static void Drag(Vector2 from, Vector2 to)
		{
			MouseAt(from);
			Click(0, true);
			MouseAt(to);
			Click(0, false);
		}

		// Picks an object of the book and drags it out of the tube onto the stage.
		GameObject Place(string name, Vector2 at)
		{
			Do("click " + name);
			// creatorPos marks where the chosen object waits in the tube, so the drag has to start
			// there.
			Drag(book.creatorPos.transform.position, at);
			// Returns the object the editor itself marks as grabbed after the drop; that is the
			// object later layer buttons act on.
			return book.grabbedGO;
		}

		/// <summary>
		/// Library entries and layer rows show up as bracketed names such as [Rug]; plain labels
		/// such as page number 2 show up bare.
		/// </summary>
		static List<string> Screen() { return Host.Screen(); }

		// The rows of the layers list, front first.
		static string[] Rows()
		{
			// Keeps only a bracketed word followed by a number in parentheses: [Lamp(1)] matches,
			// while [Lamp] and [Add...] do not, so book entries and buttons are filtered out.
			return Screen().Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\[\w+\(\d+\)\]$")).ToArray();
		}

		/// <summary>
		/// Counts active direct children tagged circle; the tests expect 4 on the selected object
		/// and 0 on any other.
		/// </summary>
		static int Handles(GameObject go)
		{
			return go.transform.Cast<Transform>().Count(t => t.CompareTag("circle") && t.gameObject.activeSelf);
		}

		static void Near(Vector3 expected, Vector3 actual)
		{
			// Accepts any distance under 0.001 to absorb rounding from screen and world
			// conversion; a Vector2 argument becomes a Vector3 with z 0, so only x and y are
			// compared.
			Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", was " + actual);
		}

		[Fact]
		public void J16_TabsPagesAndSearch()
		{
			Assert.Contains("[Armchair]", Screen());
			Assert.DoesNotContain("[Rug]", Screen());
			// The next-page button replaces the first page's items with the second page's and
			// shows page number 2.
			Do("click >");
			Assert.Contains("[Rug]", Screen());
			Assert.DoesNotContain("[Armchair]", Screen());
			Assert.Contains("2", Screen());
			Do("type Search Ru");
			// Only the three known furniture names are compared, so other visible text cannot
			// affect the check.
			Assert.Equal(new[] { "[Rug]" }, Screen().Where(l => l == "[Lamp]" || l == "[Rug]" || l == "[Armchair]").ToArray());
			Assert.Contains("1", Screen());
			Assert.DoesNotContain("2", Screen());
			// Typing an empty search clears the filter before the tab changes.
			Do("type Search ", "click Backgrounds");
			Assert.Contains("[Park]", Screen());
			Assert.DoesNotContain("[Lamp]", Screen());
			Do("type Search Pa");
			Assert.Contains("[Park]", Screen());
			Assert.DoesNotContain("[Office]", Screen());
			Do("click Characters");
			Assert.DoesNotContain("[Park]", Screen());
			Do("click Objects");
			Assert.Contains("[Armchair]", Screen());
			// Clicking the already open Objects tab and waiting 40 frames must show Armchair and
			// Rug together, plus a label that begins with 1-.
			Do("click Objects", "frames 40");
			Assert.Contains("[Armchair]", Screen());
			Assert.Contains("[Rug]", Screen());
			Assert.Contains(Screen(), l => l.StartsWith("1-"));
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J17_PlaceAnObject()
		{
			// Close with an object in the tube discards it: no Couch(1) exists and the tube's
			// parent is hidden.
			Do("click Couch", "click Close");
			Assert.Null(GameObject.Find("Couch(1)"));
			Assert.False(book.creatorPos.transform.parent.gameObject.activeSelf);
			// The TubeName text becomes the reference name that the placed lamp carries.
			Do("click Lamp", "type TubeName Reading lamp");
			GameObject held = book.created;
			Assert.Equal("Lamp(1)", held.name);
			// created is the object waiting in the tube, which sits at creatorPos before any drag.
			Near((Vector2)book.creatorPos.transform.position, (Vector2)held.transform.position);
			MouseAt(book.creatorPos.transform.position);
			Click(0, true);
			MouseAt(new Vector2(2f, 1f));
			// While the button is held, the object follows the mouse.
			Near(new Vector2(2f, 1f), (Vector2)held.transform.position);
			Click(0, false);
			GameObject lamp = book.grabbedGO;
			Assert.Equal("Lamp(1)", lamp.name);
			// Placed furniture gets z -5; J24 expects the same local z after a reload.
			Near(new Vector3(2f, 1f, -5f), lamp.transform.position);
			Assert.Equal("Furniture", lamp.transform.parent.name);
			Assert.Equal("Reading lamp", lamp.GetComponent<GenericObjectActions>().refrenceName);
			Assert.False(book.creatorPos.transform.parent.gameObject.activeSelf);
			// Names count up for each kind, so the second lamp becomes Lamp(2).
			Assert.Equal("Lamp(2)", Place("Lamp", new Vector2(-2f, 1f)).name);
			Assert.Contains("[Lamp(2)]", Screen());
			Assert.Contains("[Lamp(1)]", Screen());
			// a placed object dragged while another waits in the tube leaves that one waiting
			Do("click Couch");
			// (-2, 1) is where Lamp(2) was placed, so this drag moves a placed object and not the
			// couch in the tube.
			Drag(new Vector2(-2f, 1f), new Vector2(-3f, 1f));
			Assert.True(book.created.GetComponent<AdjustableObject>().inTube);
			Assert.DoesNotContain("[Couch(1)]", Screen());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J18_MoveLayerLockDeleteAndHandles()
		{
			GameObject lamp = Place("Lamp", new Vector2(2f, 1f));
			GameObject couch = Place("Couch", new Vector2(-2f, -1f));
			// Rows run front first, so the couch placed last heads the list.
			Assert.Equal(new[] { "[Couch(1)]", "[Lamp(1)]" }, Rows());
			// the object just placed is the one the buttons move
			Do("click To Back");
			Assert.Equal(new[] { "[Lamp(1)]", "[Couch(1)]" }, Rows());
			Do("click Forward");
			Assert.Equal(new[] { "[Couch(1)]", "[Lamp(1)]" }, Rows());
			// Grabbing the lamp at its position selects it, so the buttons below act on it.
			Drag(new Vector2(2f, 1f), new Vector2(3f, 2f));
			Near(new Vector2(3f, 2f), (Vector2)lamp.transform.position);
			Do("click To Front");
			Assert.Equal(new[] { "[Lamp(1)]", "[Couch(1)]" }, Rows());
			Do("click Backward");
			Assert.Equal(new[] { "[Couch(1)]", "[Lamp(1)]" }, Rows());
			Do("click Forward");
			// Front in the list means the lower z: after Forward the lamp's z is below the
			// couch's, and after To Back it is above.
			Assert.True(lamp.transform.position.z < couch.transform.position.z);
			Do("click To Back");
			Assert.True(lamp.transform.position.z > couch.transform.position.z);
			// With Lock X on, the drag to (5, 0) changes only y and leaves (3, 0); the second
			// click turns the lock off.
			Do("click Lock X");
			Drag(new Vector2(3f, 2f), new Vector2(5f, 0f));
			Near(new Vector2(3f, 0f), (Vector2)lamp.transform.position);
			Do("click Lock X");
			// Only the selected lamp shows its four corner handles.
			Assert.Equal(4, Handles(lamp));
			Assert.Equal(0, Handles(couch));
			// Adjust brings up Add... and moves the four handles to the couch.
			Do("click Adjust");
			Assert.Contains("[Add...]", Screen());
			Assert.Equal(4, Handles(couch));
			Do("click Add...");
			Assert.Equal(0, Handles(lamp) + Handles(couch));
			// Delete destroys the lamp; Unity's overloaded == makes a destroyed object compare
			// equal to null, and sceneGOs and the rows drop it.
			Do("key Delete");
			Assert.True(lamp == null);
			Assert.Equal(new[] { couch }, book.sceneGOs);
			Assert.Equal(new[] { "[Couch(1)]" }, Rows());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J19_ScaleAndFlipByACorner()
		{
			GameObject lamp = Place("Lamp", new Vector2(2f, 1f));
			// With scale 1 at (2, 1), the corner handle is at (2.5, 1.5) and the opposite corner
			// at (1.5, 0.5). Moving the corner by (1, 1) while the opposite corner stays fixed
			// gives scale 2 and a centre of (2.5, 1.5).
			Drag(new Vector2(2.5f, 1.5f), new Vector2(3.5f, 2.5f));
			Near(new Vector3(2f, 2f, 1f), lamp.transform.localScale);
			Near(new Vector2(2.5f, 1.5f), (Vector2)lamp.transform.position);
			Assert.False(lamp.GetComponent<SpriteRenderer>().flipX);
			// Now the top-left corner is (1.5, 2.5) and the fixed corner is (3.5, 0.5). Dragging
			// to (4.5, -0.5) crosses that corner on both axes, giving a 1-unit box centred at (4,
			// 0); flipX and flipY are set while the scale stays positive.
			Drag(new Vector2(1.5f, 2.5f), new Vector2(4.5f, -0.5f));
			Near(new Vector3(1f, 1f, 1f), lamp.transform.localScale);
			Near(new Vector2(4f, 0f), (Vector2)lamp.transform.position);
			Assert.True(lamp.GetComponent<SpriteRenderer>().flipX);
			Assert.True(lamp.GetComponent<SpriteRenderer>().flipY);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J20_SetTheBackground()
		{
			SpriteRenderer stage = GameObject.Find("SceneBackground").GetComponent<SpriteRenderer>();
			// A new scene starts on Background9.
			Assert.Equal("Background9", stage.sprite.name);
			Do("click Backgrounds", "click Park");
			Assert.Equal("Park", stage.sprite.name);
			// The chosen name is also held in SceneSaveLoad.instance.background.
			Assert.Equal("Park", SceneSaveLoad.instance.background);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J21_VariablesAndReferenceName()
		{
			// The search brings Hourglass into the listed items so Place can click it.
			Do("type Search Hour");
			GameObject hourglass = Place("Hourglass", new Vector2(-2f, -1f));
			// A right click on the prop just placed opens its property panel, which shows the
			// default reference name and seconds at 3 from the prefab's lists.
			Click(1, true);
			Click(1, false);
			Assert.Contains("ReferenceName: <Hourglass(1)>", Screen());
			Assert.Contains("seconds", Screen());
			Assert.Contains("ReferenceName(Clone): <3>", Screen());
			// each value field is a clone of the same name, found beside its variable's name
			Do("type ReferenceName Timer", "type minutes/ReferenceName(Clone) 1", "type seconds/ReferenceName(Clone) 10", "click Save");
			// Save closes the panel and writes the edited values into the prop's components.
			Assert.DoesNotContain("seconds", Screen());
			Assert.Equal("Timer", hourglass.GetComponent<GenericObjectActions>().refrenceName);
			Assert.Equal("10 1", hourglass.GetComponent<TimerPD>().variables["seconds"].value + " " + hourglass.GetComponent<TimerPD>().variables["minutes"].value);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J22_LayersListRows()
		{
			GameObject lamp = Place("Lamp", new Vector2(2f, 1f));
			GameObject couch = Place("Couch", new Vector2(-2f, -1f));
			GameObject fern = Place("Fern", new Vector2(0f, -3f));
			// Three placements, listed newest first.
			Assert.Equal(new[] { "[Fern(1)]", "[Couch(1)]", "[Lamp(1)]" }, Rows());
			// A click selects the object; it does not follow the mouse after.
			Do("click Lamp(1)", "mouse 100 100");
			Assert.Same(lamp, book.grabbedGO);
			Near(new Vector2(2f, 1f), (Vector2)lamp.transform.position);
			// The Visible toggle in a row hides its object; a second click shows it again.
			Do("click Couch(1)/Visible");
			Assert.False(couch.activeSelf);
			// Locked on the lamp's row keeps the following drag from moving it.
			Do("click Couch(1)/Visible", "click Lamp(1)/Locked");
			Assert.True(couch.activeSelf);
			Drag(new Vector2(2f, 1f), new Vector2(3f, 3f));
			Near(new Vector2(2f, 1f), (Vector2)lamp.transform.position);
			// The rows stand in the panel from its top (y 634) down, each 30 high, their handles at x 827.
			Do("mouse 827 559", "press", "mouse 827 650", "release");
			Assert.Equal(new[] { "[Lamp(1)]", "[Fern(1)]", "[Couch(1)]" }, Rows());
			Assert.True(lamp.transform.position.z < fern.transform.position.z && fern.transform.position.z < couch.transform.position.z);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J23_ZoomAndGridSnapping()
		{
			// With snapping on, the cursor marker rounds to whole units, so (1.13, 0.77) becomes
			// (1, 1).
			Do("click Snap to grid");
			MouseAt(new Vector2(1.13f, 0.77f));
			Near(new Vector3(1f, 1f, -0.21f), GameObject.Find("mouse").transform.position);
			// The drop at (2.2, 1.1) snaps to (2, 1).
			GameObject lamp = Place("Lamp", new Vector2(2.2f, 1.1f));
			Near(new Vector2(2f, 1f), (Vector2)lamp.transform.position);
			Do("click Snap to grid");
			// A negative wheel value zooms out in steps: the size is near 6 after 6 frames and
			// ends at exactly 10 after 60 more; a positive value held for 60 frames ends at
			// exactly 2.
			Input.SetAxis("Mouse ScrollWheel", -0.1f);
			Host.Frames(6);
			Assert.InRange(Camera.main.orthographicSize, 5.99f, 6.01f);
			Host.Frames(60);
			Assert.Equal(10f, Camera.main.orthographicSize);
			Input.SetAxis("Mouse ScrollWheel", 0.1f);
			Host.Frames(60);
			Assert.Equal(2f, Camera.main.orthographicSize);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J24_SaveLeaveAndReopen()
		{
			// The scene's script holds a custom variable, as the scriptor leaves it.
			Do("key Escape", "frames 2");
			// DefaultScene.json from the build output supplies the layout the scene starts from.
			string json = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "DefaultScene.json"));
			// The Replace only applies if the file contains the exact text "variables":[] with no
			// spaces; it turns that into a one-entry list holding score.
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", json.Replace("\"variables\":[]", "\"variables\":[{\"name\":\"score\",\"type\":0,\"value\":\"5\"}]"));
			Do("click Scene 1/Layout");
			// The layout scene was left and loaded again, so the cached book is refreshed.
			book = BookNavigation.instance;
			Place("Lamp", new Vector2(2f, 1f));
			Drag(new Vector2(2.5f, 1.5f), new Vector2(3.5f, 2.5f));
			Do("type Search Hour");
			Place("Hourglass", new Vector2(-2f, -1f));
			Click(1, true);
			Click(1, false);
			// The value typed into ReferenceName(Clone) is checked below as seconds; leaving
			// through Project saves the scene.
			Do("type ReferenceName Timer", "type ReferenceName(Clone) 10", "click Save", "click Backgrounds", "click Park", "click Project");
			Assert.Equal("projectScreen", SceneManager.GetActiveScene().name);
			string saved = File.ReadAllText(Path.Combine(assets, "NewProjectSystem", "00_New Project", "01_Scene 1.json"));
			Assert.Contains("\"score\"", saved);
			Assert.Contains("\"Park\"", saved);

			Do("click Scene 1/Layout");
			GameObject lamp = GameObject.Find("Lamp(1)"), hourglass = GameObject.Find("Hourglass(1)");
			Assert.Equal("Furniture", lamp.transform.parent.name);
			// The lamp comes back with its corner-scaled result: position (2.5, 1.5) and scale 2.
			Near(new Vector3(2.5f, 1.5f, -5f), lamp.transform.localPosition);
			Near(new Vector3(2f, 2f, 1f), lamp.transform.localScale);
			// The hourglass z of -5.01 is slightly below the lamp's -5, which matches its place in
			// front in the rows.
			Near(new Vector3(-2f, -1f, -5.01f), hourglass.transform.localPosition);
			Assert.Equal("Timer", hourglass.GetComponent<GenericObjectActions>().refrenceName);
			Assert.Equal("10", hourglass.GetComponent<TimerPD>().variables["seconds"].value);
			Assert.Equal("Park", GameObject.Find("SceneBackground").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(new[] { "[Hourglass(1)]", "[Lamp(1)]" }, Rows());
			// The custom variable added before editing survives the save and the reload.
			Assert.Equal("score", IteratorUtilities.states.customVariables.variables[0].name);
			// a prop whose prefab holds no values still takes the saved ones
			Do("click Project");
			// timer is the very component added to the library, so nulling its values changes the
			// prefab used when the layout reloads.
			timer.variableValues = null;
			Do("click Scene 1/Layout");
			Assert.Equal("10", GameObject.Find("Hourglass(1)").GetComponent<TimerPD>().variables["seconds"].value);
			Assert.Empty(Engine.exceptions);
		}

		// The older machine, a scene of its own: a block fills the machine, its item is dragged onto the grid and flipped from its menu.
		[Fact]
		public void J25_OlderCreatorMachine()
		{
			Do("load CreatorMachine");
			FurnitureCreator fc = GameObject.Find("FurnitureCreator").GetComponent<FurnitureCreator>();
			// The grab point is 0.2 units up and right of the FurnitureCreator's position.
			Vector2 holder = fc.transform.position + new Vector3(0.2f, 0.2f, 0f);
			// Clicking the block at (4.5, 0) fills the machine with a Chair clone tagged
			// CreatorItem.
			MouseAt(new Vector2(4.5f, 0f));
			Click(0, true);
			Click(0, false);
			GameObject chair = GameObject.FindGameObjectWithTag("CreatorItem");
			Assert.Equal("Chair(Clone)", chair.name);
			// Dropping the item on the grid renames it Chair_0, adds it to furnList, and records
			// origin indices 9 and 6.
			Drag(holder, new Vector2(0.1f, 0.1f));
			Assert.Equal("Chair_0", chair.name);
			Assert.Equal(new[] { chair }, fc.furnList);
			Assert.Equal(new[] { 9, 6 }, new[] { chair.GetComponent<AdjustableObject>().originWidthIndex, chair.GetComponent<AdjustableObject>().originHeightIndex });
			MouseAt(new Vector2(4.5f, 0f));
			Click(0, true);
			Click(0, false);
			GameObject second = GameObject.FindGameObjectWithTag("CreatorItem");
			Drag(holder, new Vector2(0.1f, 0.1f));
			// A second item dropped at the same spot is not added, so furnList still holds one
			// entry.
			Assert.Single(fc.furnList);
			// a block with no prefab leaves the machine's item in place
			fc.Door = null;
			MouseAt(new Vector2(4.5f, 1.5f));
			Click(0, true);
			Click(0, false);
			Assert.Equal("FurnitureHolder", second.transform.parent.name);
			// A right click on the placed chair opens its menu; Flip makes its x scale negative
			// and closes the menu.
			MouseAt(chair.transform.position);
			Click(1, true);
			Click(1, false);
			Assert.Contains("[Flip]", Screen());
			Do("click Flip");
			Assert.True(chair.transform.localScale.x < 0f);
			Assert.DoesNotContain("[Flip]", Screen());
			Animator list = GameObject.Find("FurnitureBook").GetComponent<Animator>();
			// The transition added here lets the test see, from the state reached, that clicking
			// Furniture sets isMoving within two frames.
			list.AddTransition("IdleOut", "MoveIn", "isMoving");
			list.Play("IdleOut");
			Do("click Furniture", "frames 2");
			Assert.True(list.GetCurrentAnimatorStateInfo(0).IsName("MoveIn"));
			Assert.Empty(Engine.exceptions);
		}
	}
}
