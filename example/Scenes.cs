/*
 * Maps each scene name to a builder that first makes sure the shared GameControl exists and then
 * builds that scene's objects; Register also adds the title prefabs and the hub. Services does its
 * work only the first time: that call creates GameControl, its resource library and catalog, its
 * sound box and the transition overlay.
 */
using UnityEngine;
using UnityEngine.UI;

// The scenes and prefabs the game loads by name, built in code as their scene files would hold them.
public static partial class Scenes
{
	public static void Register()
	{
		// Every builder calls Services before building its own scene, so whichever scene loads
		// first has the library ready.
		Engine.RegisterScene("titleScreen", () => { Services(); TitleScreen(); });
		Engine.RegisterScene("projectScreen", () => { Services(); ProjectScreen(); });
		Engine.RegisterScene("sceneCreator", () => { Services(); SceneCreator(); });
		Engine.RegisterScene("scriptor", () => { Services(); Scriptor(); });
		Engine.RegisterScene("ScenarioRunner", () => { Services(); ScenarioRunner(); });
		Engine.RegisterScene("descriptor", () => { Services(); Descriptor(); });
		Engine.RegisterScene("charCreator", () => { Services(); CharCreator(); });
		Engine.RegisterScene("CreatorMachine", () => { Services(); CreatorMachine(); });
		Engine.RegisterScene("presentationTitle", () => { Services(); PresentationTitle(); });
		RegisterTitlePrefabs();
		RegisterHub();
	}

	// The persistent GameControl with its services, made once in the first scene and kept across loads.
	static void Services()
	{
		if (GameControl.instance != null) return;
		GameObject go = new GameObject("GameControl");
		GameControl gc = go.AddComponent<GameControl>();
		gc.resources = go.AddComponent<ResourceLibrary>();
		// Catalog runs before AssetControls, and both receive the same library.
		Catalog(gc.resources);
		AssetControls(go, gc.resources);
		gc.sound = go.AddComponent<SoundBox>();
		gc.sound.soundClick = new AudioClip { name = "click" };
		gc.sound.themeSong = new AudioClip { name = "theme" };
		gc.unitySprites = new GameControl.UnitySprites { toggleRegular = Ui.Sprite("toggleRegular"), toggleSelected = Ui.Sprite("toggleSelected"), toggleBlank = Ui.Sprite("toggleBlank") };
		GameObject canvas = Ui.Canvas("TransitionCanvas");
		canvas.transform.SetParent(go.transform, false);
		gc.transition = canvas.AddComponent<SceneTransition>();
		gc.transition.overlay = Ui.Image("Overlay", canvas.transform).gameObject;
		gc.transition.messageText = Ui.Label("Message", gc.transition.overlay.transform);
		// The overlay starts hidden, with its message label already in place.
		gc.transition.overlay.SetActive(false);
	}

	static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera", typeof(Camera));
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0f, 0f, -10f);
		return go.GetComponent<Camera>();
	}
}
