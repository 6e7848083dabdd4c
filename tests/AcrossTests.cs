/*
 * Integration tests that drive the game through the GameTest host, where Do runs scripted steps
 * such as clicks and frame waits, Host reads the screen and sends keys, and every test ends by
 * asserting that Engine.exceptions is empty. The constructor leaves "New Project" with "Scene 1"
 * on the project screen; tests then overwrite that scene's save through
 * SaveToPrefs.changeSceneJSON with JSON built by Script, Say and Place before playing or opening
 * it. Read and Write reach files below the assets folder, where the saves are checked, and Server
 * serves a folder over HTTP for the asset-server test.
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
	public class AcrossTests : GameTest
	{
		/// <summary>
		/// Name of the scene now active, which the tests compare after each hop.
		/// </summary>
		string Active { get { return SceneManager.GetActiveScene().name; } }

		/// <summary>
		/// Paths are relative to the assets folder, so "Descriptions/Park.json" reads the file the
		/// descriptor writes there.
		/// </summary>
		string Read(string path)
		{
			return File.ReadAllText(Path.Combine(assets, path));
		}

		/// <summary>
		/// Creates the missing folders first, so nested paths such as root +
		/// "/scriptor/Old/Extra.json" can be written into a fresh tree.
		/// </summary>
		void Write(string path, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(assets, path)));
			File.WriteAllText(Path.Combine(assets, path), text);
		}

		// A project "New Project" with "Scene 1", open on the project screen.
		public AcrossTests()
		{
			Do("click Create Project", "click New Project/Edit", "click Create Scene");
		}

		/// <summary>
		/// A dialog node spoken by "None"; next stays -1 unless given, as in Say(1, "At the park",
		/// 2), which links node 1 to node 2.
		/// </summary>
		static DialogStateNode Say(int index, string text, int next = -1)
		{
			return new DialogStateNode { index = index, next = next, owner = "None", content = text };
		}

		// A saved script as the scriptor writes it: the head sticker first, then the nodes.
		static string Script(string scene, string descriptor, params StateNode[] nodes)
		{
			// Wraps the bare scene name in a MadScene with background "Background9" and no
			// furniture.
			return Script(new MadScene(scene) { background = "Background9" }, descriptor, nodes);
		}

		/// <summary>
		/// Needs at least one node, since the head links to nodes[0].index; Dictionary.Add throws
		/// if two nodes share an index, including the head's 0. Example: Script("Scene 1", null,
		/// Say(1, "Hello")) gives node 0, a Timer_0 action with parameter "0" whose next is 1, then
		/// the dialog node 1.
		/// </summary>
		static string Script(MadScene scene, string descriptor, params StateNode[] nodes)
		{
			SceneSavedStates s = new SceneSavedStates { scene = scene, descriptorName = descriptor };
			s.customVariables = new CustomVariables(new List<Variable>());
			s.dictNodes = new Dictionary<int, Dictionary<string, string>>();
			StateNode head = new ActionStateNode { index = 0, next = nodes[0].index, actionTarget = "Timer_0", pList = new List<string> { "0" } };
			foreach (StateNode n in new[] { head }.Concat(nodes)) s.dictNodes.Add(n.index, n.toDict(new Dictionary<string, string>()));
			return JsonConvert.SerializeObject(s, Formatting.Indented);
		}

		/// <summary>
		/// Each piece of furniture gets its given name as both name and refrenceName, and unit
		/// size; Bob looks it up by that name after a save.
		/// </summary>
		static MadScene Place(string scene, string background, params string[] furniture)
		{
			return new MadScene(scene) { background = background, furniture = furniture.Select(f => new Furniture { name = f, refrenceName = f, size = Vector3.one }).ToList() };
		}

		/// <summary>
		/// Starts Scene 1 from the project screen's Play entry and waits 12 frames for the runner
		/// to load.
		/// </summary>
		void Play()
		{
			Do("click Scene 1/Play", "frames 12");
			Assert.Equal("ScenarioRunner", Active);
		}

		/// <summary>
		/// Loads a scene directly, bypassing the navigation bar, and gives it 2 frames to start.
		/// </summary>
		void Open(string scene)
		{
			SceneManager.LoadScene(scene);
			Do("frames 2");
		}

		[Fact]
		public void NavigationBarHopsFromTheRunnerAndLoadScenesOpensTheEditors()
		{
			// The script names Park.json as its descriptor, and the written Park.json lists Scene
			// 1, so the runner's Descriptor button has a description to open.
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Script("Scene 1", "Park.json", Say(1, "Hello")));
			Write("Descriptions/Park.json", JsonConvert.SerializeObject(new Descriptor("Park", "", "") { scriptNames = new[] { "Scene 1" } }));
			Play();
			Assert.Contains("New Project > Scene 1", Host.Screen());
			Assert.Contains("Hello", Host.Screen());
			// The runner shows no Play button of its own: Host.Click returns false when nothing by
			// that name is on screen.
			Assert.False(Host.Click("Play"));
			Do("click Script");
			Assert.Equal("scriptor", Active);
			Assert.Equal("Scene 1", GameControl.instance.sceneName);
			Assert.Equal("Scene 1", SceneSaveLoad.scriptorSaveName);
			Open("projectScreen");
			Play();
			Do("click Layout");
			Assert.Equal("sceneCreator", Active);
			Assert.Equal("Scene 1", GameControl.instance.sceneName);
			Open("projectScreen");
			Play();
			Do("click Project");
			Assert.Equal("projectScreen", Active);
			Play();
			// Escape in the runner returns to the project screen like the Project button.
			Host.Key(KeyCode.Escape);
			Do("frames 2");
			Assert.Equal("projectScreen", Active);
			Play();
			Do("click Descriptor", "click Character Creator");
			Assert.Equal("charCreator", Active);
			Do("click Scene Creator");
			Assert.Equal("sceneCreator", Active);
			Open("charCreator");
			Do("click Scriptor");
			Assert.Equal("scriptor", Active);
			Assert.Empty(Engine.exceptions);
		}

		/// <summary>
		/// Looked up on each use, because every scene load brings a new navigation bar.
		/// </summary>
		SharedNavControl Nav { get { return Object.FindObjectOfType<SharedNavControl>(); } }

		/// <summary>
		/// Reads the saved scene from disk, so the position checked is the one written before a
		/// hop; Single throws unless exactly one Bob(1) is saved.
		/// </summary>
		Furniture Bob(string file)
		{
			return JsonConvert.DeserializeObject<SceneSavedStates>(Read(file)).scene.furniture.Single(f => f.name == "Bob(1)");
		}

		[Fact]
		public void EditorsSaveBeforeTheyHop()
		{
			string file = "NewProjectSystem/00_New Project/01_Scene 1.json";
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Script(Place("Scene 1", "Background9", "Bob(1)"), null, Say(1, "Hello")));
			Do("click Scene 1/Layout", "frames 12");
			Assert.Equal("New Project > Scene 1", Nav.titleText.text);
			// The button of the editor already open is not interactable; the same holds for Script
			// in the scriptor.
			Assert.False(Nav.layoutButton.interactable);
			GameObject.Find("Bob(1)").transform.localPosition = new Vector3(2f, 1f, 0f);
			Nav.scriptHit();
			Do("frames 12");
			Assert.Equal("scriptor", Active);
			// Moving Bob to x = 2 in the layout and hopping to the script writes 2 into the file
			// before the scriptor opens.
			Assert.Equal(2f, Bob(file).pos.x);
			Assert.False(Nav.scriptButton.interactable);
			Nav.layoutHit();
			Do("frames 12");
			Assert.Equal("sceneCreator", Active);
			// Hopping from the scriptor back to the layout keeps the dialog in the same file.
			Assert.Contains("Hello", Read(file));
			GameObject.Find("Bob(1)").transform.localPosition = new Vector3(3f, 1f, 0f);
			Nav.playHit();
			Do("frames 12");
			Assert.Equal("ScenarioRunner", Active);
			Assert.Contains("Hello", Host.Screen());
			Assert.Equal(3f, Bob(file).pos.x);
			Do("click Layout", "frames 12");
			GameObject.Find("Bob(1)").transform.localPosition = new Vector3(4f, 1f, 0f);
			Host.Key(KeyCode.Escape);
			Do("frames 2");
			Assert.Equal("projectScreen", Active);
			// Escape from the layout also saves first: the position set just before, x = 4, is in
			// the file.
			Assert.Equal(4f, Bob(file).pos.x);
			Do("click Scene 1/Script", "frames 12");
			Nav.projectHit();
			Do("frames 2");
			Assert.Equal("projectScreen", Active);
			Assert.Contains("Hello", Read(file));
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void DescriptorSavesLinksItsScriptsAndShowsTheirScreenshot()
		{
			// Adds "Scene 2", which the constructor's project lacked, so two scripts can be linked
			// to one description.
			Do("click Create Scene");
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Script("Scene 1", "Park.json", Say(1, "Hello")));
			SaveToPrefs.changeSceneJSON("New Project", "Scene 2", Script("Scene 2", null, Say(1, "Goodbye")));
			// No hop leads to a first description: the scene is opened as from the editor.
			Open("descriptor");
			Assert.Contains("[Edit]", Host.Screen());
			Do("type NameInput Park", "type TaglineInput A day out", "click Save");
			// After a save the Edit button is no longer interactable.
			Assert.False(Object.FindObjectOfType<EditInput>().edit.interactable);
			// The descriptor has no editor for its list of scripts: it is written into the file by hand.
			string park = Read("Descriptions/Park.json");
			Assert.Contains("\"tagline\": \"A day out\"", park);
			Write("Descriptions/Park.json", park.Replace("\"scriptNames\": []", "\"scriptNames\": [\"Scene 1\", \"Scene 2\"]"));

			Open("projectScreen");
			Play();
			// The screenshot is stored in the description as PNG bytes, checked by the four bytes
			// of the PNG signature.
			Do("click Screenshot", "frames 3");
			byte[] png = JsonConvert.DeserializeObject<Descriptor>(Read("Descriptions/Park.json")).screenshot;
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
			TakeScreenShot shot = Object.FindObjectOfType<TakeScreenShot>();
			Assert.Same(shot.mat, shot.testObject.GetComponent<Image>().material);
			Assert.Equal(1024, shot.mat.mainTexture.width);
			Texture shown = shot.mat.mainTexture;
			Do("frames 2");
			// The texture shown is the same object two frames later, so the preview is not rebuilt
			// each frame.
			Assert.Same(shown, shot.mat.mainTexture);

			Do("click Descriptor", "frames 3");
			Assert.Equal("descriptor", Active);
			Assert.Contains("NameInput: <Park>", Host.Screen());
			Assert.Contains("TaglineInput: <A day out>", Host.Screen());
			Assert.Equal(768, Object.FindObjectOfType<TakeScreenShot>().testObject.GetComponent<Image>().material.mainTexture.height);
			// Renaming to "Park Day" saves ParkDay.json, with the space dropped, keeps the
			// screenshot and both scripts, and rewrites each linked script's descriptorName while
			// leaving its nodes intact.
			Do("type NameInput Park Day", "click Save", "frames 3");
			Descriptor saved = JsonConvert.DeserializeObject<Descriptor>(Read("Descriptions/ParkDay.json"));
			Assert.Equal(new[] { "Park Day", "Scene 1", "Scene 2" }, new[] { saved.name }.Concat(saved.scriptNames));
			Assert.Equal(png, saved.screenshot);
			foreach (string scene in new[] { "01_Scene 1", "02_Scene 2" })
				Assert.Contains("\"descriptorName\": \"ParkDay.json\"", Read("NewProjectSystem/00_New Project/" + scene + ".json"));
			Assert.Contains("Goodbye", Read("NewProjectSystem/00_New Project/02_Scene 2.json"));

			Do("click Play", "frames 12");
			Assert.Equal("ScenarioRunner", Active);
			Assert.Contains("Hello", Host.Screen());
			Do("click Descriptor", "frames 3", "click Script");
			Assert.Equal("scriptor", Active);
			Assert.Equal("Scene 1", SceneSaveLoad.scriptorSaveName);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void SaveLoadPanelListsTheFilesAndLoadsTheOnePicked()
		{
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Script("Scene 1", null, Say(1, "Scene one")));
			Play();
			// the folder the game ships, empty at first
			Do("click Open", "click Close");
			Write("Scriptor/Intro.json", Script("Intro", null, Say(1, "Hello from Intro")));
			Write("Scriptor/Outro.json", Script("Outro", null, Say(1, "Bye from Outro")));
			Do("click Open");
			Assert.Contains("[Intro]", Host.Screen());
			Assert.Contains("[Outro]", Host.Screen());
			Do("click Intro");
			Assert.Contains("SaveName: <Intro>", Host.Screen());
			Do("click Load", "frames 12");
			Assert.Contains("Hello from Intro", Host.Screen());
			Assert.Equal("Intro", SceneSaveLoad.instance.currentScriptorSaveName);
			Do("click Close", "click Open");
			// Reopening the panel lists each file once, not once per opening.
			Assert.Single(Host.Screen(), "[Outro]");
			Do("click Outro", "click Load", "frames 12");
			Assert.Contains("Bye from Outro", Host.Screen());
			Assert.Empty(Engine.exceptions);
		}

		// The presentation title, its runner naming Intro: the hover picture shows on Start, and Start plays Intro.
		[Fact]
		public void PresentationTitleStartPlaysTheRunnersOwnScript()
		{
			Write("Scriptor/Intro.json", Script("Intro", null, Say(1, "Hello from Intro")));
			// Restarts the host over the same assets with a runner naming Intro; the mouse then
			// rests over the Start button so its hover picture shows.
			Host.Start(assets, "Intro");
			Do("load presentationTitle", "mouse 512 304");
			Assert.Contains("[StartHover]", Host.Screen());
			Do("click Start", "frames 40");
			Assert.Equal("ScenarioRunner", Active);
			Assert.Contains("Hello from Intro", Host.Screen());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void ChoicesShownTurnedAndTakenReachTheAnalytics()
		{
			ChoiceStateNode ask = new ChoiceStateNode { index = 1, choices = new List<IndexAndContent> { new IndexAndContent { index = 2, content = "Left" }, new IndexAndContent { index = 3, content = "Right" } } };
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Script("Scene 1", null, ask, Say(2, "Gone Left"), Say(3, "Gone Right")));
			Play();
			// The choice shown first is read from the box rather than assumed; "click >" turns to
			// the other one at position 1, and "click Next" confirms it.
			string first = Object.FindObjectOfType<DialogBox>().choiceText.text, second = first == "Left" ? "Right" : "Left";
			Do("click >", "click Next");
			Assert.Contains("Gone " + second, Host.Screen());
			string[] log = Debug.log.SkipWhile(l => !l.StartsWith("[Analytics]")).ToArray();
			// Substring(12) drops the "[Analytics] " prefix; the first four analytics lines are
			// the platforms coming up and the session and run starting.
			Assert.Equal(new[] { "Platform activated: AnalyticsScooperLogger", "Platform activated: AnalyticsConsole", "Begin Session", "Begin Run" }, log.Where(l => l.StartsWith("[Analytics]")).Take(4).Select(l => l.Substring(12)));
			// Builds one expected analytics line; the choice node is 2 for "Left" and 3 for
			// "Right", matching the indexes in ask.
			System.Func<string, int, string, string> line = (kind, at, text) => "[Analytics] " + kind + " - Scene: Scene 1 At Node: 1 Choice Node: " + (text == "Left" ? 2 : 3) + " Choice Position: " + at + " Text: " + text;
			Assert.Equal(new[] { line("Choice Hover Start", 0, first), line("Choice Hover End", 0, first), line("Choice Hover Start", 1, second), line("Choice Hover Select", 1, second), line("Choice Confirm", 1, second) },
				log.Where(l => l.Contains(" - Scene: ")));
			string[] records = log.Where(l => l.StartsWith("[Logger]")).ToArray();
			Assert.Equal(new[] { "BEGIN_SESSION", "BEGIN_RUN", "HOVER_OVER_DIALOG_CHOICE", "STOP_HOVERING_DIALOG_CHOICE", "HOVER_OVER_DIALOG_CHOICE", "SELECT_DIALOG_CHOICE", "FINALIZE_DIALOG_CHOICE" },
				records.Select(r => (string)SimpleJSON.JSON.Parse(r.Substring(9))["Event"]));
			Assert.Contains("\"ChoiceString\":\"" + second + "\",\"ChoiceNode\":\"" + (second == "Left" ? 2 : 3) + "\",\"AtNode\":\"1\",\"ChoicePosition\":\"1\",\"SceneName\":\"Scene 1\"", records[6]);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void RequestParametersPlayAScriptWithItsArtFromTheAssetServer()
		{
			string root = assets + "-server";
			Write(root + "/scriptor/Park.json", Script(Place("Park", "Meadow", "Bench(1)"), null, Say(1, "At the park", 2), new EndStateNode { index = 2, nextScript = "Night" }));
			Write(root + "/scriptor/Night.json", Script(Place("Night", "Meadow", "Old Chair(1)", "Bench(2)"), null, Say(1, "Night falls")));
			Write(root + "/scriptor/Old/Extra.json", "{}");
			Write(root + "/art/Backgrounds/ab", "");
			foreach (string png in new[] { "Backgrounds/Meadow", "Embrace/Actors/Bench", "Embrace/Actors/Old Chair", "Embrace/Actors/Unused" })
			{
				Write(root + "/art/" + png + ".png", "");
				// Write only creates the folder and file; the bytes are then replaced by an 8 by 4
				// PNG, so a width of 8 later shows the art came from the server.
				File.WriteAllBytes(root + "/art/" + png + ".png", new Texture2D(8, 4).EncodeToPNG());
			}
			// A request without a script and with no asset server set must load the runner without
			// throwing.
			Do("request ?player=Ann", "load ScenarioRunner", "frames 2");
			Assert.Empty(Engine.exceptions);
			using (Server server = new Server(root))
			{
				Host.AssetServer(server.url);
				// The %20 in the query is decoded, so the player parameter reads "Ann B".
				Do("request ?script=Park&player=Ann%20B", "load ScenarioRunner", "frames 24");
				Assert.Contains("At the park", Host.Screen());
				Assert.Equal(new[] { 8, 8 }, new[] { "Background", "Bench(1)" }.Select(n => GameObject.Find(n).GetComponent<SpriteRenderer>().sprite.texture.width));
				Assert.Equal("Ann B", RequestParameters.GetValue("player"));
				// Node 2 is an end node naming Night as its next script, so clicking Next loads
				// Night and its furniture from the server.
				Do("click Next", "frames 50");
				Assert.Contains("Night falls", Host.Screen());
				Assert.Equal(8, GameObject.Find("Old Chair(1)").GetComponent<SpriteRenderer>().sprite.texture.width);
				ResourceLibrary lib = GameControl.instance.resources;
				// The library keeps the space in a file name encoded as %20 in the path it
				// fetches.
				Assert.Equal("Embrace/Actors/Old%20Chair.png", lib.GetImage("Old Chair").path);
				// Art that no loaded script names, such as Unused.png, is not added to the
				// library.
				Assert.False(lib.Has("Unused"));

				lib.myLoadJSONControl.loadJSONList();
				Do("frames 5");
				// The list is built from the server's directory listings and includes scripts in
				// subfolders such as Old.
				Assert.Equal(new[] { "scriptor/Night.json", "scriptor/Old/Extra.json", "scriptor/Park.json" }, lib.myLoadJSONControl.jsonPaths.OrderBy(p => p));
			}
			Assert.DoesNotContain(Debug.log, l => l.Contains("Resource Library missing"));
			Assert.Empty(Engine.exceptions);
		}

		// python3's web server on the loopback address over a folder, with its directory listings.
		sealed class Server : System.IDisposable
		{
			readonly System.Diagnostics.Process process;
			public readonly string url;

			public Server(string root)
			{
				// Binding to port 0 lets the system pick a free port; the probe is stopped so
				// python3 can bind it.
				System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				probe.Start();
				int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				url = "http://127.0.0.1:" + port + "/";
				process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1") { WorkingDirectory = root });
				// Polls for a connection up to 200 times, 25 ms apart, about 5 seconds; if the
				// server never answers, the constructor returns without an error.
				for (int i = 0; i < 200; i++)
				{
					try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Dispose(); return; }
					catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(25); }
				}
			}

			public void Dispose()
			{
				// Kills the server and waits for its exit, so the port and folder are released
				// before the next test.
				process.Kill();
				process.WaitForExit();
			}
		}
	}
}
