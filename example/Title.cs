using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void TitleScreen()
	{
		MainCamera();
		Ui.EventSystem();
	}

	static void RegisterTitlePrefabs()
	{
	}

	static void ProjectScreen()
	{
		MainCamera();
		Ui.EventSystem();
	}

	static void SceneCreator() { MainCamera(); Ui.EventSystem(); }
	static void Scriptor() { MainCamera(); Ui.EventSystem(); }
	static void ScenarioRunner() { MainCamera(); Ui.EventSystem(); }
	static void Descriptor() { MainCamera(); Ui.EventSystem(); }
	static void CharCreator() { MainCamera(); Ui.EventSystem(); }
}
