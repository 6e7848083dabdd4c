using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void SceneCreator()
	{
		MainCamera();
		Ui.EventSystem();
	}

	// The book's entries of the ResourceLibrary: objects, backgrounds, characters' heads, custom images, sounds.
	static void CatalogBook(ResourceLibrary lib)
	{
	}
}
