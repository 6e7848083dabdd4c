using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	// The older hub world, entered as its own scene "Hub" (no menu of the title screen leads there).
	public class HubTests : GameTest
	{
		public HubTests()
		{
			SceneManager.LoadScene("Hub");
			Host.Frames(2);
		}

		static string Scene { get { return SceneManager.GetActiveScene().name; } }
		static GameObject Go(string name) { return GameObject.Find(name); }
		static Transform Player { get { return Go("Player").transform; } }

		static void Hold(KeyCode key, int frames)
		{
			Input.SetKey(key, true);
			Host.Frames(frames);
			Input.SetKey(key, false);
			Host.Frames(1);
		}

		static void Mouse(Vector3 screen, int button, bool down)
		{
			Input.mousePosition = screen;
			Input.SetMouseButton(button, down);
			Host.Frames(1);
		}

		// A click at a point of the world (button 1: right click).
		static void ClickAt(Vector3 world, int button = 0)
		{
			Vector3 screen = Camera.main.WorldToScreenPoint(world);
			Mouse(screen, button, true);
			Mouse(screen, button, false);
		}

		static void Click(string name) { ClickAt(Go(name).transform.position); }

		static void Until(Func<bool> done, int frames = 900)
		{
			for (int i = 0; i < frames && !done(); i++) Host.Frames(1);
			Assert.True(done());
		}

		static List<GameObject> Made(string prefab)
		{
			return Host.Shown().Where(g => g.name == prefab + ".prefab(Clone)").ToList();
		}

		static void ToPS1()
		{
			Click("Billboard");
			Assert.True(Host.Click("Personal Spaces") && Host.Click("Personal Space 1"));
			Host.Frames(2);
			Assert.Equal("PS1", Scene);
		}

		[Fact]
		public void KeysAndClicksWalkThePlayerAndTheCameraFollows()
		{
			Transform camera = Camera.main.transform;
			Hold(KeyCode.D, 30);
			Assert.InRange(Player.position.x, 1.45f, 1.55f);
			Assert.True(camera.position.x > 1f);
			Hold(KeyCode.A, 60);
			Assert.InRange(Player.position.x, -1.55f, -1.45f);
			Assert.True(Player.localScale.x < 0f);

			ClickAt(new Vector3(2f, 3f, 0f), 1);
			Host.Frames(120);
			Assert.InRange(Player.position.x, 1.9f, 2.1f);

			// A turn and a hand raise asked for while walking happen once the walk ends.
			CharacterMoveScript walker = Player.GetComponent<CharacterMoveScript>();
			walker.MoveForward(1f);
			walker.TurnAroundWhenDoneMoving();
			walker.RaiseHandWhenDoneMoving();
			Host.Frames(2);
			Assert.True(Player.localScale.x > 0f);
			Until(() => !walker.isMoving(), 100);
			Host.Frames(1);
			Assert.True(Player.localScale.x < 0f && walker.isHandRaised);

			// A click on the barber shop walks the player there; on arrival its callback loads the shop.
			Click("Babershop");
			Host.Frames(120);
			Assert.Equal("Hub", Scene);
			Assert.InRange(Player.position.x, 6f, 8f);
			Assert.InRange(camera.position.x - Player.position.x, -1f, 1f);
			Until(() => Scene == "BarberShop");

			// There a click raises the shop's door; its exit leads back to the hub.
			Assert.Equal(-2.6f, Go("BarberDoor").transform.position.y);
			ClickAt(new Vector3(0f, 3f, 0f));
			Host.Frames(2);
			Assert.Equal(0f, Go("BarberDoor").transform.position.y);
			Click("Exit");
			Host.Frames(1);
			Assert.Equal("Hub", Scene);
		}

		[Fact]
		public void DoorsBoardsChairPodiumAndMenusDoWhatTheySay()
		{
			// E away from everything does nothing; at the billboard it opens its panel, which stops clicks on the world.
			Hold(KeyCode.E, 2);
			Assert.DoesNotContain("Billboard", Host.Screen());
			Hold(KeyCode.D, 80);
			Hold(KeyCode.E, 1);
			Assert.Contains("Billboard", Host.Screen());
			Host.Frames(1);
			Assert.False(Go("HubBridge").GetComponent<Collider2D>().enabled);
			Assert.True(Host.Click("X"));
			Host.Frames(1);
			Assert.True(Go("HubBridge").GetComponent<Collider2D>().enabled);
			Click("Newsboard");
			Assert.Contains("News: the new experiments are open", Host.Screen());
			Assert.True(Host.Click("X"));
			Host.Frames(1);

			ToPS1();
			Click("ExperimentBoard");
			Assert.Contains("[Emotional Contagion]", Host.Screen());
			Assert.True(Host.Click("X"));
			Host.Frames(1);
			Click("HouseDoor");
			Until(() => Scene != "PS1");
			Assert.Equal("PSIndoor", Scene);

			// The chair's button has the player walk to it and sit; the podium's has the player stand behind it.
			CharacterMoveScript walker = Player.GetComponent<CharacterMoveScript>();
			GameObject chair = Go("Chair");
			Click("Chair");
			walker.moveAndSit(chair.transform.position.x + chair.transform.localScale.x / 2, chair.transform.localScale.x > 0);
			Until(() => walker.isSit, 200);
			Assert.InRange(Player.position.x, 3.65f, 3.75f);
			Podium podium = Go("Podium").GetComponent<Podium>();
			Click("Podium");
			walker.moveToTarget(podium.transform.position.x);
			Until(() => podium.isPlayerBackpodium, 200);
			podium.addScore();
			Host.Frames(1);
			Assert.Equal("10", Go("Score").GetComponent<TextMesh>().text);

			// Menus: home, then E on the bridge to the hub, its side menu to the main menu, which enters the game.
			Assert.True(Host.Click("Home"));
			Host.Frames(2);
			Assert.Equal("PS1", Scene);
			Hold(KeyCode.A, 120);
			Hold(KeyCode.E, 1);
			Assert.Equal("Hub", Scene);
			Assert.DoesNotContain("[Main Menu]", Host.Screen());
			Assert.True(Host.Click("Menu") && Host.Click("Main Menu"));
			Host.Frames(2);
			Assert.Equal("MainMenu", Scene);
			Assert.True(Host.Click("Enter Game"));
			Host.Frames(2);
			Assert.Equal("PS1", Scene);
		}

		[Fact]
		public void ScenesGrowFromTheirCatalogsAsThePlayerWalks()
		{
			Assert.Empty(Made("Billboard"));
			Hold(KeyCode.D, 60);
			Assert.Equal(new[] { 36f }, Made("Billboard").Select(g => g.transform.position.x));
			Assert.Equal(2, Made("HubViewBackGround").Count);

			Click("HubBridge");
			Until(() => Scene == "PS1");
			Hold(KeyCode.D, 60);
			Assert.Equal(19.5f, Made("Castle").Single().transform.position.x);
			Assert.Empty(Made("House"));
			Assert.Equal("PS2", ((SceneUnit)PSScenePool.getInstance().PSSceneUnitList[0]).SceneUnitName);

			Click("ExperimentBoard");
			Assert.True(Host.Click("Emotional Contagion"));
			Host.Frames(2);
			Assert.Equal("EmotionalContagion", Scene);
			Assert.Equal(0f, Made("Background").Single().transform.position.x);
			Assert.Equal(4.156f, Made("Counter").Single().transform.position.x);
			Input.SetKey(KeyCode.D, true);
			ClickAt(new Vector3(10f, 0f, 0f), 1);
			Host.Frames(30);
			Input.SetKey(KeyCode.D, false);
			Assert.Equal(16f, Made("BlueBackground").Single().transform.position.x);
			Assert.Equal(2, ScenePool.getInstance().SceneUnitList.Count);

			// Home by the side menu and back: each scene builds again as on its first visit.
			Do("click Menu", "click Home");
			Hold(KeyCode.D, 60);
			Assert.Equal(19.5f, Made("Castle").Single().transform.position.x);
			Assert.Equal(2, PSSceneUnitCatalog.getInstance().SceneUnitList.Count);
			Click("ExperimentBoard");
			Do("click Emotional Contagion");
			Assert.Equal(4.156f, Made("Counter").Single().transform.position.x);
			Assert.Single(Made("Background"));
		}

		[Fact]
		public void InventoryDropsSpeechBubblesAndDialogPages()
		{
			ToPS1();
			Click("HouseDoor");
			Until(() => Scene == "PSIndoor");

			// The inventory's first slot (top right) dragged onto the desk gives it the item; a drop on the floor keeps it.
			// A droppable behind another script (the boss given a desk's script) takes the item too.
			Go("Boss").AddComponent<DeskScript>();
			Vector3 slot = new Vector3(814f, 738f, 0f), desk = Camera.main.WorldToScreenPoint(Go("Desk").transform.position);
			foreach (Vector3 to in new[] { desk, Camera.main.WorldToScreenPoint(new Vector3(0f, 3f, 0f)), desk, Camera.main.WorldToScreenPoint(Go("Boss").transform.position) })
			{
				Mouse(slot, 0, true);
				Mouse(to, 0, true);
				Mouse(to, 0, false);
			}
			Assert.Equal(new[] { "drop Apple 0 successfully on desk", "drop Apple 1 successfully on desk", "drop Apple 2 successfully on desk" }, Debug.log.Where(l => l.StartsWith("drop")));

			// The boss's bubble opens on a click on him and closes on a click elsewhere.
			NPCBossScript boss = Go("Boss").GetComponent<NPCBossScript>();
			System.Reflection.FieldInfo shown = typeof(NPCBossScript).GetField("displayDialog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			Click("Boss");
			Assert.True((bool)shown.GetValue(boss));
			// Its page buttons and choices are drawn inside the bubble, where a click reaches them.
			Assert.Contains("1: You can add any GUI element here, ...", Host.Screen());
			Do("click " + Host.Screen().First(l => l.StartsWith("[button at")).Trim('[', ']'));
			Assert.Contains("[Yellow]", Host.Screen());
			Do("click Red");
			Assert.Contains("3: This is a sentence. This is a sentence. This is a sentence. This is a sentence. This is a sentence. This is a sentence.", Host.Screen());
			ClickAt(new Vector3(0f, 3f, 0f));
			Assert.False((bool)shown.GetValue(boss));

			Assert.True(Host.Click("Hub"));
			Host.Frames(2);
			Click("Billboard");
			Assert.True(Host.Click("Emotional Contagion"));
			Host.Frames(2);
			GameObject scientist = Go("Scientist");
			ScriptorSceneControl control = Go("SceneControl").GetComponent<ScriptorSceneControl>();

			// A click on the scientist: his line holds the player until it is clicked.
			Do("click Scientist");
			Assert.Contains(Host.Screen(), l => l.StartsWith("[Welcome to the lab.") && l.Length > 90);
			ClickAt(new Vector3(3f, 0f, 0f), 1);
			Host.Frames(20);
			Assert.Equal(0f, Player.position.x);
			Do("click Dialogbox");
			Assert.DoesNotContain(Host.Screen(), l => l.StartsWith("[Welcome"));
			ClickAt(new Vector3(3f, 0f, 0f), 1);
			Host.Frames(20);
			Assert.True(Player.position.x > 0.5f);

			// Clicked again he offers choices, a page each; a pager turns to its page, a click on the choice picks it.
			Do("click Scientist");
			Assert.Contains("[Stay calm]", Host.Screen());
			Assert.True(Camera.main.GetComponent<ExperimentCameraMovement>().isInExperiment);
			Do("click Pager2");
			Assert.Contains("[Walk away]", Host.Screen());
			Do("click Walk away");
			Assert.DoesNotContain("[Walk away]", Host.Screen());
			Assert.Equal(2, control.nextChoice);
			Assert.True(control.switchToNext);

			// The speech bubble: a line clicked away, then choices paged with its arrows and selected.
			CharacterSpeakScriptBubblebox bubble = scientist.GetComponent<CharacterSpeakScriptBubblebox>();
			control.onDetection = false;
			bubble.speakDialog("Pick one");
			Host.Frames(1);
			Assert.True(Host.Click("Pick one"));
			Assert.True(control.onDetection);
			bubble.speakChoice(new List<string> { "Yes", "No" });
			Host.Frames(1);
			Assert.True(Host.Click(">"));
			Assert.Contains("[No]", Host.Screen());
			Assert.True(Host.Click("Select"));
			Assert.Equal(1, control.nextChoice);
			Assert.DoesNotContain("[No]", Host.Screen());
		}

		[Fact]
		public void ExperimentUnitsBuildWhateverStartsFirstAndSkipUnknownOrEmptyUnits()
		{
			SceneManager.LoadScene("EmotionalContagion");
			Host.Frames(2);
			// A generator whose callback starts after it still builds its first unit.
			GameObject gen = new GameObject("SecondGenerator");
			gen.AddComponent<SceneGenerator>();
			SceneGeneratorCallBack back = gen.AddComponent<SceneGeneratorCallBack>();
			Host.Frames(1);
			Assert.Empty(Engine.exceptions);
			Assert.Equal(2, Made("Counter").Count);
			back.generateNewExperiment(new Vector3(32f, 1.25f, 10f), "Nowhere", true);
			Assert.Single(ScenePool.getInstance().SceneUnitList);
			SceneUnitCatalog catalog = new SceneUnitCatalog();
			catalog.AddSceneUnit(new TransitionSceneUnit());
			Assert.Single(catalog.getSceneByType(SceneUnit.EnvironmentType.water));
		}
	}
}
