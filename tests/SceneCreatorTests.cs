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
		BookNavigation book;

		// A project with "Scene 1" open in the scene creator; the library also holds a prop with a variable.
		public SceneCreatorTests()
		{
			GameObject hourglass = new GameObject("Hourglass", typeof(SpriteRenderer));
			hourglass.GetComponent<SpriteRenderer>().sprite = Ui.Sprite("Hourglass");
			TimerPD timer = hourglass.AddComponent<TimerPD>();
			timer.variableNames = new List<string> { "seconds" };
			timer.variableValues = new List<string> { "3" };
			timer.variableTypes = new List<VariableType> { VariableType.Number };
			GameControl.instance.resources.Add("Hourglass", Engine.MakeAsset(hourglass), new[] { "Embrace", "Prefabs" }, "");
			Do("click Create Project", "click New Project/Edit", "click Create Scene", "click Scene 1/Layout");
			book = BookNavigation.instance;
		}

		static void Do(params string[] lines)
		{
			foreach (string line in lines) Assert.Null(Host.Do(line));
		}

		static void MouseAt(Vector2 world)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(world);
			Host.Frames(2);
		}

		static void Click(int button, bool down)
		{
			Input.SetMouseButton(button, down);
			Host.Frames(2);
		}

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
			Drag(book.creatorPos.transform.position, at);
			return book.grabbedGO;
		}

		static List<string> Screen() { return Host.Screen(); }

		static void Near(Vector3 expected, Vector3 actual)
		{
			Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", was " + actual);
		}

		[Fact]
		public void J16_TabsPagesAndSearch()
		{
			Assert.Contains("[Armchair]", Screen());
			Assert.DoesNotContain("[Rug]", Screen());
			Do("click >");
			Assert.Contains("[Rug]", Screen());
			Assert.DoesNotContain("[Armchair]", Screen());
			Assert.Contains("2", Screen());
			Do("click <", "type Search Ru");
			Assert.Equal(new[] { "[Rug]" }, Screen().Where(l => l == "[Lamp]" || l == "[Rug]" || l == "[Armchair]").ToArray());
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
			Do("click Objects", "frames 40");
			Assert.Contains("[Armchair]", Screen());
			Assert.Contains("[Vase]", Screen());
			Assert.Contains("1-2", Screen());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void J17_PlaceAnObject()
		{
			Do("click Lamp", "type TubeName Reading lamp");
			GameObject held = book.created;
			Assert.Equal("Lamp(1)", held.name);
			Near((Vector2)book.creatorPos.transform.position, (Vector2)held.transform.position);
			MouseAt(book.creatorPos.transform.position);
			Click(0, true);
			MouseAt(new Vector2(2f, 1f));
			Near(new Vector2(2f, 1f), (Vector2)held.transform.position);
			Click(0, false);
			GameObject lamp = book.grabbedGO;
			Assert.Equal("Lamp(1)", lamp.name);
			Near(new Vector3(2f, 1f, -5f), lamp.transform.position);
			Assert.Equal("Furniture", lamp.transform.parent.name);
			Assert.Equal("Reading lamp", lamp.GetComponent<GenericObjectActions>().refrenceName);
			Assert.False(book.creatorPos.transform.parent.gameObject.activeSelf);
			Assert.Equal("Lamp(2)", Place("Lamp", new Vector2(-2f, 1f)).name);
			Assert.Contains("[Lamp(2)]", Screen());
			Assert.Contains("[Lamp(1)]", Screen());
			Assert.Empty(Engine.exceptions);
		}
	}
}
