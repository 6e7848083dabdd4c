/*
 * Points a static instance at the last awakened ScriptorControl and forwards filenames and
 * transition text to other managers.
 */
using UnityEngine;

public class ScriptorControl : MonoBehaviour {

	public static ScriptorControl instance;

	public GameObject lineParent;
	public GameObject stickerParent;
	public ObjectListSimu objectList;
	public ScriptorPanel panel;
	public StickerManager stickerManager;
	public VariableManager variableManager { get; set; }

	void Awake () {
		instance = this;
	}

	public void SetFilename (string name) {
		stickerManager.setName(name);
		if (ManipulatorManager.instance != null) {
			ManipulatorManager.instance.SetFileName(name);
		}
	}

	public void SetTransitionText (string text) {
		// The text is stored in GameControl's static field, so it outlives this scene's objects.
		GameControl.transitionText = text;
	}
}
