/*
 * Binds a dialogue editor's name field, speaker dropdown, text field and toggle to a
 * DialogStateNode. setContent fills the controls from the node, and the handlers write edits back
 * into that node, so setContent or setDsn must run before any handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogContentInput : MonoBehaviour {

	private   string prevStr;
	private   string prevOwner;
	private   DialogStateNode dsn;
	private   string loadedContent;

	public Dropdown ownerLB;
	public InputField field;
	public ToggleText tt;

	// Use this for initialization
	void Start () {
		this.prevStr = string.Empty;
		this.prevOwner = string.Empty;
	}

	public void setContent(DialogStateNode d) {
		dsn = d;
		ScriptorControl.instance.panel.initOwnerList(this.ownerLB);
		this.transform.FindInAllChildren("NameInputField").GetComponent<InputField>().text = d.name;
		// Picks the last option whose text matches the owner; with no match the dropdown keeps its
		// current value.
		int i = 0, index = -1;
		foreach (Dropdown.OptionData guy in ownerLB.options) {
			if (guy.text == dsn.owner) {
				index = i;
			}
			++i;
		}
		if (index >= 0) {
			ownerLB.value = index;
		}
		this.field.text = dsn.content;
		tt.toggle.isOn = !dsn.speaking;
	}

	public void setDsn(DialogStateNode d) {
		dsn = d;
	}

	public void SetText(string t) {
		dsn.content = t;
	}

	public void SetSpeaker(int i) {
		this.dsn.owner = ownerLB.options[i].text;
	}

	/// <summary>
	/// Toggle on means not speaking, the same inversion used when setContent fills the toggle.
	/// </summary>
	public void switchBox() {
		if (tt.toggle.isOn == true) {
			dsn.speaking = false;
		} else {
			dsn.speaking = true;
		}
	}


}
