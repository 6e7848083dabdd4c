/*
 * Keeps each variable-pair row's father script set to the end node's selected script, and can copy
 * completed pairs into the node's variablePairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EndSticker : UnityEngine.MonoBehaviour {
	public InputField faceContent;
	public List<VariablePairs> pairs;
	public PopulateList script;
	public string currentScript;
	public string currentVariable;
	EndContentInput eci;
	EndStateNode esn;

	// Use this for initialization
	void Start () {
		currentScript = "None";
		currentVariable = "None";
		eci = GetComponent<EndContentInput>();
		esn = eci.esn;
		script = eci.pl;
	}
	
	// Update is called once per frame
	void Update () {
		foreach(VariablePairs v in pairs) {
			if(script != null && script.selectedOption() != "none" && v != null) {
				v.fatherScript = script.selectedOption();
			}
		}
	}

	public void uploadToStateNode() {
		if(pairs != null) {
			foreach(VariablePairs vp in pairs) {
				if(vp.hasPair()) {
					string[] dump = vp.pair().Split(',');
					// A pair string splits on ',' into key and value; the pair is skipped when
					// that value already appears in the node.
					if(dump.Length == 2 && !esn.variablePairs.ContainsValue(dump[1])) {
						esn.variablePairs[dump[0]] = dump[1];
					}
				}
			}
		}
	}
}
