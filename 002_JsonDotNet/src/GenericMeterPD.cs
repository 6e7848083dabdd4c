/*
 * Exposes a GenericMeter to the scene script as a sticker with six actions by index: set up the
 * name and range, increase, decrease, set from an expression, hide the canvas and show it. Each
 * action also mirrors its inputs into this sticker's variables. Every call ends by storing the
 * meter's value in "value" and setting ssc.onDetection, and runDetection then reports the meter's
 * actionComplete flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GenericMeterPD : DetectableAndPlayable {


	private GenericMeter genericMeter;
	public ScriptorSceneControl ssc;
	public Canvas canvas;

	// Use this for initialization
	void Start () {
		genericMeter = gameObject.GetComponent<GenericMeter>();
		ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
		
		running = false;
		
		if(init) {
			initVariables();
		}
	}
	
	public void Update() {
	}
	
	override public object getObject() {
		return genericMeter;
	}
	
	override public void playAction(int actionIndex, List<string> pList) {
		switch(actionIndex) {
			
		case 0:

			if(pList.Count >= 3)
			{
				string meterName = pList[0];
				int min = 0;
				int max = 0;

				// Both bounds must parse as integers, such as "0" and "100"; otherwise nothing
				// changes and the variables keep their old values.
				bool gotMin = int.TryParse(pList[1], out min);
				bool gotMax = int.TryParse(pList[2], out max);

				if(gotMin && gotMax)
				{

					DetectableAndPlayable d = transform.GetComponent<DetectableAndPlayable>();
					
					foreach(string varName in d.variables.Keys) {
						string name = varName;
						// Keys are matched by substring, so any variable whose name contains
						// "min", "max" or "name" is overwritten.
						if(name.Contains("min")) {
							d.variables[name].value = min.ToString();
						}
						if(name.Contains("max")) {
							d.variables[name].value = max.ToString();
						}
						if(name.Contains("name")) {
							d.variables[name].value = meterName;
						}
					}

					Debug.Log("setup the meter");
					genericMeter.SetupMeter(meterName, min, max);
				}
			}
			
			break;
		case 1:

			int incAmount = 0;

			if(pList.Count >= 1)
			{
				// The result of parseEquationStringWithVariables is turned into text and written
				// back into pList, and it must then parse as an int for the increase to happen.
				pList[0] = Math.parseEquationStringWithVariables(pList[0]) + "";
				bool gotIt = int.TryParse(pList[0], out incAmount);

				if(gotIt)
				{
					DetectableAndPlayable d = transform.GetComponent<DetectableAndPlayable>();
					foreach(string varName in d.variables.Keys) {
						string name = varName;
						if(name.Contains("value")) {
							d.variables[name].value = incAmount.ToString();
						}
					}
				
				
					genericMeter.IncreaseValue(incAmount);
				}
			}
			break;
		case 2:

			int decAmount = 0;
			
			if(pList.Count >= 1)
			{
				pList[0] = Math.parseEquationStringWithVariables(pList[0]) + "";
				bool gotDec = int.TryParse(pList[0], out decAmount);
				
				if(gotDec)
				{
					DetectableAndPlayable d = transform.GetComponent<DetectableAndPlayable>();
					foreach(string varName in d.variables.Keys) {

						string name = varName;
						if(!name.Contains(".")) {
							name = d.gameObject.name + "." + varName;
						}

						if(name.Contains("amount")) {
							d.variables[varName].value = decAmount.ToString();
						}
					}
					
					
					genericMeter.DecreaseValue(decAmount);
				}
			}
			break;
		case 3:

			if(pList.Count >= 1)
			{
				
				Dictionary<string, string> all = IteratorUtilities.allVariables();
				// The brackets are stripped, so "[Meter:value]+5" becomes "Meter:value+5", which
				// is evaluated against the full variable table.
				string expr  = pList[0].Replace("[", string.Empty).Replace("]", string.Empty);
				float val = Math.parseEquationString(expr, all);
				
				DetectableAndPlayable d = transform.GetComponent<DetectableAndPlayable>();
				d.variables["value"].value = (val + "");
				
				
				genericMeter.SetValue((val + ""));
				
			}

			break;
		case 4:
			// Hiding and showing finish at once, so actionComplete is set directly for
			// runDetection.
			canvas.enabled = false;

			genericMeter.actionComplete = true;
			break;
		case 5:
			canvas.enabled = true;

			genericMeter.actionComplete = true;
			break;
		default:
			break;
		}
		
		// This runs after every action, including unknown indexes. It stores meterValue, which the
		// meter's setters update immediately, so 20 increased by 5 stores
		// "25".
		variables["value"].value = genericMeter.meterValue.ToString();
		
		ssc.onDetection = true;		
	}
	
	override public void runSetupAction() {
		
		genericMeter = gameObject.GetComponent<GenericMeter>();
		
		int min, max;
		// variableValues is read by position: index 0 is the name, 1 the starting amount, and 2
		// and 3 the minimum and maximum. The range is applied first so that the slider clamps the
		// amount to the new range.
		if((variableValues.Count >= 4) && int.TryParse(variableValues[2], out min) && int.TryParse(variableValues[3], out max)) {
			genericMeter.SetupMeter(variableValues[0], min, max);	
		}
		int initVal;
		if((variableValues.Count >= 2) && int.TryParse(variableValues[1], out initVal)) {
			genericMeter.SetAmount(initVal);
	
		}
		
	}
	public override bool runDetection(int detectionIndex)
	{
		return genericMeter.actionComplete;
	}
}
