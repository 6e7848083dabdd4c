/*
 * Keeps one GameControl alive across scene loads and holds game-wide state: session integers,
 * named floats, the furniture selection and references to shared components. Awake enforces the
 * single instance. RestartGame clears the session, the floats and the static transition text, then
 * hands sceneName to SceneSaveLoad. The scene checks compare the active scene's name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour {

	public static GameControl instance;
	public static bool canMakeLines = true;
	public static string transitionText;

	public ResourceLibrary resources;
	public SoundBox sound;
	public SceneTransition transition;
	public UnitySprites unitySprites;
	public Session session = new Session();
	public FurnitureControl furnitureControl = new FurnitureControl();
	public Character character = new Character();

	public ObjectListSimu objectList;
	public ScriptorSceneControl scriptorSceneControl;
	public StickerManager stickerManager;
	public VariableManager variableManager;

	public string projectName;
	public string sceneName;

	Dictionary<string, float> floats = new Dictionary<string, float>();

	public BookNavigation bookNavigation {
		get { return BookNavigation.instance; }
	}

	void Awake () {
		// A second copy arriving with a reloaded scene destroys itself and returns before it can
		// overwrite instance, so the first copy and its state survive.
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public bool IsScriptor () {
		return SceneManager.GetActiveScene().name == "scriptor";
	}

	public bool IsSceneEditor () {
		return SceneManager.GetActiveScene().name == "sceneCreator";
	}

	public void SwitchToScenarioRunner () {
		SceneManager.LoadScene("ScenarioRunner");
	}

	public void RestartGame () {
		// The session and floats are replaced before the reload call, so nothing from the earlier
		// run carries over.
		session = new Session();
		floats.Clear();
		transitionText = null;
		SceneSaveLoad.instance.passSaveBetweenScenarios(sceneName);
	}

	public void SetHead (string refName) {
		scriptorSceneControl.db.speaker.SetHead(objectList.speakingAssets[refName]);
	}

	public bool FloatHasKey (string key) {
		return floats.ContainsKey(key);
	}

	public void SetFloat (string key, float value) {
		floats[key] = value;
	}

	[System.Serializable]
	public class UnitySprites {
		public Sprite toggleRegular;
		public Sprite toggleSelected;
		public Sprite toggleBlank;
	}

	public class Session {
		Dictionary<string, int> ints = new Dictionary<string, int>();

		public bool HasInt (string key) {
			return ints.ContainsKey(key);
		}

		/// <summary>
		/// Dictionary indexing throws KeyNotFoundException for a missing key, so check HasInt
		/// first.
		/// </summary>
		public int GetInt (string key) {
			return ints[key];
		}

		public void Save (string key, int value) {
			ints[key] = value;
		}
	}

	public class FurnitureControl {
		List<GameObject> selected = new List<GameObject>();

		public bool IsSelected (GameObject furniture) {
			return selected.Contains(furniture);
		}

		public void FurnitureSelect (GameObject furniture) {
			// Toggles membership: Remove returns false when the object wasn't selected, so a first
			// call adds it and a second call removes it.
			if (!selected.Remove(furniture)) {
				selected.Add(furniture);
			}
		}
	}

	public class Character {
		public System.Action ReselectFurniture;
	}
}
