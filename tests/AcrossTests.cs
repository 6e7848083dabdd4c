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
		string Active { get { return SceneManager.GetActiveScene().name; } }

		string Read(string path)
		{
			return File.ReadAllText(Path.Combine(assets, path));
		}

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

		static DialogStateNode Say(int index, string text, int next = -1)
		{
			return new DialogStateNode { index = index, next = next, owner = "None", content = text };
		}

		// A saved script as the scriptor writes it: the head sticker first, then the nodes.
		static string Script(string scene, string descriptor, params StateNode[] nodes)
		{
			return Script(new MadScene(scene) { background = "Background9" }, descriptor, nodes);
		}

		static string Script(MadScene scene, string descriptor, params StateNode[] nodes)
		{
			SceneSavedStates s = new SceneSavedStates { scene = scene, descriptorName = descriptor };
			s.customVariables = new CustomVariables(new List<Variable>());
			s.dictNodes = new Dictionary<int, Dictionary<string, string>>();
			StateNode head = new ActionStateNode { index = 0, next = nodes[0].index, actionTarget = "Timer_0", pList = new List<string> { "0" } };
			foreach (StateNode n in new[] { head }.Concat(nodes)) s.dictNodes.Add(n.index, n.toDict(new Dictionary<string, string>()));
			return JsonConvert.SerializeObject(s, Formatting.Indented);
		}

		// Runs frames until the game is done waiting on the loopback server.
		static void Until(System.Func<bool> done)
		{
			for (int i = 0; i < 400 && !done(); i++) { Engine.Step(); System.Threading.Thread.Sleep(5); }
			Assert.True(done());
		}

		static MadScene Place(string scene, string background, params string[] furniture)
		{
			return new MadScene(scene) { background = background, furniture = furniture.Select(f => new Furniture { name = f, refrenceName = f, size = Vector3.one }).ToList() };
		}

		void Play()
		{
			Do("click Scene 1/Play", "frames 12");
			Assert.Equal("ScenarioRunner", Active);
		}

		void Open(string scene)
		{
			SceneManager.LoadScene(scene);
			Do("frames 2");
		}

		[Fact]
		public void NavigationBarHopsFromTheRunnerAndLoadScenesOpensTheEditors()
		{
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Script("Scene 1", "Park.json", Say(1, "Hello")));
			Write("Descriptions/Park.json", JsonConvert.SerializeObject(new Descriptor("Park", "", "") { scriptNames = new[] { "Scene 1" } }));
			Play();
			Assert.Contains("New Project > Scene 1", Host.Screen());
			Assert.Contains("Hello", Host.Screen());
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

		SharedNavControl Nav { get { return Object.FindObjectOfType<SharedNavControl>(); } }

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
			Assert.False(Nav.layoutButton.interactable);
			GameObject.Find("Bob(1)").transform.localPosition = new Vector3(2f, 1f, 0f);
			Nav.scriptHit();
			Do("frames 12");
			Assert.Equal("scriptor", Active);
			Assert.Equal(2f, Bob(file).pos.x);
			Assert.False(Nav.scriptButton.interactable);
			Nav.layoutHit();
			Do("frames 12");
			Assert.Equal("sceneCreator", Active);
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
			Do("click Create Scene");
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Script("Scene 1", "Park.json", Say(1, "Hello")));
			SaveToPrefs.changeSceneJSON("New Project", "Scene 2", Script("Scene 2", null, Say(1, "Goodbye")));
			// No hop leads to a first description: the scene is opened as from the editor.
			Open("descriptor");
			Assert.Contains("[Edit]", Host.Screen());
			Do("type NameInput Park", "type TaglineInput A day out", "click Save");
			Assert.False(Object.FindObjectOfType<EditInput>().edit.interactable);
			// The descriptor has no editor for its list of scripts: it is written into the file by hand.
			string park = Read("Descriptions/Park.json");
			Assert.Contains("\"tagline\": \"A day out\"", park);
			Write("Descriptions/Park.json", park.Replace("\"scriptNames\": []", "\"scriptNames\": [\"Scene 1\", \"Scene 2\"]"));

			Open("projectScreen");
			Play();
			Do("click Screenshot", "frames 3");
			byte[] png = JsonConvert.DeserializeObject<Descriptor>(Read("Descriptions/Park.json")).screenshot;
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
			TakeScreenShot shot = Object.FindObjectOfType<TakeScreenShot>();
			Assert.Same(shot.mat, shot.testObject.GetComponent<Image>().material);
			Assert.Equal(1024, shot.mat.mainTexture.width);

			Do("click Descriptor", "frames 3");
			Assert.Equal("descriptor", Active);
			Assert.Contains("NameInput: <Park>", Host.Screen());
			Assert.Contains("TaglineInput: <A day out>", Host.Screen());
			Assert.Equal(768, Object.FindObjectOfType<TakeScreenShot>().testObject.GetComponent<Image>().material.mainTexture.height);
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
			Assert.Single(Host.Screen(), "[Outro]");
			Do("click Outro", "click Load", "frames 12");
			Assert.Contains("Bye from Outro", Host.Screen());
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void ChoiceAnalyticsReachTheConsoleAndTheLogger()
		{
			ChoiceStateNode ask = new ChoiceStateNode { index = 1, choices = new List<IndexAndContent> { new IndexAndContent { index = 2, content = "Left" } } };
			SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Script("Scene 1", null, ask, Say(2, "Gone left")));
			Play();
			SolraVik.Analytics analytics = Object.FindObjectOfType<SolraVik.Analytics>();
			analytics.Initialize();
			analytics.BeginSession();
			analytics.BeginRun();
			string text = Object.FindObjectOfType<DialogBox>().choiceText.text;
			analytics.ChoiceHoverStart(0, 2, 1, text);
			analytics.ChoiceHoverEnd(0, 2, 1, text);
			analytics.ChoiceSelect(0, 2, 1, text);
			Do("click Next");
			analytics.ChoiceConfirm(0, 2, 1, text);
			Assert.Contains("Gone left", Host.Screen());
			string[] log = Debug.log.SkipWhile(l => !l.StartsWith("[Analytics]")).ToArray();
			Assert.Equal(new[] { "[Analytics] Platform activated: AnalyticsScooperLogger", "[Analytics] Platform activated: AnalyticsConsole" }, log.Take(2));
			foreach (string kind in new[] { "Choice Hover Start", "Choice Hover End", "Choice Hover Select", "Choice Confirm" })
				Assert.Contains("[Analytics] " + kind + " - Scene: Scene 1 At Node: 1 Choice Node: 2 Choice Position: 0 Text: Left", log);
			string[] records = log.Where(l => l.StartsWith("[Logger]")).ToArray();
			Assert.Equal(new[] { "BEGIN_SESSION", "BEGIN_RUN", "HOVER_OVER_DIALOG_CHOICE", "STOP_HOVERING_DIALOG_CHOICE", "SELECT_DIALOG_CHOICE", "FINALIZE_DIALOG_CHOICE" },
				records.Select(r => (string)SimpleJSON.JSON.Parse(r.Substring(9))["Event"]));
			Assert.Contains("\"SceneName\":\"Scene 1\"", records[5]);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void AssetServerGivesScriptsListingsAndTheArtTheyUse()
		{
			string root = assets + "-server";
			Write(root + "/scriptor/Intro.json", Script(Place("Intro", "Meadow", "Bench(1)"), null, Say(1, "At the park", 2), new EndStateNode { index = 2, nextScript = "Outro" }));
			Write(root + "/scriptor/Outro.json", Script(Place("Outro", "Meadow", "Old Chair(1)", "Bench(2)"), null, Say(1, "Night falls")));
			Write(root + "/scriptor/Old/Extra.json", "{}");
			foreach (string png in new[] { "Backgrounds/Meadow", "Embrace/Actors/Bench", "Embrace/Actors/Old Chair", "Embrace/Actors/Unused" })
			{
				Write(root + "/art/" + png + ".png", "");
				File.WriteAllBytes(root + "/art/" + png + ".png", new Texture2D(8, 4).EncodeToPNG());
			}
			using (Server server = new Server(root))
			{
				Host.AssetServer(server.url);
				SaveToPrefs.changeSceneJSON("New Project", "Scene 1", Script("Scene 1", null, Say(1, "Off to the park", 2), new EndStateNode { index = 2, nextScript = "Intro" }));
				Play();
				Do("click Next");
				Until(() => Host.Screen().Contains("At the park"));

				ResourceLibrary lib = GameControl.instance.resources;
				GameControl.instance.StartCoroutine(lib.myLoadImageControl.loadImageListIntoResourceLibrary());
				Until(() => !lib.myLoadImageControl.loadingIt);
				foreach (string name in new[] { "Meadow", "Bench", "Old Chair" })
					Assert.Equal(new object[] { true, 8 }, new object[] { lib.GetImage(name).imageLoaded, lib.GetImage(name).sprite.texture.width });
				Assert.Equal("Embrace/Actors/Old%20Chair.png", lib.GetImage("Old Chair").path);
				Assert.False(lib.Has("Unused"));

				lib.myLoadJSONControl.loadJSONList();
				Until(() => Debug.log.Any(l => l.StartsWith("Scripts found online")));
				Assert.Equal(new[] { "scriptor/Intro.json", "scriptor/Old/Extra.json", "scriptor/Outro.json" }, lib.myLoadJSONControl.jsonPaths.OrderBy(p => p));
			}
			GameControl.instance.SendMessage("SetRequestParameters", "?script=Intro&player=Ann%20B&debug");
			Assert.Equal(new[] { "Intro", "Ann B", "" }, new[] { "script", "player", "debug" }.Select(RequestParameters.GetValue));
			Assert.True(GameControl.instance.resources.myLoadImageControl.setFromRequestParameters);
			Assert.Empty(Engine.exceptions);
		}

		// A web server on the loopback address over a folder, listing folders as a web server's index page does.
		sealed class Server : System.IDisposable
		{
			readonly System.Net.HttpListener listener = new System.Net.HttpListener();
			public readonly string url;

			public Server(string root)
			{
				System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				probe.Start();
				url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
				probe.Stop();
				listener.Prefixes.Add(url);
				listener.Start();
				System.Threading.Tasks.Task.Run(() => Serve(root));
			}

			void Serve(string root)
			{
				while (true)
				{
					System.Net.HttpListenerContext c;
					try { c = listener.GetContext(); } catch { return; }
					string path = Path.Combine(root, System.Uri.UnescapeDataString(c.Request.Url.AbsolutePath).TrimStart('/'));
					byte[] body = new byte[0];
					if (Directory.Exists(path))
					{
						IEnumerable<string> entries = Directory.GetDirectories(path).Select(d => Path.GetFileName(d) + "/").Concat(Directory.GetFiles(path).Select(Path.GetFileName));
						string links = string.Concat(entries.Select(e => "<a href=\"" + System.Uri.EscapeDataString(e.TrimEnd('/')) + (e.EndsWith("/") ? "/" : "") + "\">" + e + "</a>\n"));
						body = System.Text.Encoding.UTF8.GetBytes("<html><body><a href=\"?C=N;O=D\">Name</a>\n<a href=\"/\">Parent Directory</a>\n" + links + "</body></html>");
					}
					else if (File.Exists(path)) body = File.ReadAllBytes(path);
					else c.Response.StatusCode = 404;
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}

			public void Dispose()
			{
				listener.Close();
			}
		}
	}
}
