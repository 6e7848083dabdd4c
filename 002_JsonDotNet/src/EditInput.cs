/*
 * Drives an Edit/Save button and input-field backgrounds. Awake labels the button "Edit", disables
 * it, hides the field backgrounds and subscribes to each field's changes. Any edit relabels the
 * button "Save", enables it and shows that field's background. OnSave disables the button and
 * hides the backgrounds but leaves the label "Save".
 */
using UnityEngine;
using UnityEngine.UI;

public class EditInput : MonoBehaviour {

	public Button edit;
	public InputField name;
	public InputField tagline;
	public InputField description;

	// Use this for initialization
	void Awake () {
		edit.GetComponentInChildren<Text> ().text = "Edit";
		edit.interactable = false;
		name.GetComponent<Image> ().enabled = false;
		tagline.GetComponent<Image> ().enabled = false;
		description.GetComponent<Image> ().enabled = false;

		// The new text is discarded; only the fact of a change matters.
		name.onValueChanged.AddListener((string name) => {
			NameValueChangeCheck();
		});
		tagline.onValueChanged.AddListener((string tagline) => {
			TaglineValueChangeCheck();
		});
		description.onValueChanged.AddListener((string description) => {
			DescriptionValueChangeCheck();
		});
	}

	void ButtonChange() {
		edit.GetComponentInChildren<Text> ().text = "Save";
		edit.interactable = true;
	}

	public void NameValueChangeCheck() {
		ButtonChange ();
		name.GetComponent<Image> ().enabled = true;
	}

	public void TaglineValueChangeCheck() {
		ButtonChange ();
		tagline.GetComponent<Image> ().enabled = true;
	}

	public void DescriptionValueChangeCheck() {
		ButtonChange ();
		description.GetComponent<Image> ().enabled = true;
	}

	public void OnSave() {
		edit.interactable = false;
		name.GetComponent<Image> ().enabled = false;
		tagline.GetComponent<Image> ().enabled = false;
		description.GetComponent<Image> ().enabled = false;
	}
}
