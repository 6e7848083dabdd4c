/*
 * Copies a GameObject's name, local position and scale, reference name and variable map into a
 * plain serializable record; the empty constructor leaves every field at its default.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Furniture {

	public int uid;
	public string name;
	public Vector3 pos;
	public Vector3 size;
	public string refrenceName;
	public Dictionary<string, string> variables;

	public Furniture () {
	}

	public Furniture (GameObject go) {
		name = go.name;
		pos = go.transform.localPosition;
		size = go.transform.localScale;
		GenericObjectActions actions = go.GetComponent<GenericObjectActions>();
		refrenceName = actions != null ? actions.refrenceName : go.name;
		DetectableAndPlayable d = go.GetComponent<DetectableAndPlayable>();
		// variables stays null unless a DetectableAndPlayable with a non-null map is present.
		if (d != null && d.variables != null) {
			variables = d.variables.IgnoreTypes();
		}
	}
}
