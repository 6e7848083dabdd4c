/*
 * Builds two small scenes from code. Descriptor is a form of name, tagline and description inputs
 * held by both SaveInput and EditInput. Its control object carries DescriptorSaveLoad, a
 * screenshot display and a SceneSaveLoadInstance whose methods the Play and Script buttons call.
 * CharCreator has a heading, two LoadScenes hops and the colour and part pickers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The scene description: name, tagline and description of the scripts it lists, with their screenshot.
	static void Descriptor()
	{
		MainCamera();
		Ui.EventSystem();
		GameObject canvas = Ui.Canvas("Canvas");
		Ui.Label("Heading", canvas.transform, "Scene Description");
		GameObject form = Ui.Node("Description", canvas.transform);
		SaveInput input = form.AddComponent<SaveInput>();
		input.nam = Ui.Input("NameInput", form.transform);
		input.tagline = Ui.Input("TaglineInput", form.transform);
		input.description = Ui.Input("DescriptionInput", form.transform);
		EditInput edit = form.AddComponent<EditInput>();
		// All three EditInput fields point at the same InputFields that SaveInput holds.
		edit.name = input.nam;
		edit.tagline = input.tagline;
		edit.description = input.description;

		GameObject control = new GameObject("DescriptorControl");
		DescriptorSaveLoad dsl = control.AddComponent<DescriptorSaveLoad>();
		dsl.input = input;
		dsl.updateScripts = true;
		edit.edit = Ui.Button("EditButton", form.transform, "Edit", dsl.Save);
		// edit.OnSave is also added as a click listener on the Edit button returned above.
		edit.edit.onClick.AddListener(edit.OnSave);
		TakeScreenShot shower = control.AddComponent<TakeScreenShot>();
		shower.mat = new Material();
		shower.UI_Image = true;
		shower.testObject = Ui.Image("Screenshot", canvas.transform).gameObject;
		dsl.screenShotShower = shower;

		// Hops to the listed scripts, and to the character creator.
		SceneSaveLoadInstance ssli = control.AddComponent<SceneSaveLoadInstance>();
		// Only sceneStuff and background are set here, to an empty list and an empty string.
		ssli.sceneStuff = new List<GameObject>();
		ssli.background = "";
		Ui.Button("PlayButton", canvas.transform, "Play", ssli.PassSaveFromDescriptorToScenarioRunner);
		Ui.Button("ScriptButton", canvas.transform, "Script", ssli.passSaveToScriptor);
		LoadScenes load = canvas.AddComponent<LoadScenes>();
		// The lambda delays LoadScene with the LoadScenes constant until the click.
		Ui.Button("CharacterButton", canvas.transform, "Character Creator", () => load.LoadScene(LoadScenes.CHARACTER_CREATOR));
	}

	static void CharCreator()
	{
		MainCamera();
		Ui.EventSystem();
		GameObject canvas = Ui.Canvas("Canvas");
		Ui.Label("Heading", canvas.transform, "Character Creator");
		LoadScenes load = canvas.AddComponent<LoadScenes>();
		Ui.Button("LayoutButton", canvas.transform, "Scene Creator", () => load.LoadScene(LoadScenes.SCENE_CREATOR));
		Ui.Button("ScriptButton", canvas.transform, "Scriptor", () => load.LoadScene(LoadScenes.SCRIPTOR));
		ColourPicker(canvas.transform);
		// The part picker is given the CustomImages folder that CatalogBook registers pictures
		// under.
		PartPicker(canvas.transform, "FunitureCreator/CustomImages", 2);
	}
}
