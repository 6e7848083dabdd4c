using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void ScenarioRunner()
	{
		MainCamera();
		Ui.EventSystem();
	}

	// The action props and characters of the ResourceLibrary, as prefabs with their components.
	static void CatalogProps(ResourceLibrary lib)
	{
	}
}
