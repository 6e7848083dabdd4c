/*
 * A state node that plays a named action on a scene object when run and finishes once that
 * action's detection reports success. It also stores the target, the action name and the parameter
 * strings, and converts them to and from a string dictionary. run is polled repeatedly: the first
 * call starts the action, and later calls only check detection until done is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActionStateNode : StateNode
{
	public string actionTarget;
	public string actionName;
	public List<string> pList;

	public ActionStateNode(): base()
	{
		actionName = "";
		pList = new List<string> ();
		type = "action";
	}

	public ActionStateNode(string obj, string name)
	{
		actionTarget = obj;
		actionName = name;
		type = "action";
		this.name = "Action Sticker";
		pList = new List<string> ();
	}

	/// <summary>
	/// Json.NET uses this constructor to rebuild the node; the shared fields go to the base
	/// constructor.
	/// </summary>
	[Newtonsoft.Json.JsonConstructor]
	public ActionStateNode(string actionTarget, string actionName, List<string> pList, int next, bool els, int index, float posX, float posY, List<int> choices, bool done, string type, string name): base(name, next, els, index, posX, posY, choices, done, type)
	{
		this.actionTarget = actionTarget;
		this.actionName = actionName;
		this.pList = pList;
	}

	public override string getType()
	{
		return "action";
	}

	public override void run(GameObject info)
	{
		// Searches components on info and its children. The break leaves only the inner loop, so a
		// later component with a matching action replaces an earlier one.
		DetectableAndPlayable[] dps = info.GetComponentsInChildren<DetectableAndPlayable>();
		DetectableAndPlayable relevantDP = null;

		foreach (DetectableAndPlayable d in dps)
		{
			foreach (MadAction act in d.actions)
			{
				if (act.name == actionName)
				{
					relevantDP = d;
					break;
				}
			}
		}

		DialogBox dBox = GameObject.Find ("DC").GetComponentInChildren<DialogBox>();
		// The dialog's next button stays disabled until detection succeeds below.
		dBox.DisableNextButton ();

		if (relevantDP != null)
		{
			// running keeps the action from being replayed on each call while it is in progress.
			if (!relevantDP.running)
			{
				//Convert param values to items
				List<string> pValues = new List<string> ();
				foreach (string s in pList)
				{
					pValues.Add (s.ToString ());
				}
				relevantDP.playAction (relevantDP.getIndex (actionName), pValues);
				relevantDP.running = true;
			}

			if (relevantDP.runDetection (relevantDP.getIndex (actionName)))
			{
				dBox.EnableNextButton ();
				done = true;
				relevantDP.running = false;
			}
		}
		else
		{
			Debug.LogError ("DP is null: " + info.name);
		}
	}

	public override Dictionary<string, string> toDict(Dictionary<string, string> dict)
	{
		dict.Add ("actionTarget", actionTarget);
		dict.Add ("actionName", actionName);

		// Escapes % before commas so the join stays reversible: ["a,b", "5%"] becomes
		// "a%2Cb,5%25", and fromDict splits on the bare comma and undoes the escapes in reverse
		// order.
		string paramList = String.Join (",", pList.ConvertAll (p => p.Replace ("%", "%25").Replace (",", "%2C")).ToArray ());
		dict.Add ("pList", paramList);
		return base.toDict (dict);
	}

	public override void fromDict(Dictionary<string, string> dict)
	{
		actionTarget = dict ["actionTarget"];
		actionName = dict ["actionName"];
		string paramString = dict ["pList"];

		pList = new List<string> ();
		// A string without commas holds one parameter, and an empty string gives an empty list.
		if (paramString.Contains (","))
		{
			string[] sItems = paramString.Split (',');
			foreach (string s in sItems)
			{
				pList.Add (s.Replace ("%2C", ",").Replace ("%25", "%"));
			}
		}
		else if (paramString != "")
		{
			pList.Add (paramString.Replace ("%2C", ",").Replace ("%25", "%"));
		}
		base.fromDict (dict);
	}
}
