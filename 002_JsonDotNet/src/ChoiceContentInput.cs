/*
 * Binds one ChoiceStateNode to this object's input field and a toggle. setContent loads the node's
 * name, text and once flag, and Update copies later edits back into the node. Until setContent
 * runs, csn is null and Update writes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoiceContentInput : MonoBehaviour
{
	string prevStr;

	ChoiceStateNode csn;

	public Toggle onceFaceToggle;
	bool prevOnce;

	// Use this for initialization
	void Start ()
	{
		prevStr = "";
		prevOnce = false;
	}

	public void setContent (ChoiceStateNode c)
	{
		csn = c;
		transform.FindInAllChildren ("NameInputField").GetComponent <InputField> ().text = c.name;
		GetComponent <InputField> ().text = csn.content;
		onceFaceToggle.isOn = csn.once;
		prevOnce = csn.once;
	}

	void Update ()
	{
		string inputStr = GetComponent <InputField> ().text;
		if (inputStr != prevStr && csn != null)
		{
			prevStr = inputStr;
			csn.content = inputStr;
		}

		if (csn != null && onceFaceToggle.isOn != csn.once)
		{
			csn.once = onceFaceToggle.isOn;
		}
	}
}
