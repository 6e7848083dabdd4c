/*
 * Base for all script nodes. It holds the name, the index of the next node, a truth flag, its own
 * index, its editor position, a done flag and a type string, and it defines the run, reset and
 * dictionary conversion hooks that subclasses override. Subclasses add their own keys to the
 * dictionary and then call the base toDict and fromDict to handle these shared fields.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StateNode {
	public string name;
	public int next;
	public bool tru;
	public int index;
	public float posX;
	public float posY;
	public bool done;
	public string type;

	public StateNode() {
		index = 0;
		next = -1;
		done = false;
		tru = true;
		type = "none";
	}

	[JsonConstructor]
	public StateNode(string name, int next, bool tru, int index, float posX, float posY, List<int> choices, bool done, string type) {
		this.name = name;
		this.next = next;
		this.tru = tru;
		this.index = index;
		this.posX = posX;
		this.posY = posY;
		this.done = done;
		this.type = type;
	}

	public StateNode(StateNode s) {
		this.next = s.next;
		this.tru = s.tru;
		this.index = s.index;
		this.posX = s.posX;
		this.posY = s.posY;
		this.done = s.done;
		this.type = s.type;
		this.name = s.name;
	}

	public virtual void reset() {
		done = false;
	}

	public virtual string getType() {
		return type;
	}

	public virtual void run(GameObject info)
	{
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so subclasses must not add any of these key names
	/// themselves.
	/// </summary>
	public virtual Dictionary<string, string> toDict(Dictionary<string,string> dict)
	{
		dict.Add ("name", name);
		dict.Add ("next", next.ToString());
		dict.Add ("tru", tru.ToString());
		dict.Add ("index", index.ToString());
		// ToString here and float.Parse in fromDict both use the current culture, so saved
		// positions read back under the same culture settings.
		dict.Add ("posX", posX.ToString());
		dict.Add ("posY", posY.ToString());
		dict.Add ("done", done.ToString());
		dict.Add ("type", type);
		return dict;
	}

	public virtual void fromDict(Dictionary<string, string> dict)
	{
		next = Int32.Parse(dict ["next"]);
		tru = bool.Parse (dict ["tru"]);
		index = Int32.Parse (dict ["index"]);
		posX = float.Parse (dict ["posX"]);
		posY = float.Parse (dict ["posY"]);
		done = bool.Parse (dict ["done"]);
		type = dict ["type"];

		// A dictionary without a name key uses the type as the name.
		if (dict.ContainsKey ("name"))
		{
			name = dict ["name"];
		}
		else
		{
			name = type;
		}
	}
}
