/*
 * Holds shared static references to the scene controller and scene state, and builds the variable
 * table that scripted text and actions draw on. allVariables gathers the variables of every
 * DetectableAndPlayable under the furniture holder, plus the custom variables, and
 * replaceVariables substitutes them into bracketed placeholders. If iterator or its
 * furnitureHolder is unset, the table is empty.
 */
using UnityEngine;
using System.Collections.Generic;

//this is more or less the brains of the whole scriptor sticker section of the game
public static class IteratorUtilities {
	public static ScriptorSceneControl iterator;
	public static SceneStates states;
	public static MadScene scene;
	public static Descriptor description;
	public static StickerManager sm;

	public static Dictionary<string, string> passedVariableValues;

	static void Start()
	{

		
	}
	public static void setChosen(int c) {
		iterator.choiceChosen = c;	
	}

	public static string replaceVariables(string text) {
		Dictionary<string, string> all = allVariables();

		foreach(string key in all.Keys) {
			// A placeholder is the full key in brackets, so "[Lamp:on]" becomes that variable's
			// value, while unknown placeholders are left as typed.
			text = text.Replace("[" + key + "]", all[key]);
		}
		
		return text;
	}
	//this takes instances of DetectableAndPlayable objects, which are variables of stickers that are within the main game board
	//and makes a combined list of all the variables that we can draw upon in scriptor stickers, this is important for making change actions etc
	public static Dictionary<string, string> allVariables() {
		Dictionary<string, string> allVars = new Dictionary<string, string>();

		if(iterator != null && iterator.furnitureHolder != null) {
			
			DetectableAndPlayable[] dl = iterator.furnitureHolder.GetComponentsInChildren<DetectableAndPlayable>();
			
			foreach(DetectableAndPlayable d in dl) {
				
				if(d.variables != null) {
					
					foreach(string valName in d.variables.Keys) {
						string valN = valName;
						
						// Unqualified names get the owner's reference name as a prefix, so two
						// stickers that each have "value" give "Meter:value" and "Box:value"; if a
						// key repeats, the first object found keeps it.
						if(!valName.Contains(":")) {
							valN = d.GetComponent<GenericObjectActions>().refrenceName + ":" + valName; 
						}
						
						if(!allVars.ContainsKey(valN)) {
							allVars.Add(valN, d.variables[valName].value);
						}
					}
				}
			}
			
			if(states.customVariables != null) {
				foreach(Variable v in states.customVariables.variables) {
					string value = iterator.variableManager.GetVariableValue("Custom:" + v.name);
					allVars.Add("Custom:" + v.name, value != "None" ? value : v.value);
				}
			}
			
		}
		
		return allVars;
	}
}
