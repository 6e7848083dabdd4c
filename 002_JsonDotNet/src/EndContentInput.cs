/*
 * Editor panel for an end node: it picks the next script, the transition text and pairs of
 * variables to pass on. setContent loads an EndStateNode into the panel. Every frame, Update
 * rebuilds the left dropdowns from this script's variables and, once they are loaded, the right
 * dropdowns from the next script's variables. After the saved rows are restored, Update also
 * writes the panel back into the node. Each row is a pass object holding a left and a right
 * dropdown; the first row reuses the passVariables template and later rows are clones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class EndContentInput : UnityEngine.MonoBehaviour {
	public PopulateList pl;
	public Dropdown nextScriptDropdown;
	public Text title;
	public string selected;
	public EndStateNode esn;
	public InputField transitionText;
	public GameObject passVariables;
	EndSticker es;
	/// <summary>
	/// Set by setContent so that a later Update selects the saved script once the list is
	/// populated.
	/// </summary>
	bool setContentHuh = false;
	int variablePasses = 0;
	List<GameObject> passes;
	FileInfo[] info;
	WWW data;
	bool set_lb = false;
	List<string> list;

	/// <summary>
	/// Gates two steps in Update: rebuilding the right-side dropdowns and restoring the saved
	/// pairs.
	/// </summary>
	public bool otherVariablesLoaded = false;
	bool WaitingForListsToPopulate = false;


	// Use this for initialization
	void Start () {
		passes = new List<GameObject>();
		set_lb = false;
		list = new List<string>();
		es = GetComponent<EndSticker>();
		variablePasses = 0;
		passes.Add(passVariables);
		myVariables = new List<string>();
	}
	/// <summary>
	/// Stays false while saved pairs still wait to become rows; meanwhile Update does not write the
	/// panel back, so the saved pairs are not wiped.
	/// </summary>
	public bool SetFaceFromSave = false;
	public List<string> myVariables;
	public List<string> otherScriptVariables;
	void RefreshMyVariables() {
		myVariables = new List<string>();
		Dictionary<string,Dictionary<string, ValueAndType>> dict = VariableManager.instance.variables;
		foreach(string key1 in dict.Keys) {
			foreach(string key2 in dict[key1].Keys) {
				myVariables.Add(key1+":"+key2);
			}
		}
	}
	/// <summary>
	/// Copies the panel into the node. Title and nextScript change only when the selection changes,
	/// but variablePairs is rebuilt from scratch on every call and keeps only rows where both sides
	/// are past "None" at index 0.
	/// </summary>
	void SetStateNodeContent() {
		if(pl.selectedOption() != selected)
		{
			selected = pl.selectedOption();
			if(selected != "None") {
				title.text = "Go to script:";
			} else {
				title.text = "End Script";
			}
			esn.nextScript = selected;
		}
		esn.variablePairs = new Dictionary<string, string>();
		foreach(GameObject go in this.passes) {
			Dropdown left = go.transform.Find("LeftSideVariableDropdown").GetComponent<Dropdown>();
			Dropdown right = go.transform.Find("RightSideVariableDropdown").GetComponent<Dropdown>();
			if(left.value > 0 && right.value > 0) {
				// Passes the right (next script) name first, so AddVariablePair keys the pair by the
				// left-side name that run reads.
				esn.AddVariablePair(right.options[right.value].text,left.options[left.value].text);
			}
		}
	}
	void Update () {
		RefreshMyVariables();
		foreach(GameObject go in this.passes) {
			//Refreshes the left half of the pair
			SetUpLeftVariablePass(go);
		}
		if(this.otherVariablesLoaded) {
			//Refreshes the right half of the pair
			//the right half must not take from the previous pairs on the right half
			int counter = 0;
			foreach(GameObject go in this.passes) {
				// The counter limits exclusion to earlier rows: the second row gets 1, so only the
				// first row's right choice is removed from its options.
				SetUpRightVariablePass(go, counter);
				counter++;
			}
		}
		// Restores the saved pairs once, after the next script's variables exist to match against;
		// each key goes to the left dropdown and each value to the right one.
		if(otherScriptVariables.Count > 0 && !SetFaceFromSave && otherVariablesLoaded) {
			foreach(string key in esn.variablePairs.Keys) {
				Debug.Log("adding variable pair "+key+" "+esn.variablePairs[key]);
				AddVariablePass(esn.variablePairs[key], key);
			}
			SetFaceFromSave = true;
		}

		// Runs once after setContent, when the script list has entries, to select the saved script
		// and set the title.
		if(setContentHuh && pl.PopulatedList().Count > 0)
		{
			int cnt = 0;
			foreach(string o in pl.PopulatedList())
			{
				if(o == selected)
				{
					pl.SetSelected(cnt);
				}
				cnt++;
			}
			if(selected != "None") {
				title.text = "Go to script:";
			} else {
				title.text = "End Script";
			}
			setContentHuh = false;
		}

		//set the transition text value
		esn.transitionText = transitionText.text;
		if(SetFaceFromSave) {
			SetStateNodeContent();
		}
   }

	// Populate input list for script drop down
	void PopulateListBox () {
		// Lists script files by bare name; the script named by SceneSaveLoad.scriptorSaveName
		// appears as "None" instead.
		list.Clear();
		foreach(string s in GameControl.instance.resources.GetScripts()){
			string s2 = System.IO.Path.GetFileNameWithoutExtension(s);
			if(s2 != SceneSaveLoad.scriptorSaveName){
				list.Add(s2);
			}else{
				list.Add("None");
			}
		}
		set_lb = true;
	}
	
	/// <summary>
	/// A node with saved pairs leaves SetFaceFromSave false, so Update restores the rows before it
	/// starts writing back.
	/// </summary>
	public void setContent(EndStateNode e) {
		if(e.variablePairs.Count > 0) {
			SetFaceFromSave = false;
		} else {
			SetFaceFromSave = true;
		}
		es = GetComponent<EndSticker>();
		esn = e;
		setContentHuh = true;
		this.transform.FindInAllChildren("NameInputField").GetComponent<InputField>().text = e.name;
		selected = esn.nextScript;
		// When no option matches, index ends equal to the option count, and the dropdown and the
		// other script's variables are left as they were.
		int index = 0;
		pl.loadList();
		foreach(Dropdown.OptionData data in this.nextScriptDropdown.options) {
			if(data.text == this.selected) {
				break;
			}
			index++;
		}
		if(index < this.nextScriptDropdown.options.Count) {
			this.nextScriptDropdown.value = index;
			LoadOtherVariablesByIndex(index);
		}
		es.currentScript = esn.nextScript;
		transitionText.text = esn.transitionText;
		RefreshMyVariables();
	}

	public void NewVariablePass() {
		AddVariablePass();
		this.transform.localPosition +=new Vector3(0,-.2f,0);
	}

	/// <summary>
	/// Adds one variable row: the panel grows by 20 units and every child moves up by 10. It then
	/// selects vari1 on the left and vari2 on the right, falling back to "None" at index 0 when a
	/// name is not found.
	/// </summary>
	public void AddVariablePass(string vari2 = "None", string vari1="None") {
		RefreshMyVariables();
		RectTransform rt = gameObject.GetComponent<RectTransform>();
		Vector2 size = rt.sizeDelta;
		size.y += 20;
		rt.sizeDelta = size;

		//move all the child elements
		for(int c = 0; c < this.transform.childCount; c++) {
			Transform t = this.transform.GetChild(c);
				t.localPosition += new Vector3(0,10,0);
		}

		GameObject toUse = passVariables;
		// The first row shows the hidden template; later rows are clones placed 20 units lower per
		// existing row, so the third row sits 40 below the template.
		if(variablePasses == 0) {
			passVariables.SetActive(true);
		} else {
			toUse = Instantiate(passVariables);
			toUse.transform.parent = passVariables.transform.parent;
			toUse.transform.localScale = new Vector3(1,1,1);
			toUse.transform.localPosition = passVariables.transform.localPosition + new Vector3(0,-20*variablePasses,0);
			passes.Add(toUse);
		}

		SetUpLeftVariablePass(toUse);
		SetUpRightVariablePass(toUse,99);
		Dropdown dd1 = toUse.transform.Find("LeftSideVariableDropdown").GetComponent<Dropdown>();
		Dropdown dd2 = toUse.transform.Find("RightSideVariableDropdown").GetComponent<Dropdown>();
		int counter = 0;
		bool found = false;
		foreach(Dropdown.OptionData o in dd1.options) {
			if(o.text == vari1) {
				found = true;
				break;
			}
			counter++;
		}
		if(found) {
			dd1.value = counter;
		} else {
			dd1.value = 0;
		}
		found = false;
		counter = 0;
		foreach(Dropdown.OptionData o in dd2.options) {
			Debug.Log(vari2);
			if(o.text == vari2) {
				found = true;
				break;
			}
			counter++;
		}
		if(found) {
			dd2.value = counter;
		} else {
			dd2.value = 0;
			Debug.Log("NOT FOUND");
		}

		variablePasses++;
	}
	public void SetUpLeftVariablePass(GameObject pass) {
		RefreshMyVariables();
		Transform passVariableDropdown = pass.transform.Find("LeftSideVariableDropdown");
		int chosen = passVariableDropdown.GetComponent<Dropdown>().value;
		passVariableDropdown.GetComponent<Dropdown>().ClearOptions();
		List<Dropdown.OptionData> opts = new List<Dropdown.OptionData>();
		opts.Add(new Dropdown.OptionData("None"));
		foreach(string s in this.myVariables){
			opts.Add(new Dropdown.OptionData(s));
		}
		passVariableDropdown.GetComponent<Dropdown>().AddOptions(opts);
		passVariableDropdown.GetComponent<Dropdown>().value = chosen;
	}
	/// <summary>
	/// Builds the right-side options from the next script's variables, leaving out any value
	/// already chosen on the right in rows before passNum.
	/// </summary>
	public void SetUpRightVariablePass(GameObject pass,int passNum = 99) {
		Transform passVariableDropdown = pass.transform.Find("RightSideVariableDropdown");
		int chosen = passVariableDropdown.GetComponent<Dropdown>().value;
		passVariableDropdown.GetComponent<Dropdown>().ClearOptions();
		List<string> used = new List<string>();
		int counter = 0;
		foreach(GameObject go in this.passes) {
			if(counter < passNum) {
				Dropdown d = go.transform.Find("RightSideVariableDropdown").GetComponent<Dropdown>();
				if(d.options.Count > d.value) {
					used.Add(d.options[d.value].text);
				}
			}
			counter++;
		}
		List<Dropdown.OptionData> opts = new List<Dropdown.OptionData>();
		opts.Add(new Dropdown.OptionData("None"));
		foreach(string s in this.otherScriptVariables){
			if(!used.Contains(s)){
				opts.Add(new Dropdown.OptionData(s));
			}
		}
		passVariableDropdown.GetComponent<Dropdown>().AddOptions(opts);
		passVariableDropdown.GetComponent<Dropdown>().value = chosen;
	}


	public void LoadOtherVariables(string fileName) {
		SceneSaveLoadInstance.instance.LoadOtherScriptsVariables(fileName, this);
	}

	public void LoadOtherVariablesByIndex(int index) {
		LoadOtherVariables(this.nextScriptDropdown.options[index].text);
	}

	public void StopDragging() {
		Camera.main.GetComponent<CameraZoom>().StopDragging();
	}
	public void StartDragging() {
		Camera.main.GetComponent<CameraZoom>().StartDragging();
	}
}
