/*
 * Keeps a Descriptor in step with three input fields, copying their text and the names list into
 * it every frame; LoadFromFile goes the other way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaveInput : MonoBehaviour {

	public InputField nam;
	public InputField tagline;
	public InputField description;

	public List<string> names;
	public Descriptor des;

	public void Start () {
		des = new Descriptor (nam.text, tagline.text, description.text);
		names = new List<string> ();
	}

	public void Update() {
		des.name = nam.text;
		des.tagline = tagline.text;
		des.description = description.text;
		des.scriptNames = names.ToArray ();
	}

	public void LoadFromFile (Descriptor d) {
		// The passed descriptor itself becomes des, so later Update calls write into it.
		des = d;
		nam.text = d.name;
		tagline.text = d.tagline;
		description.text = d.description;
		names = new List<string> ();
		// Needs a non-null scriptNames.
		names.AddRange (d.scriptNames);
	}
}
