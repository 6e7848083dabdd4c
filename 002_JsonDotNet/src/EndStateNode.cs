/*
 * A story node that ends the current script: it either shows the game-end screen or passes chosen
 * variable values on and moves to the next script after a transition. It saves to and loads from a
 * string dictionary, packing all variable pairs into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EndStateNode : StateNode {

	public string nextScript;
	public string transitionText;
	/// <summary>
	/// Maps one variable name to another; run reads the value of each key and passes it on under
	/// the mapped name.
	/// </summary>
	public Dictionary<string, string> variablePairs;

	public EndStateNode() {
		this.nextScript = "None";
		this.type = "end";
		transitionText = "None";
		this.name = "End Sticker";
		variablePairs = new Dictionary<string, string>();
	}
	[Newtonsoft.Json.JsonConstructor]
	public EndStateNode(Dictionary<string, string> variablePairs, string nextScript, string transitionText, string name,int next, bool els, int index, float posX, float posY, List<int> choices,bool done, string type) :
		base(name,next,els,index,posX,posY,choices,done,type)
	{
		this.nextScript = nextScript;
		this.variablePairs = variablePairs;
		this.transitionText = transitionText;
	}

	public override string getType (){
		return "end";
	}

	public void AddVariablePair(string vari1, string vari2) {
		// The arguments are reversed, so vari2 becomes the key; a key already present keeps its
		// first mapping.
		if(!variablePairs.ContainsKey(vari2)) {
			variablePairs.Add(vari2, vari1);
		}
	}
	public override void run(GameObject info){
		// "None" means there is no next script, so the "GameEnd" object under "DC" is shown.
		if(this.nextScript == "None") {
			GameObject dc = GameObject.Find("DC");
			GameObject end = dc.transform.Find("GameEnd").gameObject;
			end.SetActive(true);
		} else {
			
			if(variablePairs != null && variablePairs.Count > 0) {
				IteratorUtilities.passedVariableValues = new Dictionary<string, string>();
				foreach(string key in variablePairs.Keys) {
					string value = GameControl.instance.variableManager.GetVariableValue(key);
					// Keys whose value reads as "None" are left out of the passed values.
					if(value != "None") {
						IteratorUtilities.passedVariableValues.Add(this.variablePairs[key] ,value);
					}
				}
			}
			GameControl.transitionText = this.transitionText;
			// The move to the next script happens in OnTransitionShowing, which is handed to the
			// transition's Show.
			GameControl.instance.transition.Show(this.OnTransitionShowing);
		}
	}

	private void OnTransitionShowing()
	{
		Debug.Log("Ending node.  Variable pair count: "+ variablePairs.Count);
		SceneSaveLoadInstance saveLoad = SceneSaveLoad.instance;
		foreach(string variable in variablePairs.Keys) {
			string value =IteratorUtilities.replaceVariables("[" + variable + "]");

			//only save floats
			float floatValue = 0.0f;
			string key = variablePairs[variable];
			Debug.Log(key+" "+value);
			// Only values that parse as floats are stored, and an existing float key is never
			// overwritten: "3.5" is stored the first time, while "abc" is skipped.
			if(float.TryParse(value,out floatValue)) {
				if(GameControl.instance.FloatHasKey(key) == false) {
					Debug.Log("Saving variables: "+key+" "+value);
					GameControl.instance.SetFloat(key,floatValue);
				}
			}
		}
		saveLoad.currentScriptorSaveName = nextScript;

		saveLoad.passSaveBetweenScenarios(this.nextScript);
	}

	public override Dictionary<string, string> toDict(Dictionary<string, string> dict){
		dict.Add("nextScript", nextScript);
		dict.Add("transitionText", transitionText);
		string s = string.Empty;
		foreach(string key in this.variablePairs.Keys) {
			// Each pair is written as ";value$key", so {hp: life} becomes ";life$hp"; fromDict
			// splits on ';' and then '$', and skips the empty first piece.
			s += ";"+this.variablePairs[key]+"$"+key;
		}
		dict.Add("variablePairs", s);
		return base.toDict(dict);
	}

	public override void fromDict(Dictionary<string, string> dict){
		nextScript = dict["nextScript"];
		if(dict.ContainsKey("transitionText")){
			transitionText = dict["transitionText"];
		}else {
			transitionText = "None";
		}
		if(dict.ContainsKey("variablePairs")) {
			string val = dict["variablePairs"];
			string[] pairs = val.Split(';');
			foreach(string s in pairs) {
				string[] p = s.Split('$');
				if(p.Length == 2) {
					this.variablePairs.Add(p[1], p[0]);
				}
			}
		}
		base.fromDict(dict);
	}
}
