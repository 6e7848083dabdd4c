/*
 * A dialogue node that, when run, shows its text in a DialogBox as speech or thought, attributed
 * to an owner object, and finishes when the box reports that the user moved on. run is polled:
 * displayed makes the first call show the line, and later calls only wait for gotoNext. Both
 * displayed and gotoNext are cleared when the node completes. The owner, the text and the speaking
 * mode are saved to and loaded from a string dictionary.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DialogStateNode : StateNode
{
	public string content;
	bool setChoices;
	public string owner;
	public bool speaking;
	public bool displayed;

	public DialogStateNode() : base() {
		content = "";
		type = "dialogue";
		displayed = false;
		setChoices = false;
		speaking = true;
		owner = "None";
		name = "Dialogue State";
	}

	[JsonConstructor]
	public DialogStateNode(string name, string content, string owner, bool speaking, int next, bool els, int index, float posX, float posY, List<int> choices, bool done, string type):
		base(name, next, els, index, posX, posY, choices, done, type)
	{
		this.content = content;
		this.speaking = speaking;
		this.owner = owner;
		displayed = false;
		setChoices = false;
	}

	public DialogStateNode(string content, string owner) {
		this.content = content;
		this.owner = owner;
		displayed = false;
		this.speaking = true;
	}

	public DialogStateNode(DialogStateNode s) {
		//for type
		this.content = s.content;
		this.setChoices = s.setChoices;
		this.owner = s.owner;
		this.speaking = s.speaking;
		this.displayed = s.displayed;
		this.name = s.name;
		//for base
		this.next = s.next;
		this.tru = s.tru;
		this.index = s.index;
		this.posX = s.posX;
		this.posY = s.posY;
		this.done = s.done;
		this.type = s.type;
	}

	/// <summary>
	/// Only clears displayed, so the next run shows the line again.
	/// </summary>
	public override void reset() {
		displayed = false;
	}

	/// <summary>
	/// Two nodes count as the same when their text and next index match; owner, speaking and name
	/// are not compared.
	/// </summary>
	public bool isTheSameContent(DialogStateNode dsn) {
		if (dsn.content == content) {
			if (dsn.next == next) {
				return true;
			}
		}
		return false;
	}

	public override string getType() {
		return "dialogue";
	}

	public override void run(GameObject info)
	{
		DialogBox dBox = info.GetComponent <DialogBox> ();

		if (!displayed) {
			GameObject dialogueOwner = null;

			// The owner is looked up by name among the direct children of the Furniture object. If
			// either one is missing, dialogueOwner stays null.
			if (owner != null && GameObject.Find ("Furniture") != null && GameObject.Find ("Furniture").transform.Find (owner) != null) {
				dialogueOwner = GameObject.Find ("Furniture").transform.Find (owner).gameObject;
			}

			if (!speaking)
			{
				dBox.cSpeakBubble.SwitchToThought ();
			}
			else
			{
				dBox.cSpeakBubble.SwitchToSpeach ();
			}

			dBox.ShowDialog (dialogueOwner, content);

			// The speaker head comes from speakingAssets keyed by owner name and is cleared when
			// there is no entry.
			if (owner != null && GameControl.instance.objectList.speakingAssets.ContainsKey (owner)) {
				dBox.speaker.SetHead (GameControl.instance.objectList.speakingAssets [owner]);
			} else {
				dBox.speaker.SetHead (null);
			}

			displayed = true;
		}
		// Once the box reports gotoNext, the click sound plays, the node completes, and the box's
		// choices and flags are reset so it can serve the next node.
		if (dBox.gotoNext)
		{
			//clean up
			GameControl.instance.sound.PlayClick();
			done = true;
			displayed = false;
			dBox.ClearChoices ();
			dBox.choicesShown = false;
			dBox.gotoNext = false;
		}
	}

	public override Dictionary<string, string> toDict(Dictionary<string,string> dict) {
		dict.Add ("content", content);
		dict.Add ("owner", owner);
		dict.Add ("speaking", speaking.ToString ());
		return base.toDict (dict);
	}

	public override void fromDict(Dictionary<string, string> dict) {
		content = dict ["content"];
		owner = dict["owner"];

		// A missing speaking key means speech. A value that is not a boolean makes TryParse give
		// false, which means thought.
		bool newSpeaking = true;
		if (dict.ContainsKey ("speaking"))
		{
			bool.TryParse (dict ["speaking"], out newSpeaking);
		}
		speaking = newSpeaking;

		base.fromDict (dict);
	}
}
