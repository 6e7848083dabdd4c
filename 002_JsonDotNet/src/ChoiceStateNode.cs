/*
 * Defines a choice node holding prompt text and a list of IndexAndContent options, each with an
 * index, text, a once flag and a picked flag that can only be set. The node does nothing when run.
 * It carries the options and converts them to and from a string dictionary, packing the choices
 * into one string that fromDict unpacks.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class IndexAndContent
{
	public int index;
	public string content;
	public bool once;
	bool picked;

	public IndexAndContent()
	{
		// index starts at -1, and fromDict keeps that value when the stored index is not a number.
		index = -1;
		content = "";
		once = false;
		picked = false;
	}

	public void SetAsPicked(){
		picked = true;
		Debug.Log ("set as picked");
	}

	public bool Picked(){
		return picked;
	}
}

public class ChoiceStateNode : StateNode {
	public string content;
	public bool once;
	public bool dontShow;
	public List<IndexAndContent> choices;
	public bool openResponseHuh;

	public ChoiceStateNode() : base() {
		content = "";
		type = "choice";
		dontShow = false;
		choices = new List<IndexAndContent> ();
		choices.Add (new IndexAndContent ());
		openResponseHuh = false;
	}

	[JsonConstructor]
	public ChoiceStateNode(string content, int next, bool tru, int index, float posX, float posY,List<IndexAndContent> choices, bool done, string type, bool openResponseHuh) {
		this.content = content;
		this.next = next;
		this.tru = tru;
		this.index = index;
		this.posX = posX;
		this.posY = posY;
		this.done = done;
		this.type = type;
		this.choices = choices;
		this.openResponseHuh = openResponseHuh;

		dontShow = false;
	}

	public ChoiceStateNode(string content) {
		this.content = content;
		this.type = "choice";
		dontShow = false;
	}

	public ChoiceStateNode(ChoiceStateNode s) {
		this.content = s.content;
		this.once = s.once;
		this.dontShow = s.dontShow;
		// The new list shares the same IndexAndContent objects, so marking one as picked shows
		// through both nodes.
		this.choices = new List<IndexAndContent>(s.choices);
		this.next = s.next;
		this.tru = s.tru;
		this.index = s.index;
		this.posX = s.posX;
		this.posY = s.posY;
		this.done = s.done;
		this.type = s.type;
		this.openResponseHuh = s.openResponseHuh;
	}

	public override string getType() {
		return "choice";
	}

	public override void run(GameObject info)
	{
	}

	public override Dictionary<string, string> toDict(Dictionary<string,string> dict) {
		dict.Add ("content", content);
		dict.Add ("once", once.ToString ());

		string choiceString = "";
		foreach (IndexAndContent item in choices) {
			// Each choice is written as index:content:once followed by a comma. Content has % and
			// commas escaped, but colons are left as they are.
			choiceString += (item.index + ":" + item.content.Replace ("%", "%25").Replace (",", "%2C") + ":" + item.once + ",");
		}
		choiceString.TrimEnd (',');

		dict.Add ("choices", choiceString);
		dict.Add ("openResponse", openResponseHuh.ToString ());

		return base.toDict (dict);
	}

	public override void fromDict(Dictionary<string, string> dict) {
		content = dict ["content"];

		if (dict.ContainsKey ("once"))
		{
			// TryParse sets once to false when the text is not a boolean.
			bool.TryParse (dict ["once"], out once);
		}
		else
		{
			once = false;
		}

		choices = new List<IndexAndContent> ();
		string choiceString = dict ["choices"];
		// The trailing comma leaves an empty last piece, which has no colon and is skipped by the
		// length check below.
		string[] choiceItems = choiceString.Split (',');

		foreach (string s in choiceItems) {
			IndexAndContent newIAC = new IndexAndContent ();
			int newI = 0;
			string[] sItems = s.Split (':');
			if (sItems.Length > 1)
			{
				if (Int32.TryParse (sItems [0], out newI))
				{
					newIAC.index = newI;
				}

				// Everything between the first and last colon is the content, so colons inside it
				// survive: "3:Yes: really:True" gives index 3, content "Yes: really" and once
				// true, while "3:Hi" gives content "Hi" and leaves once false.
				newIAC.content = String.Join (":", sItems, 1, System.Math.Max (1, sItems.Length - 2)).Replace ("%2C", ",").Replace ("%25", "%");

				if (sItems.Length > 2)
				{
					// The last piece must read True or False, since bool.Parse throws otherwise.
					newIAC.once = bool.Parse (sItems [sItems.Length - 1]);
				}

				choices.Add (newIAC);
			}
		}

		// Without an openResponse key, the flag keeps its current value.
		if (dict.ContainsKey ("openResponse"))
		{
			openResponseHuh = bool.Parse (dict ["openResponse"]);
		}

		base.fromDict (dict);
	}
}
