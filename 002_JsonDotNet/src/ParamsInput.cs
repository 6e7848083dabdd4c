/*
 * Each frame, when the attached input's text has changed, it splits the text on single spaces into
 * a parameter list. It stores that list in the action node of the first focused sticker; two
 * spaces in a row give an empty entry.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class ParamsInput : MonoBehaviour {

	string prevStr;

	// Use this for initialization
	void Start () {
		this.prevStr = string.Empty;
	}

	// Update is called once per frame
	void Update () {
		string content = this.GetComponent<InputField> ().text;
		if (content != this.prevStr) {
            List<string> tempList = new List<string>();
			foreach (string p in content.Split(' ')) {
				tempList.Add (p);
			}
            // The cast assumes the first focused sticker carries an ActionStateNode; any other
            // node type throws InvalidCastException.
            ActionStateNode actionNode = (ActionStateNode) ScriptorControl.instance.stickerManager.onFocusStickers[0].GetComponent<DraggableSticker>().state;
            actionNode.pList = tempList;
			this.prevStr = content;
		}
	}
}
