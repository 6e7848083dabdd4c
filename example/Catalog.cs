using UnityEngine;

public static partial class Scenes
{
	// The ResourceLibrary's entries, as its asset file holds them, with blank placeholder art.
	static void Catalog(ResourceLibrary lib)
	{
		lib.Add("Background9", Ui.Sprite("Background9"), new[] { "Backgrounds" }, "", "");
		CatalogBook(lib);
		CatalogProps(lib);
		CatalogScriptor(lib);
	}
}
