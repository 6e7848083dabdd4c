/*
 * A condition node that compares two expressions, optionally combines the result with a second
 * comparison by AND or OR, and stores the outcome in tru. Operands are evaluated by
 * Math.parseEquationString against a name-to-value map. run evaluates with the condensed variables
 * from VariableManager and completes at once. setSym and setSym2 turn comparison symbols into the
 * short codes that are stored, and toDict and fromDict save the operands, the operators, nextF and
 * choicesFalse.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IfStateNode : StateNode {
	public int nextF;
	public String sym;
	public String sym2;
	public String connector;
	public String left;
	public String right;
	public String left2;
	public String right2;
	public List<int> choicesFalse;

	public IfStateNode() : base() {
		type = "if";
		name = "If Sticker";
	}

	[JsonConstructor]
	public IfStateNode(int nextF, String left, String right, String left2, String right2, String sym2, String connector, String sym, string name, int next, List<int> choicesFalse, bool tru, int index, float posX, float posY, List<int> choices, bool done, string type) : base(name, next, tru, index, posX, posY, choices, done, type) {
		this.nextF = nextF;
		this.choicesFalse = choicesFalse;
		this.sym = sym;
		this.left = left;
		this.right = right;
		this.left2 = left2;
		this.right2 = right2;
		this.sym2 = sym2;
		this.connector = connector;
	}

	public Boolean isTrue(Dictionary<string, string> variables) {
		Debug.Log ("Calling is true");
		if (left == null) {
			Debug.LogError ("Left should not be null. No idea what this is about.");
			return false;
		}

		// If left is also the name of a session integer, that stored value replaces the parsed
		// one.
		float tmpLeft = Math.parseEquationString(left, variables);
		float tmpRight = Math.parseEquationString(right, variables);

		if (GameControl.instance.session.HasInt (left)) {
			tmpLeft = GameControl.instance.session.GetInt (left);
		}

		// The first operator accepts both symbols and codes. An unknown operator leaves tru as it
		// was from the previous evaluation.
		switch (sym) {
		case ">":
		case "gr":
			tru = (tmpLeft > tmpRight);
			break;
		case ">=":
		case "gre":
			tru = (tmpLeft >= tmpRight);
			break;
		case "<":
		case "ls":
			tru = (tmpLeft < tmpRight);
			break;
		case "<=":
		case "lse":
			tru = (tmpLeft <= tmpRight);
			break;
		case "=":
		case "eq":
			tru = (tmpLeft == tmpRight);
			break;
		case "!=":
		case "neq":
			tru = (tmpLeft != tmpRight);
			break;
		}

		// The second clause applies only when all four of its fields are set. With x = 5 and y =
		// 4, "x gre 3" AND "y ls 2" gives true && false, so tru ends false; with OR it stays true.
		if (connector != null && sym2 != null && right2 != null && left2 != null) {
			float tmpLeft2 = Math.parseEquationString (left2, variables);
			float tmpRight2 = Math.parseEquationString (right2, variables);
			Boolean ifTrue2 = false;
			// The second operator accepts only codes, so ifTrue2 stays false for a symbol such as
			// ">=".
			switch (sym2) {
			case "gr":
				ifTrue2 = (tmpLeft2 > tmpRight2);
				break;
			case "gre":
				ifTrue2 = (tmpLeft2 >= tmpRight2);
				break;
			case "ls":
				ifTrue2 = (tmpLeft2 < tmpRight2);
				break;
			case "lse":
				ifTrue2 = (tmpLeft2 <= tmpRight2);
				break;
			case "eq":
				ifTrue2 = (tmpLeft2 == tmpRight2);
				break;
			case "neq":
				ifTrue2 = (tmpLeft2 != tmpRight2);
				break;
			}
			// Any connector other than AND or OR leaves the first result.
			switch (connector) {
			case "AND":
				tru = tru && ifTrue2;
				break;
			case "OR":
				tru = tru || ifTrue2;
				break;
			}
		}
		return tru;
	}

	/// <summary>
	/// Maps a symbol to its code; any other input leaves sym2 unchanged and returns it.
	/// </summary>
	public String setSym2(String s) {
		if (s == "<") {
			sym2 = "ls";
		}
		if (s == "=") {
			sym2 = "eq";
		}
		if (s == "!=") {
			sym2 = "neq";
		}
		if (s == "<=") {
			sym2 = "lse";
		}
		if (s == ">") {
			sym2 = "gr";
		}
		if (s == ">=") {
			sym2 = "gre";
		}
		return sym2;
	}

	/// <summary>
	/// Unlike setSym2, an empty or null symbol defaults to eq.
	/// </summary>
	public String setSym(String s) {
		if (s == "<") {
			sym = "ls";
		}
		if (s == "=" || s == string.Empty || s == null) {
			sym = "eq";
		}
		if (s == "!=") {
			sym = "neq";
		}
		if (s == "<=") {
			sym = "lse";
		}
		if (s == ">") {
			sym = "gr";
		}
		if (s == ">=") {
			sym = "gre";
		}
		return sym;
	}

	public override string getType() {
		return "if";
	}

	/// <summary>
	/// The result is kept in tru, and the node completes in the same call.
	/// </summary>
	public override void run(GameObject info) {
		isTrue (VariableManager.instance.variables.Condense());
		done = true;
	}
		
	public override Dictionary<string, string> toDict(Dictionary<string,string> dict) {
		dict.Add("nextF", nextF.ToString());
		// Null operands are stored as null values.
		dict.Add ("left", left); 
		dict.Add ("sym", sym);
		dict.Add ("right", right);

		dict.Add ("connector", connector);

		dict.Add ("left2", left2);
		dict.Add ("sym2", sym2);
		dict.Add ("right2", right2);

		List<string> tmpStrings = new List<string> ();
		if(choicesFalse != null) {
			foreach(int i in choicesFalse) {
				tmpStrings.Add (i.ToString ());
			}
		}
		// Indices are joined with commas, so an empty or null list is stored as an empty string.
		string tmp = String.Join(",", tmpStrings.ToArray()) + "";
		dict.Add ("choicesFalse", tmp);
		return base.toDict (dict);
	}

	public override void fromDict(Dictionary<string, string> dict) {
		// Every key read here must be present, since a missing key makes the indexer throw
		// KeyNotFoundException.
		nextF = Int32.Parse (dict ["nextF"]);
		left = dict ["left"];
		sym = dict ["sym"];
		right = dict ["right"];

		left2 = dict ["left2"];
		right2 = dict ["right2"];
		connector = dict ["connector"];
		sym2 = dict ["sym2"];

		string tmpChoices = dict["choicesFalse"];
		choicesFalse = new List<int> ();
		if (!String.IsNullOrEmpty (tmpChoices)) {
			string[] choiceNumbers = tmpChoices.Split (',');
			// Each piece must be an integer, since int.Parse throws otherwise.
			foreach (string s in choiceNumbers) {
				int i = int.Parse (s);
				choicesFalse.Add (i);
			}
		}
		base.fromDict (dict);
	}
}
