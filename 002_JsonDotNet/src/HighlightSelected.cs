/*
 * Tints one UI Image at a time with highlightColor. The first time an object is highlighted its
 * current color is stored, and every Highlight call first restores all stored colors, so only the
 * latest target stays tinted.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HighlightSelected : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Start must run before Highlight or ResetColors, because the color map is only created
		// here.
		originalColors = new Dictionary<GameObject, Color>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ResetColors() {
		foreach(GameObject go in originalColors.Keys) {
			Image image = go.GetComponent<Image>();
			if(image != null) {
				image.color = originalColors[go];
			}
		}
	}

	public void Highlight(GameObject g) {
		ResetColors();

		if(originalColors.ContainsKey(g)) {
			Image image = g.GetComponent<Image>();
			if(image != null) {
				image.color = highlightColor;
			}
		}
		else {
			Image image = g.GetComponent<Image>();
			if(image != null) {
				Color c = image.color;
				originalColors.Add(g, c);
				image.color = highlightColor;
			}
		}
	}

	public Color highlightColor;
	private Dictionary<GameObject, Color> originalColors;
}
