/*
 * Edits one ActionStateNode through Unity UI controls: setContent binds the node and loads its
 * owner, action, name and parameters into dropdowns and input fields, and the public handlers
 * below write the user's changes back into that same node. Choosing an owner rebuilds the action
 * list and sets actionTarget. Choosing an action sets actionName and asks the panel which
 * parameter fields to show. Parameter edits go into fixed slots 0 to 2 of pList. The handlers that
 * write to the node go through asn, so setContent must run before them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActionContentInput : MonoBehaviour {
	string prevStr;
	string prevParam1Input;
	bool waitToFinish;
	bool looping;
	int index;

	public bool scnd;

	public ActionSticker labels;
	/// <summary>
	/// The node being edited; it stays null until setContent is called.
	/// </summary>
	ActionStateNode asn;
	public Dropdown ownerDropDown;
	public Dropdown actionDropDown;

	public List<InputField> parameterInput;
	public Dropdown dropdownInput;
	Toggle waitTog;
	Toggle loopTog;

	string prevOwner;
	string prevAction;

	// Use this for initialization
	void Start () {
		
		prevOwner = null;
		waitToFinish = false;
		looping = false;
		prevStr = "";
		index = 0;
		prevAction = "";
		prevParam1Input = "Input Object";
	}

	public void setContent (ActionStateNode a) {
        asn = a;
		ScriptorControl.instance.panel.initObjectList (ownerDropDown);
		int i = 0;
        transform.FindInAllChildren ("NameInputField").GetComponent <InputField> ().text = a.name;
		List<GameObject> sceneStuff = SceneSaveLoad.instance.sceneStuff;
		// Action options come from the scene object whose refrenceName equals the node's
		// actionTarget: "None" first, then every MadAction name from each of its
		// DetectableAndPlayable components. If several objects match, the last one's list is what
		// remains.
		foreach (GameObject o in sceneStuff)
        {
			if (o.GetComponent<GenericObjectActions> ().refrenceName == asn.actionTarget)
            {
				DetectableAndPlayable[] dps = o.GetComponents<DetectableAndPlayable> ();
				if (dps != null)
                {
					Debug.Log ("in " + o.name);
					List<Dropdown.OptionData> menuOptions = new List<Dropdown.OptionData> ();
					menuOptions.Add(new Dropdown.OptionData("None"));
					foreach (DetectableAndPlayable d in dps)
                    {
						foreach (MadAction act in d.actions)
                        {
                            menuOptions.Add(new Dropdown.OptionData(act.name));
							Debug.Log (act.name);
						}
					}

					actionDropDown.ClearOptions ();
					actionDropDown.AddOptions (menuOptions);
				}
			}
		}
	
		i = 0;
		// This local index hides the field of the same name. Each search keeps the last matching
		// option, and with no match the dropdown keeps its current value.
		int index = -1;
		foreach (Dropdown.OptionData ownerOption in ownerDropDown.options)
        {
			if (ownerOption.text == asn.actionTarget) {
				index = i;
			}
			i++;
		}
		if (index >= 0) {
			ownerDropDown.value = index;
		}

		index = -1;
		i = 0;
		foreach (Dropdown.OptionData actionOption in actionDropDown.options)
        {
			if (actionOption.text == asn.actionName) {
				index = i;
			}
			i++;
		}
		if (index >= 0) {
			actionDropDown.value = index;
		}
        //for the paramlist
        i = 0;
        // Parameters are copied into the input fields in list order, so pList[0] fills the first
        // field.
        foreach (string s in asn.pList.ToArray ())
        {
            parameterInput[i].text = s;
            i++;
        }
        // FindIndex gives the first option whose text appears anywhere in pList, or -1 when none
        // does.
        dropdownInput.value = dropdownInput.options.FindIndex (o => asn.pList.Contains (o.text));
    }

    /// <summary>
    /// i is the chosen index in the owner dropdown; its text becomes the node's target and the key
    /// for rebuilding the action list.
    /// </summary>
    public void SetActionDropDown(int i) {
		Debug.Log ("set action dropdown");
        string s = ownerDropDown.options[i].text;
        ScriptorControl.instance.panel.SetActionList(s, actionDropDown);


		asn.actionTarget = s;
    }

    /// <summary>
    /// Walks the input fields by position against names. For names ["Speed", "Custom Images"] and
    /// three fields, field 0 is shown with the label Speed, the shared dropdown is shown and
    /// filled, field 1 is left as it was, and field 2 is hidden. With null names nothing changes.
    /// </summary>
    public void BringUpParameters(string[] names)
    {
        int i = 0;

        foreach (InputField opParam in parameterInput)
        {
            if (names != null)
            {
                if (i < names.Length)
                {
                    // A "Custom Images" parameter uses the shared dropdown instead of this field.
                    if (names[i] == "Custom Images")
                    {
                        dropdownInput.gameObject.SetActive(true);
                        ScriptorControl.instance.panel.initCustomImagesList(dropdownInput);
                    }
                    else
                    {
                        opParam.gameObject.SetActive(true);
                        opParam.gameObject.GetComponentInChildren<Text>().text = names[i];
                    }
                }

                else
                {
                    opParam.gameObject.SetActive(false);
                }
            }

            i++;
        }
    }

    /// <summary>
    /// The owner is read from the owner dropdown's current selection, so parameter names are looked
    /// up for whichever owner is showing.
    /// </summary>
    public void ParametersForAction(int i)
    {
        string actionName = actionDropDown.options[i].text;
        string objectName = ownerDropDown.options[ownerDropDown.value].text;
        asn.actionName = actionName;
        BringUpParameters(ScriptorControl.instance.panel.Parameters(objectName, actionName));
    }

    public void setParam1(string s) {
		
		Debug.Log ("set to " + s);
        if (asn.pList == null)
        {
            asn.pList = new List<string>();
        }

        // Pads pList with empty strings until it has at least three slots, so the slot write below
        // stays in range: an empty list becomes ["", "", ""], a list of one gains two entries, and
        // a longer list is untouched.
        if(asn.pList.Count < 3)
        {
            asn.pList.Add("");
            if (asn.pList.Count < 3)
            {
                asn.pList.Add("");
                if (asn.pList.Count < 3)
                {
                    asn.pList.Add("");
                }
            }
        }
        asn.pList[0] = s;
    }

    /// <summary>
    /// index is the chosen option of the parameter dropdown; its text is stored as the first
    /// parameter.
    /// </summary>
    public void SetParam1FromList(int index)
    {
        setParam1(dropdownInput.options[index].text);
    }
    /// <summary>
    /// Same padding as setParam1, then writes slot 1; setParam3 does the same for slot 2.
    /// </summary>
    public void setParam2(string s) {
        if (asn.pList == null)
        {
            asn.pList = new List<string>();
        }

        if (asn.pList.Count < 3)
        {
            asn.pList.Add("");
            if (asn.pList.Count < 3)
            {
                asn.pList.Add("");
                if (asn.pList.Count < 3)
                {
                    asn.pList.Add("");
                }
            }
        }
        asn.pList[1] = s;

    }

	public void setParam3(string s) {
        if (asn.pList == null)
        {
            asn.pList = new List<string>();
        }

        if (asn.pList.Count < 3)
        {
            asn.pList.Add("");
            if (asn.pList.Count < 3)
            {
                asn.pList.Add("");
                if (asn.pList.Count < 3)
                {
                    asn.pList.Add("");
                }
            }
        }
        asn.pList[2] = s;
    }
}
