using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Parts shared across the editors: the runner's screenshot, descriptor hop, save/load panel and choice analytics,
// and the asset server's loaders.
public static partial class Scenes
{
	// Called at the end of ScenarioRunner() with its scene control and UI canvas.
	static void RunnerAcross(GameObject control, GameObject ui)
	{
		SceneSaveLoadInstance ssli = control.GetComponent<SceneSaveLoadInstance>();
		Transform nav = ui.transform.Find("AuthoringTools");
		DescriptorSaveLoad dsl = control.AddComponent<DescriptorSaveLoad>();
		TakeScreenShot shot = control.AddComponent<TakeScreenShot>();
		shot.controller = control.GetComponent<ScriptorSceneControl>();
		shot.mat = new Material();
		shot.UI_Image = true;
		shot.testObject = Ui.Image("Screenshot", ui.transform).gameObject;
		dsl.screenShotShower = shot;
		Ui.Button("ScreenshotButton", nav, "Screenshot", shot.TakeScreenshot);
		Ui.Button("DescriptorButton", nav, "Descriptor", ssli.PassSaveToDescriptor);
		ssli.savePanel = SavePanel(ssli, ui.transform, "Scriptor");
		Ui.Button("OpenButton", nav, "Open", () => ssli.savePanel.SetActive(true));

		GameObject analytics = new GameObject("Analytics");
		SolraVik.Analytics a = analytics.AddComponent<SolraVik.Analytics>();
		a.logger = analytics.AddComponent<LoggerStartup>();
		a.useConsoleOutput = true;
		control.GetComponent<ScriptorSceneControl>().dialogueCanvas.GetComponentInChildren<DialogBox>().analytics = a;
	}

	// The save/load panel: the files of the StreamingAssets folders as buttons, the picked name, Load and Close.
	// The runner lists scripts only: a scene of Scenes/ has no script to play.
	static GameObject SavePanel(SceneSaveLoadInstance ssli, Transform parent, params string[] folders)
	{
		GameObject panel = Ui.Image("SavePanel", parent).gameObject;
		ssli.sceneName = Ui.Input("SaveName", panel.transform);
		SetText setText = ssli.sceneName.gameObject.AddComponent<SetText>();
		ScrollPanel files = Ui.Node("Files", panel.transform).AddComponent<ScrollPanel>();
		files.loadFromAssetPath = true;
		files.folders = folders;
		files.buttons = new List<Button>();
		Button file = Ui.Button("FileButton", panel.transform, "");
		file.onClick.AddListener(() => setText.SetTextFromGameObjectName(file.gameObject));
		file.onClick.AddListener(() => ssli.SetBeingLoaded(file.gameObject));
		file.gameObject.SetActive(false);
		files.buttonPrefab = file.gameObject;
		Ui.Button("LoadButton", panel.transform, "Load", ssli.LoadFromPanel);
		Ui.Button("CloseButton", panel.transform, "Close", () => panel.SetActive(false));
		panel.SetActive(false);
		return panel;
	}

	// The asset server's loaders on the GameControl object, and the request parameters a web page hands in.
	static void AssetControls(GameObject go, ResourceLibrary lib)
	{
		lib.myLoadJSONControl = go.AddComponent<LoadJSONControl>();
		lib.myLoadImageControl = go.AddComponent<LoadImageControl>();
		lib.myLoadImageControl.rlib = lib;
		go.AddComponent<RequestParameters>().loadImageControl = lib.myLoadImageControl;
	}
}

public static partial class Host
{
	// The asset server's address (scripts under scriptor/, art under art/): a folder or a loopback server of this machine.
	public static void AssetServer(string url)
	{
		LoadJSONControl.server_URL = url;
		LoadImageControl.server_URL = url + "art/";
	}
}
