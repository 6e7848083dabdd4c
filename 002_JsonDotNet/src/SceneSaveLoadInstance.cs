/*
 * Loads saved scene and script JSON, rebuilds the saved furniture as live objects, and moves the
 * user between the scriptor, scene creator, scenario runner, descriptor and project screens. State
 * passes between Unity scenes through static fields on SceneSaveLoad, IteratorUtilities and
 * AllSceneProps. Start reads those flags and starts the LoadJsonScript or LoadJsonScene coroutine,
 * which fills IteratorUtilities.states and scene and then sets SceneSaveLoad.isSceneLoaded. Update
 * sees that flag while loadingScene is set, builds the background and furniture once, and clears
 * loadingScene. Each navigation method sets the flags the next scene's Start will read, then loads
 * that scene. SceneSavedStates is the deserialized JSON form, and it turns into a SceneStates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using SimpleJSON;
using System.Linq;
using System;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using UnityEngine.UI;

// Use this for common scene save load methods

public class SceneSaveLoadInstance : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it points at the most recently started instance.
	/// </summary>
	public static SceneSaveLoadInstance instance;

	 public InputField sceneName; //the input for the save and the name of the scene
	/// <summary>
	/// Set by SetBeingLoaded and read by LoadFromPanel; its tag and name decide which file load()
	/// opens.
	/// </summary>
	private GameObject beingLoaded; // keeps track of the game object being loaded


	/// <summary>
	/// Its presence picks the object builder: with a book CreateObjects uses the scene-creator
	/// path, and without one it uses the scenario-runner path.
	/// </summary>
	public BookNavigation book;
	public GameObject characterPrefab;
	public GameObject furnitureHolder;

	//other variable
	public VariableManager variableManager;

	public string background;
	public GameObject backgroundGO;

	//details concerning which script we are on 
	public string currentSaveName;
	public string currentScriptorSaveName;

	public StickerManager sm;
	/// <summary>
	/// Its child named "Furniture" becomes the parent of every rebuilt object, and its position is
	/// passed to SceneSaveLoad.CreateScene when saving.
	/// </summary>
	public Transform scene;
	/// <summary>
	/// When assigned, it is installed as GameControl's object list after all furniture has been
	/// built.
	/// </summary>
	public ObjectListSimu ols;
	public bool isSet;
	public bool scenario;

	public GameControl gameControl;
	public ErrorMessage errorMessage;

	/// <summary>
	/// When true, LoadJsonScript calls RunManipulation on the loaded states.
	/// </summary>
	public bool manipulate;
	/// <summary>
	/// When true, LoadJsonScript skips the saved-preferences lookup and reads from streaming assets
	/// or the server.
	/// </summary>
	public bool loadInManipulator;
	/// <summary>
	/// When true, LoadJsonScript ignores the name it was given, loads currentSaveName instead, and
	/// skips the preferences lookup.
	/// </summary>
	public bool testingScript;

	private bool sceneLoading;

	/// <summary>
	/// Copied from IteratorUtilities in Update; CreateBackground and CreateObjects read it.
	/// </summary>
	private MadScene myScene;

	/// <summary>
	/// Collects every object built by either CreateObject method.
	/// </summary>
	public List<GameObject> sceneStuff;// The list of all of the game objects placed throughout the scene

	/// <summary>
	/// Arms Update's one-time build; set in Start and loadFromS, and cleared once objects are
	/// created.
	/// </summary>
	private bool loadingScene;
	private bool sceneLoaded;
	private bool loadedAllNeededInformationForStickerMaking;

	// the save panel 
	private bool passingSaveToScriptor;
	/// <summary>
	/// Shown by passSaveToScriptor when no scene exists yet; Update clears passingSaveToScriptor
	/// whenever the panel is hidden.
	/// </summary>
	public GameObject savePanel;

	// to make visual variables work
	public bool loadedOtherVariables;
	/// <summary>
	/// Shared between LoadOtherScriptsVariables and the loadScriptVariables coroutine; the value
	/// "None" means nothing is loaded.
	/// </summary>
	private string otherScriptFileName;

	// to show the saved works across all scenes
	public SharedNavControl sharedNav;

	// Use this for initialization
	void Start () {
        // Start registers this object as both instance and SceneSaveLoad.instance before any load
        // begins, so coroutines and other scenes' code can reach it.
        SaveToPrefs.setIt();
		instance = this;
		scenario = false;

		passingSaveToScriptor = false;
		AllSceneProps.init (characterPrefab, scene);

		// Set before any coroutine starts, so the first frame that sees isSceneLoaded builds the
		// scene.
		loadingScene = true;

		SceneSaveLoad.instance = this;
		// scenario was just set to false, so this branch depends only on loadSceneOnStart.
		if (SceneSaveLoad.loadSceneOnStart && !scenario) {
			// A scriptor save name takes priority; the plain scene name is used only when it is
			// null.
			if (SceneSaveLoad.scriptorSaveName != null) {
				loadFromS (SceneSaveLoad.scriptorSaveName);
				currentScriptorSaveName = SceneSaveLoad.scriptorSaveName;
			} else {
				loadFromS (SceneSaveLoad.sceneName);
				currentScriptorSaveName = SceneSaveLoad.sceneName;
			}
			// Cleared so the next scene that loads does not repeat this load.
			SceneSaveLoad.loadSceneOnStart = false;
		}
		// Checked separately from the block above, so when both flags are set both loads are
		// started.
		if ( SceneSaveLoad.loadScriptOnStart || scenario ) {
			loadJsonFile ( SceneSaveLoad.scriptorSaveName);
			SceneSaveLoad.loadScriptOnStart = false;
			currentScriptorSaveName = SceneSaveLoad.scriptorSaveName;
		}

		// to deal with shared navigation
		if (sharedNav != null) {
			// Hands this instance to the shared navigation so it can call the hop methods.
			sharedNav.setIt(this);
		}
	}

	/// <summary>
	/// Builds one saved furniture item for the scene creator. The resource name is the text before
	/// the last "(", so "Chair(2)" looks up "Chair"; the name must contain "(" or Substring(0, -1)
	/// throws. The object keeps its full saved name and is registered with the book so it can be
	/// edited.
	/// </summary>
	GameObject CreateObjectForSceneCreator (Furniture furn) {
		string name = furn.name.Substring (0, furn.name.LastIndexOf ("("));


		if (GameControl.instance.resources.Has(name)) {
			GameObject g = GameControl.instance.resources.CreateGameObject(name);
			g.name = furn.name;
			g.SetActive (true);
			g.transform.SetParent (scene.Find ("Furniture"));
			g.transform.localPosition = furn.pos;

			// Width and height come from the save, while z keeps the prefab's own depth.
			g.transform.localScale = new Vector3 (furn.size.x, furn.size.y, g.transform.localScale.z);
			g.AddComponent<GenericObjectActions> ().refrenceName = furn.refrenceName;


			DetectableAndPlayable d = g.GetComponent<DetectableAndPlayable> ();
			if (d != null) {
				d.init = false;
				d.enabled = true;
				int count = 0;
				if ( d.variables == null ) {
					d.variables = new Dictionary<string, ValueAndType>();
				}
				if (d.variableValues==null)
				{
					d.variableValues = new List<string>();
				}
				// Saved values go into variableValues by position in dictionary order, overwriting
				// existing slots and appending the rest. For example, two existing slots and three
				// saved values overwrite slots 0 and 1 and append slot 2.
				if (furn.variables != null) {
					foreach (string key in furn.variables.Keys) {

						if (count < d.variableValues.Count) {
							d.variableValues[count] = furn.variables[key];
						} else {
							d.variableValues.Add (furn.variables[key]);
						}

						count ++;
					}

				}

				// Runs after variableValues is filled, so the variables it initializes see the
				// saved values.
				d.initVariables ();

				// Each variable is registered under the object's reference name, and only when the
				// save itself carried variables.
				if (variableManager != null && furn.variables != null) {
					foreach (string key in d.variables.Keys) {
						variableManager.AddVariableData(furn.refrenceName, key, d.variables[key].value, d.variables[key].type);
					}
				}

				d.runSetupAction ();

			}

			// Adds an AdjustableObject if needed, marked as placed and outside the book, so the
			// editor treats it as already in the scene.
			AdjustableObject ao = g.GetComponent<AdjustableObject> ();
			if (ao == null) {
				ao = g.AddComponent<AdjustableObject> ();
			}
			ao.placed = true;
			ao.inBook = false;
			ao.enabled = true;

			sceneStuff.Add (g);

			// Book registration gives the object corner handles, a place in the contents list and
			// a reserved name.
			book.AddCornerHandles (g);

			book.sceneGOs.Add (g);
			book.UpdateSceneContentsList ();
			BookNavigation.usedNames.Add (g.name);
			book.placedGameObject ();

			return g;
		} else {
			Debug.LogWarning ("Resource Library missing: " + furn.name);
		}

		return null;
	}

	/// <summary>
	/// Builds one saved furniture item for the scenario runner. It uses the same "(" name rule as
	/// the scene-creator builder, registers playable objects with the iterator instead of the book,
	/// and activates the object only after its setup action has run.
	/// </summary>
	GameObject CreateObjectForScenarioRunner (Furniture furn) {
		string name = furn.name.Substring (0, furn.name.LastIndexOf ("("));


		if (GameControl.instance.resources.Has(name)) {
			GameObject g = GameControl.instance.resources.CreateGameObject(name);
			if (g == null) {
				Debug.LogError ("Could not create: "  + name);
				return null;
			}
			g.transform.SetParent (scene.Find ("Furniture"));
			g.transform.localPosition = furn.pos;

			g.transform.localScale = new Vector3 (furn.size.x, furn.size.y, g.transform.localScale.z);

			g.name = furn.name;
			g.AddComponent<GenericObjectActions> ().refrenceName = furn.refrenceName;

			DetectableAndPlayable d = g.GetComponent<DetectableAndPlayable> ();
			if (d != null) {
				d.init = false;

				//add the object to the action dictionary
				if (IteratorUtilities.iterator != null) {
					// On the first registration, the dictionary is created and seeded with the
					// SoundBox child of furnitureHolder, so that entry comes before any furniture.
					if (IteratorUtilities.iterator.actionFurniture == null) {
						IteratorUtilities.iterator.actionFurniture = new Dictionary <string, DetectableAndPlayable> ();
						var speaker = furnitureHolder.transform.Find ("SoundBox");

						Debug.Log (speaker);
						IteratorUtilities.iterator.actionFurniture.Add ( speaker.GetComponent<GenericObjectActions>().refrenceName , speaker.GetComponent<DetectableAndPlayable> ());
					}
					// Dictionary.Add throws on a repeated key, so reference names must be unique
					// within a load.
					IteratorUtilities.iterator.actionFurniture.Add (furn.refrenceName , d);
				}
				d.enabled = true;
				// set up all of the variable values defined by the furniture
				int count = 0;

				if (furn.variables != null) {

					foreach (var key in furn.variables.Keys ) {

						// Writes by index without growing the list, so variableValues must already
						// hold at least as many entries as furn.variables.
						d.variableValues[count] = furn.variables[key];
						count ++;
					}

					count = 0;
					d.initVariables ();


					// After initVariables, the resulting values are written back into
					// variableValues in order and registered with the variable manager.
					foreach (var key in d.variables.Keys) {
						d.variableValues[count] = d.variables[key].value;
						if (variableManager != null) {
							variableManager.AddVariableData(furn.refrenceName, key, d.variables[key].value, d.variables[key].type);
						}
						count ++;
					}

				}

				d.runSetupAction (); // run the setup action scripts
			}
			sceneStuff.Add (g);
			g.SetActive (true);

			// In the runner, any AdjustableObject is switched off and marked as not in the tube.
			if (g.GetComponent<AdjustableObject> () != null) {
				g.GetComponent<AdjustableObject> ().enabled = false;
				g.GetComponent<AdjustableObject> ().inTube = false;
			}

			return g;
		} else {
			Debug.LogWarning ("Resource Library missing: " + furn.name);
		}

		return null;

	}

	/// <summary>
	/// Rebuilds every furniture entry of myScene. The builder is chosen by whether a book is
	/// present, and a failed item is only logged so the rest still load.
	/// </summary>
	void CreateObjects () {
		AllSceneProps.init (characterPrefab, scene);

		GameObject g = null;
		foreach (Furniture furn in myScene.furniture) {
			string name = furn.name.Substring (0, furn.name.IndexOf ("("));

			if (book == null) {
				g = CreateObjectForScenarioRunner ( furn );
			} else {
				g = CreateObjectForSceneCreator ( furn );
			}

			if ( g == null ) {
				Debug.LogWarning ("Error loading furniture " + furn.name);

			}
		}



		// Refreshed after the loop, so the dropdown lists the variables registered by every
		// object.
		if (variableManager != null) {
			variableManager.SetDropDown ();
		}

		gameControl = GameControl.instance;

		// Startup and loading of scene variables run only after all furniture exists under
		// furnitureHolder.
		if (ols != null) {
			//setting ols
			GameControl.instance.objectList = ols;
			GameControl.instance.objectList.StartUp ();

			GameControl.instance.objectList.loadSceneVariables (furnitureHolder);
		}
	}

	/// <summary>
	/// Applies myScene.background to backgroundGO. A null name clears the sprite, while a name the
	/// resource library lacks leaves the current sprite unchanged.
	/// </summary>
	void CreateBackground () {
		if (backgroundGO != null && myScene != null) {
			if (myScene.background != null) {
				if (GameControl.instance.resources.HasBackground (myScene.background)) {
					backgroundGO.GetComponent<SpriteRenderer> ().sprite = GameControl.instance.resources.GetBackgroundSprite ( myScene.background );
					if (backgroundGO.GetComponent<SizeToScreen> () != null) {
						backgroundGO.GetComponent<SizeToScreen> ().sizeItCorrectly ();
					}
				}
			} else {
				backgroundGO.GetComponent<SpriteRenderer> ().sprite = null;

			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Escape saves or prepares states as quitToProjectScreen does, then leaves for the project
		// screen.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			quitToProjectScreen ();
		}

		if (savePanel != null && !savePanel.activeSelf) {
			passingSaveToScriptor = false;
		}

		// The one-time build waits for a finished load that is allowed to load assets; the
		// descriptor path sets dontLoadAssets to block it.
		if(!SceneSaveLoad.dontLoadAssets && SceneSaveLoad.isSceneLoaded && loadingScene)
		{
			Debug.Log(IteratorUtilities.states);
			if (IteratorUtilities.states != null)
				currentSaveName = IteratorUtilities.states.scene.name;
			if (IteratorUtilities.iterator != null)
				currentScriptorSaveName = IteratorUtilities.iterator.JsonFileName;
			// Prefers the standalone scene and falls back to the scene inside the loaded states.
			myScene = IteratorUtilities.scene;
			if (myScene == null) {
				myScene = IteratorUtilities.states.scene;
			}

			if (sm != null && sm.scene != null) {
				sm.scene.scene = myScene;
			}

			CreateBackground ();
			CreateObjects ();
			loadingScene = false;
			// Other code can poll doneLoading to learn that furniture and background now exist.
			SceneSaveLoad.doneLoading = true;
		}
	}


	// saving methods
	void save (string folder = "Scriptor")
	{
		//gather all relevant information into a MadScene object
		MadScene scene = SceneSaveLoad.CreateScene (GameControl.instance.sceneName, book.sceneGOs, this.scene.position);
		// save builds a MadScene from the book's objects, records it as the current scene, and
		// writes it with StartDocJSON into the given folder; it needs book to be set.
		SceneSaveLoad.sceneName = GameControl.instance.sceneName;
		IteratorUtilities.scene = scene;
		currentSaveName = GameControl.instance.sceneName;

		//adding background to the json
		if (background == string.Empty) {
			if (backgroundGO == null) {
				scene.background = "none";
			} else {
				SpriteRenderer render = backgroundGO.GetComponent<SpriteRenderer> ();
				if (render != null && render.sprite != null) {
					scene.background = render.sprite.name;

				}
			}
		} else {
			scene.background = background;
		}

		SceneSaveLoad.StartDocJSON (scene, folder);
	}

	/// <summary>
	/// Re-saves the currently loaded scene under its existing name and does nothing if no scene is
	/// loaded. The background falls back to the loaded scene's own value.
	/// </summary>
	void SaveScene () {
		if (IteratorUtilities.scene != null) {
			sceneName.text = IteratorUtilities.scene.name;
			MadScene scene = SceneSaveLoad.CreateScene (IteratorUtilities.scene.name, book.sceneGOs, this.scene.position);
			SceneSaveLoad.sceneName = sceneName.text; //hack on (25 oct 2016)

			//adding background to the json
			if (background == string.Empty) {
				scene.background = IteratorUtilities.scene.background;
			} else {
				scene.background = background;
			}

			// With no states loaded, a new SceneStates is written under the scene's name;
			// otherwise the existing states take the new scene and are written under the scriptor
			// save name.
			if (IteratorUtilities.states == null) {
				IteratorUtilities.states = new SceneStates ((MadScene) null);
				IteratorUtilities.states.scene = scene;
				IteratorUtilities.states.makeJson (IteratorUtilities.scene.name);
			} else {
				IteratorUtilities.states.scene = scene;
				IteratorUtilities.states.makeJson (SceneSaveLoad.scriptorSaveName);
			}

		}
	}

	//navigaton methods
	//------------------TO GO BACK TO SCRIPTOR 
	public void passSaveToScriptor () {
		string scene = SceneManager.GetActiveScene ().name;
		Debug.Log (scene);
		// From the scene creator or runner, an existing scene is saved and carried over, and
		// without one the save panel asks for a name first. From the descriptor, its first script
		// is opened.
		if (scene == "sceneCreator" || scene == "ScenarioRunner") {
			if (IteratorUtilities.scene != null) {
				SaveScene ();
				SceneSaveLoad.loadScriptOnStart = true;
				SceneSaveLoad.dontLoadAssets = false;
				SceneSaveLoad.isSceneLoaded = false;
				AllSceneProps.initialized = false;
				Application.LoadLevel ("scriptor");
			} else {
				savePanel.SetActive (true);
				passingSaveToScriptor = true;
			}
		} else if (scene == "descriptor" ) {
			if (IteratorUtilities.description.scriptNames.Length > 0) {
				SceneSaveLoad.scriptorSaveName = IteratorUtilities.description.scriptNames [0];
				SceneSaveLoad.loadScriptOnStart = true;
				SceneSaveLoad.isSceneLoaded = false;
				SceneSaveLoad.dontLoadAssets = false;
				AllSceneProps.initialized = false;
				Application.LoadLevel ("scriptor");
			}
		}
	}
	
	/// <summary>
	/// Does nothing unless the loaded states name a descriptor. dontLoadAssets stops the next
	/// Update from rebuilding furniture.
	/// </summary>
	public void PassSaveToDescriptor () {
		if (IteratorUtilities.states != null && IteratorUtilities.states.descriptorName != null) {
			SceneSaveLoad.isSceneLoaded = false;
			Debug.Log (SceneSaveLoad.isSceneLoaded);
			SceneSaveLoad.loadDescription = true;
			SceneSaveLoad.dontLoadAssets = true;
			Application.LoadLevel ("descriptor");
		}
	}


	//to pass save between stuff
	public void SetBeingLoaded (GameObject g) {
		// ManipulatorManager is told the chosen file name when it exists.
		beingLoaded = g;
		if (ManipulatorManager.instance != null) {
			ManipulatorManager.instance.SetFileName (g.name);
		}
	}

	/// <summary>
	/// Does nothing until SetBeingLoaded has chosen an object.
	/// </summary>
	public void LoadFromPanel () {
		//to load stuff from the save panel
		if (beingLoaded != null) {
			load (beingLoaded); // check what gameobejct calls this and whether it is json scriptor and scene and then call those load methods
		}
	}


	//for scenario runner

	// code for the navigation
	public void passBackToScriptor () {
		// Reopens the scriptor on the script this instance last loaded, without saving.
		SceneSaveLoad.scriptorSaveName = currentScriptorSaveName;

		SceneSaveLoad.loadScriptOnStart = true;
		SceneSaveLoad.isSceneLoaded = false;
		AllSceneProps.initialized = false;
		SceneSaveLoad.dontLoadAssets = false;
		Application.LoadLevel ("scriptor");
	}

	/// <summary>
	/// Saves the current scene, then passes "none" so passSaveToScenario uses
	/// currentScriptorSaveName.
	/// </summary>
	public void SceneCreatorToScenarioRunner () {
		SaveScene ();
		sceneName.text = SceneSaveLoad.scriptorSaveName; 
		passSaveToScenario ("none");
	}

	/// <summary>
	/// isSceneLoaded is assigned twice and ends true, so the scene creator's Update builds at once
	/// from the states still held in IteratorUtilities.
	/// </summary>
	public void SaveFromScenarioRunnerToSceneCreator () {
		SceneSaveLoad.scriptorSaveName = currentScriptorSaveName;
		GameControl.instance.sceneName = currentScriptorSaveName;

		SceneSaveLoad.loadScriptOnStart = true;
		SceneSaveLoad.isSceneLoaded = false;
		SceneSaveLoad.dontLoadAssets = false;
		AllSceneProps.initialized = false;
		SceneSaveLoad.isSceneLoaded = true;
		Application.LoadLevel ("sceneCreator");
	}

	/// <summary>
	/// Leaving any other scene regenerates the sticker manager's states under the current name
	/// before switching, so sm must be set here.
	/// </summary>
	public void passSaveToSceneCreator () {
		//set the file name
		if (SceneManager.GetActiveScene ().name == "sceneCreator") {
			errorMessage.ShowError ("Already in Scene Creator");
		} else {
			SceneSaveLoad.scriptorSaveName = currentScriptorSaveName;
			sm.setName (currentScriptorSaveName);
			sm.generateStates ();

			SceneSaveLoad.loadScriptOnStart = true;
			SceneSaveLoad.isSceneLoaded = false;
			AllSceneProps.initialized = false;
			Application.LoadLevel ("sceneCreator");
		}
	}

	/// <summary>
	/// From the runner, isSceneLoaded stays true so the already loaded data is reused. From the
	/// scriptor, states are regenerated and a fresh load is awaited.
	/// </summary>
	public void hopToSceneCreator () {
		if (SceneManager.GetActiveScene ().name == "sceneCreator") {
			save ("Scriptor");
		}

		SceneSaveLoad.scriptorSaveName = currentScriptorSaveName;
		GameControl.instance.sceneName = currentScriptorSaveName;

		SceneSaveLoad.loadScriptOnStart = true;
		AllSceneProps.initialized = false;

		if (SceneManager.GetActiveScene ().name == "ScenarioRunner") {
			SceneSaveLoad.isSceneLoaded = true;

		} 
		else if (SceneManager.GetActiveScene ().name == "scriptor") {
			sm.setName (currentScriptorSaveName);
			sm.generateStates ();
			SceneSaveLoad.isSceneLoaded = false;
		}
		Application.LoadLevel ("sceneCreator");
	}

	/// <summary>
	/// Saves first when leaving the scene creator; both branches then set the same flags and open
	/// the scriptor.
	/// </summary>
	public void hopToScriptor () {
		if (SceneManager.GetActiveScene ().name == "sceneCreator") {
			save ("Scriptor");
		} 

		if (SceneManager.GetActiveScene ().name == "ScenarioRunner") {
			SceneSaveLoad.scriptorSaveName = currentScriptorSaveName;
			GameControl.instance.sceneName = currentScriptorSaveName;

			SceneSaveLoad.loadScriptOnStart = true;
			SceneSaveLoad.isSceneLoaded = false;
			AllSceneProps.initialized = false;
			SceneSaveLoad.dontLoadAssets = false;
			Application.LoadLevel ("scriptor");
		} else {
			SceneSaveLoad.scriptorSaveName = currentScriptorSaveName;
			GameControl.instance.sceneName = currentScriptorSaveName;

			SceneSaveLoad.loadScriptOnStart = true;
			SceneSaveLoad.isSceneLoaded = false;
			AllSceneProps.initialized = false;
			SceneSaveLoad.dontLoadAssets = false;
			Application.LoadLevel ("scriptor");
		}
	}

	/// <summary>
	/// Saves first when leaving the scene creator, then opens the runner on the current script.
	/// </summary>
	public void hopToScenarioRunner () {

		if (SceneManager.GetActiveScene ().name == "sceneCreator") {
			save ("Scriptor");
			passSaveToScenario("none");
		} else {
			passSaveToScenario("none");
		}
	}

	/// <summary>
	/// The scene creator saves and the scriptor regenerates states, so work survives the trip to
	/// the project screen.
	/// </summary>
	public void quitToProjectScreen () {
		if (SceneManager.GetActiveScene ().name == "sceneCreator") {
			save ("Scriptor");
		} else if (SceneManager.GetActiveScene ().name == "scriptor") {
			sm.setName (currentScriptorSaveName);
			sm.generateStates ();
		}
		GameControl.instance.sceneName = SceneSaveLoad.scriptorSaveName;
		SceneManager.LoadScene ("projectScreen");
	}

	/// <summary>
	/// Always saves to "Scriptor". It then sets the flag for the next Start: a script load when the
	/// states carry nodes, and a scene load otherwise.
	/// </summary>
	public void SaveInCorrectFolder () {
		if (IteratorUtilities.states != null) {
			if ( IteratorUtilities.states.dictNodes != null) {
				save ("Scriptor");
				SceneSaveLoad.loadScriptOnStart = true;
				SceneSaveLoad.loadSceneOnStart = false;
			} else {
				save ("Scriptor");
				SceneSaveLoad.loadSceneOnStart = true;
				SceneSaveLoad.loadScriptOnStart = false;
			}
		} else {
			save ("Scriptor");
			SceneSaveLoad.loadSceneOnStart = true;
			SceneSaveLoad.loadScriptOnStart = false;
		}
	}


	/// <summary>
	/// "none" means reuse currentScriptorSaveName. Both start flags are set and doneLoading is
	/// cleared, so the next scene waits for a fresh load.
	/// </summary>
	public void passSaveBetweenScenarios (string name = "none") {
		if (name == "none") {
			SceneSaveLoad.scriptorSaveName = currentScriptorSaveName;
		} else {
			SceneSaveLoad.scriptorSaveName = name;
		}
		SceneSaveLoad.setScriptorName = true;
		SceneSaveLoad.loadSceneOnStart = true;
		SceneSaveLoad.isSceneLoaded = false;
		SceneSaveLoad.doneLoading = false;

		SceneSaveLoad.loadScriptOnStart = true;
		AllSceneProps.initialized = false;

		Application.LoadLevel ("scenarioRunner");
	}

	/// <summary>
	/// Only the descriptor's first script is opened, and nothing happens when it lists none.
	/// </summary>
	public void PassSaveFromDescriptorToScenarioRunner () {
		SceneSaveLoad.dontLoadAssets = false;
		if (DescriptorSaveLoad.description.scriptNames.Length > 0) {
			passSaveToScenario(DescriptorSaveLoad.description.scriptNames [0]);

		}
	}

	/// <summary>
	/// An empty resolved name stops the switch and only logs. Otherwise the load flags are set
	/// before GameControl switches scenes.
	/// </summary>
	public void passSaveToScenario (string name = "none") {
		if (name == "none") {
			SceneSaveLoad.scriptorSaveName = currentScriptorSaveName;
		} else {
			SceneSaveLoad.scriptorSaveName = name;
		}
		GameControl.instance.sceneName = SceneSaveLoad.scriptorSaveName;
		if (SceneSaveLoad.scriptorSaveName != String.Empty) {
			if (sm != null) {
				sm.setName (currentScriptorSaveName);
				sm.generateStates ();
			}

			SceneSaveLoad.setScriptorName = true;
			SceneSaveLoad.loadSceneOnStart = true;
			SceneSaveLoad.isSceneLoaded = false;
			SceneSaveLoad.doneLoading = false;

			SceneSaveLoad.loadScriptOnStart = true;
			AllSceneProps.initialized = false;

			GameControl.instance.SwitchToScenarioRunner ();
		} else {
			UnityEngine.Debug.Log ("Cant generate scenario with no scene file");
		}
	}

	/// <summary>
	/// Clears the current furniture and the book list first. The "Scriptor" tag picks the script
	/// loader, and any other tag loads a plain scene file; the coroutines start by method name, so
	/// those names must stay in step.
	/// </summary>
	public void load (GameObject g) {
		if (book != null) {
			book.clearFurnitureList ();
		}
		AllSceneProps.ClearAllChildren (furnitureHolder);
		AllSceneProps.init (characterPrefab, scene);

		if (g.tag == "Scriptor") {
			StartCoroutine ("LoadJsonScript", g.name);
		} else {
			UnityEngine.Debug.Log ("loading scene");
			StartCoroutine ("LoadJsonScene", g.name);
		}
	}

	public void loadS (string nam) {
		StartCoroutine ("LoadJsonScene", nam);
	}


	//LOADING SAVES
	public void loadFromS (string name) {
		// Re-arms loadingScene so Update rebuilds the scene once this load finishes.
		AllSceneProps.init (characterPrefab, scene);
		loadingScene = true;

		loadJsonFile (name);
	}

	// temp to get over this issue
	void loadJsonFile (string fileName) {
		UnityEngine.Debug.Log ("loading once");
		StartCoroutine ("LoadJsonScript", fileName);
	}

	/// <summary>
	/// The name is recorded and pushed to the scriptor UI before loading, because the coroutine
	/// copies currentScriptorSaveName into the UI.
	/// </summary>
	public void LoadJsonFile (Text fileName) {
		currentScriptorSaveName = fileName.text;
		if (GameControl.instance.IsScriptor ()) {
			ScriptorControl.instance.SetFilename (currentScriptorSaveName);

		}

		StartCoroutine ("LoadJsonScript", fileName.text);
	}

	/// <summary>
	/// Loads a script save into IteratorUtilities. The name is trimmed of folder parts, for example
	/// "/Scriptor/story" becomes "story". The JSON is looked up in saved preferences first, then in
	/// streaming assets, then on the server, and the coroutine stops silently if all three fail.
	/// </summary>
	public IEnumerator LoadJsonScript (string fileName) {
        //Strip out potential file path from fileName
        fileName = fileName.Replace("\\", "/").Replace("/Scenes/", string.Empty).Replace("/Scriptor/", string.Empty);

		loadedAllNeededInformationForStickerMaking = false;

		if (testingScript) {
			fileName = currentSaveName;
		}

		//remove stuff in visual variable
		if (VariableManager.instance != null) {
			VariableManager.instance.visualVariables.Clear ();
		}

		// An empty name leaves the previous scriptor save name in place.
		if (fileName != string.Empty)
			SceneSaveLoad.scriptorSaveName = fileName;
		string jsonText = string.Empty;

		//attempt to load locally saved JSON from preferences for the file
		if (!loadInManipulator && !testingScript) {
			jsonText = SaveToPrefs.grabSceneByName (GameControl.instance.projectName, fileName).jsonText;
		}
		if (string.IsNullOrEmpty (jsonText)) {
			//If we did not successfully load a JSON file from memory, attempt to load one at the streaming assets path

			string path = "file:///" + Application.streamingAssetsPath + "/Scriptor/" + fileName + ".json";

			WWW data = new WWW (path);
			yield return data;
			if (data.error != null) {
				//We failed to load the JSON in our Streaming Assets folder as well
				Debug.Log ("Error fetching streaming asset: " + data.error  + " - " + path);
				data = null;
				//Attempt to load the JSON from the server itself
				path = LoadJSONControl.server_URL + "scriptor/" + fileName + ".json";
				data = new WWW(path);
				yield return data;
				if (data.error != null) {
					//If we fail to load it from the server as well, display an error message
					Debug.Log("Error fetching web asset: " + data.error +  " - " + path);
					yield break;
				} else
					jsonText = data.text;
			} else
				jsonText = data.text;
			
		} 

		// Yielding a plain object only waits one frame; Unity does not wait on the value itself.
		IteratorUtilities.states = JsonConvert.DeserializeObject <SceneSavedStates> (jsonText).ToSceneStates ();
		yield return IteratorUtilities.states;
		//deal with old script format
		if (IteratorUtilities.states.scene == null) {
			IteratorUtilities.scene = JsonConvert.DeserializeObject <MadScene> (jsonText);
			yield return IteratorUtilities.scene;
			IteratorUtilities.states = new SceneStates (IteratorUtilities.scene);
		}
		IteratorUtilities.scene = IteratorUtilities.states.scene;

		if (manipulate) {
			IteratorUtilities.states.RunManipulation ();
		}

		if (GameControl.instance.IsScriptor ()) {
			ScriptorControl.instance.SetTransitionText (IteratorUtilities.scene.name);
			ScriptorControl.instance.SetFilename (currentScriptorSaveName);
		}
		
		// Setting this lets Update build the objects on a later frame, as long as loadingScene is
		// armed and dontLoadAssets is off.
		SceneSaveLoad.isSceneLoaded = true;

		yield return null;

		// isScriptLoaded stays true only through the synchronous calls below, such as the sticker
		// manager's reload, and is cleared before the coroutine yields again.
		SceneSaveLoad.isScriptLoaded = true;


		//have the sticker manager reload the json 
		if (SceneSaveLoad.stickerManager != null) {
			SceneSaveLoad.stickerManager.loadJson ();
		} 
		SceneSaveLoad.loadScriptOnStart = true;
		SceneSaveLoad.loadSceneOnStart = false;

		//for sticker manager
		currentScriptorSaveName = fileName;

		UnityEngine.Debug.Log ("loaded " + IteratorUtilities.states.scene.name);
		SceneSaveLoad.isScriptLoaded = false;

		// Loads the linked descriptor too, when one is named and a descriptor loader exists.
		if (IteratorUtilities.states.descriptorName != null && DescriptorSaveLoad.instance != null) {
			DescriptorSaveLoad.instance.LoadDescriptor (IteratorUtilities.states.descriptorName);
		} 

	}//Load scriptor


	/// <summary>
	/// Loads a plain scene file only from streaming assets "/Scenes/", with no preferences or
	/// server fallback, and wraps it in new SceneStates.
	/// </summary>
	public IEnumerator LoadJsonScene (string fileName) {
        //Strip out potential file path from fileName
        fileName = fileName.Replace("\\", "/").Replace("/Scenes/", string.Empty).Replace("/Scriptor/", string.Empty);

		SceneSaveLoad.isScriptLoaded = false;
		string path = "file:///" + Application.streamingAssetsPath + "/Scenes/" + fileName + ".json";

		WWW data = new WWW (path);


		yield return data;
		if (data.error != null) {
			Debug.Log ("Error fetching streaming asset: " + data.error + " - " + path);
			yield break;
		}

		IteratorUtilities.scene = JsonConvert.DeserializeObject <MadScene> (data.text);
		IteratorUtilities.states = new SceneStates (IteratorUtilities.scene);

		SceneSaveLoad.isSceneLoaded = true;

		yield return null;
		SceneSaveLoad.scriptorSaveName = fileName;

		SceneSaveLoad.isScriptLoaded = true;
		currentSaveName = fileName;
		UnityEngine.Debug.LogWarning ("Set current save name to: " + currentSaveName);

	}

	/// <summary>
	/// Reads another script only from saved preferences and hands its variables to content. The
	/// "None" name returns at once and leaves otherVariablesLoaded false.
	/// </summary>
	public IEnumerator loadScriptVariables (EndContentInput content) {
        if (otherScriptFileName == "None") {
            yield break;
        }

		string jsonText = SaveToPrefs.grabSceneByName (GameControl.instance.projectName, otherScriptFileName).jsonText;

		SceneStates states = JsonConvert.DeserializeObject <SceneSavedStates> (jsonText).ToSceneStates ();

		content.otherScriptVariables = VariableManager.instance.AllVariablesFromSceneState ( states );
		content.otherVariablesLoaded = true;

		yield break;
	}

	/// <summary>
	/// otherVariablesLoaded is cleared first so callers can poll it. The coroutine reads
	/// otherScriptFileName before its first yield, so a later call cannot change the name this one
	/// uses.
	/// </summary>
	public void LoadOtherScriptsVariables (string fileName, EndContentInput content) {
		content.otherVariablesLoaded = false;
		otherScriptFileName = fileName;
		StartCoroutine ("loadScriptVariables", content);
	}

}


/// <summary>
/// The JSON shape of saved states, where each node is still a string dictionary keyed by its
/// integer id.
/// </summary>
[Serializable]
public class SceneSavedStates {
	public Dictionary<int, Dictionary<string, string>> dictNodes;
	public MadScene scene;
	public CustomVariables customVariables;
	public bool started, startedVari;
	public string descriptorName;
	public Manipulation manipulator;

	/// <summary>
	/// Builds SceneStates with a null scene and then copies each field across. Nodes are rebuilt
	/// through SceneStates.NodeFromDict under their original ids, and a missing node map becomes an
	/// empty dictionary.
	/// </summary>
	public SceneStates ToSceneStates () {
		SceneStates states = new SceneStates ((MadScene) null);
		states.scene = scene;

		states.started = started;
		states.startedVari = startedVari;
		states.customVariables = customVariables;
		states.descriptorName = descriptorName;
		states.manipulator = manipulator;

		if (dictNodes != null) {
			foreach (KeyValuePair<int, Dictionary<string, string>> pair in dictNodes) {
				int id = pair.Key;
				StateNode node = SceneStates.NodeFromDict (pair.Value);
				states.dictNodes.Add (id, node);
			}
		} else {
			states.dictNodes = new Dictionary<int, StateNode> ();
		}

		return states;
	}
}
