/*
 * Fills editor dropdowns and list boxes from the scene object list: characters with head sprites,
 * all objects, custom image names, objects with actions, and each object's actions. Most fillers
 * first reload the object list's scene variables from the furniture object. They rely on Start
 * having already taken that list from ScriptorControl.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class ScriptorPanel : MonoBehaviour {

	public RectTransform rectTransform;

	public GameObject furniture;
	private GameObject cSticker = null;
	private ObjectListSimu simu;
	private int waitIf = 0;

	int wM = 100;

	// Use this for initialization
	void Start () {
		simu = ScriptorControl.instance.objectList;
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Option 0 is always "None", so a character's option index is one above its position in
	/// charNameList. The icon is the PlayerPD speaker head, or the sprite renderer's sprite when
	/// there is no head or useHead is false. Characters not found under the first child of
	/// SceneControl get no icon. A null dropdown still triggers the reload.
	/// </summary>
	public void initOwnerList(Dropdown lb, bool useHead = true) {

		if (lb != null) {
			lb.ClearOptions ();
		}

		simu.loadSceneVariables (this.furniture);
        var dropdownItems = new List<Dropdown.OptionData>();
        dropdownItems.Add(new Dropdown.OptionData("None"));
		for (int i = 0; i < simu.charNameList.Count; ++i) {
			string referenceName = simu.GetReferenceName(simu.charNameList[i]);
			Transform character = GameObject.Find ("SceneControl").transform.GetChild(0).FindChild (referenceName);
			Sprite head = null;
			if (character != null) {
				PlayerPD pd = character.GetComponent <PlayerPD> ();
				if (pd != null) {
                    head = pd.speakerHead;
				}
				if ((head ==null) || !useHead) {
					head = character.GetComponent<SpriteRenderer> ().sprite;
				}
			}

			Dropdown.OptionData d = new Dropdown.OptionData (referenceName, head);

			dropdownItems.Add (d);
		}
		if (lb != null) {
			lb.AddOptions (dropdownItems);
		}

	}

	public void initAllList(ListBox lb) {
		simu.loadSceneVariables (this.furniture);
		string[] allObjects = new string[simu.allObjects.Count];
		for (int i = 0; i < simu.allObjects.Count; ++i) {
			allObjects [i] = simu.GetReferenceName(simu.allObjects [i]);
		}
		lb.SetOptions (allObjects);
	}

	public void initCustomImagesList(Dropdown lb) {
        string[] allFileNames = GameControl.instance.resources.GetStringList("Custom", string.Empty).ToArray();

		lb.ClearOptions ();
        var dropdownItems = new List<Dropdown.OptionData>();
		for (int i = 0; i < allFileNames.Length; ++i) {
			dropdownItems.Add (new Dropdown.OptionData (allFileNames [i]));
		}
        lb.AddOptions(dropdownItems);
	}

    /// <summary>
    /// "Dizzy" sits at index 0, ahead of every key of the action dictionary.
    /// </summary>
    public void initObjectList(Dropdown lb) {
		simu.loadSceneVariables (this.furniture);
        var dropdownItems = new List<Dropdown.OptionData>();

		lb.ClearOptions ();

		dropdownItems.Add(new Dropdown.OptionData("Dizzy"));
		int i = 0;
		foreach (string s in simu.actionDict.Keys) {
			Dropdown.OptionData d = new Dropdown.OptionData (s);

			dropdownItems.Add (d);
			i++;
		}
		lb.AddOptions(dropdownItems);

	}

	/// <summary>
	/// Leaves the dropdown untouched for a null or unknown object name; otherwise option 0 is
	/// "None" and action k of that object lands at index k+1.
	/// </summary>
	public void SetActionList(string objectName, Dropdown dd) {
		if (objectName != null) {
			if (ScriptorControl.instance.objectList.actionDict.ContainsKey (objectName)) {
				dd.ClearOptions ();

                List<Dropdown.OptionData> dropdownItems = new List<Dropdown.OptionData>();

				dropdownItems.Add(new Dropdown.OptionData("None"));

				for (int i = 0; i < ScriptorControl.instance.objectList.actionDict [objectName].Count; ++i) {
					dropdownItems.Add(new Dropdown.OptionData(ScriptorControl.instance.objectList.actionDict [objectName] [i].name));
				}
                dd.AddOptions(dropdownItems);
			}
		}
	}

	/// <summary>
	/// Returns the parameter names of the first action whose name matches, or null if none does;
	/// objectName must be a key of the dictionary.
	/// </summary>
	public string[] Parameters(string objectName, string actionName) {
		foreach (MadAction ma in ScriptorControl.instance.objectList.actionDict [objectName]) {
			if (ma.name == actionName) {
				return ma.paramNames;
			}
		}
		return null;
	}

	public void switchToBoard(GameObject sticker) {
	}

	/// <summary>
	/// Returns the first position of target, or -1 if it is absent.
	/// </summary>
	int getIndex(string[] options, string target) {
		for (int i = 0; i < options.Length; ++i) {
			if (target == options[i]) {
				return i;
			}
		}
		return -1;
	}
}
