/*
 * Shows a value on a slider with a title and stores it in the session under "meter", so that a
 * later Start can restore it. SetAmount, IncreaseValue and DecreaseValue write that value back.
 * Once SetValue has been given a variable name, FixedUpdate re-reads that variable so the meter
 * follows it. actionComplete goes false and then true around each change for scripts that poll it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GenericMeter : MonoBehaviour {

	public Slider meter;
	public Text title;

	private string variable;
	public bool actionComplete;
	public int meterValue;

	// Use this for initialization
	void Start () {
		meter.value = 20;
		variable = "none";
		if(meter) {
			meter.minValue = (0);
			meter.maxValue = (100);
		}

		if(GameControl.instance.session.HasInt("meter")) {
			SetAmount(GameControl.instance.session.GetInt("meter"));
		}

		GetComponent<Canvas>().overrideSorting = true;
	}
	
	// Update is called once per frame
	void Update () {
		meterValue = (int)meter.value;
	}

	void FixedUpdate() {
		if(variable != "none") {
			SetValue(variable);
		}
	}

	public void SetupMeter(string name, int min, int max) {
		actionComplete = false;
		title.text = name;
		meter.minValue = (min);
		meter.maxValue = (max);
		actionComplete = true;
	}
	
	public void SetValue(string vari) {
		Dictionary<string, string> alls = IteratorUtilities.allVariables();
		if(alls.ContainsKey(vari)) {
			
			string stringVal = alls[vari];
			float valueOfVar = 0;
			
			// A variable whose value is not numeric leaves the meter unchanged. A name that is not
			// in the table is parsed as a number instead, so "35" sets 35 once, and only a variable
			// name is kept for FixedUpdate to follow.
			if(float.TryParse(stringVal, out valueOfVar )) {
				meter.value = (valueOfVar);
			}
		}
		else {
			meter.value = (float.Parse(vari));
		}

		meterValue = (int)meter.value;
		variable = alls.ContainsKey(vari) ? vari : "none";
	}

	public void SetAmount(int amount) {
		meter.value = (amount);
		meterValue = (int)meter.value;
		GameControl.instance.session.Save("meter", amount);
	}

	public void IncreaseValue(int amount) {
		actionComplete = false;

		meter.value += amount;
		meterValue = (int)meter.value;

		actionComplete = true;

		GameControl.instance.session.Save("meter", meterValue);
	}
	
	public void DecreaseValue(int amount) {
		actionComplete = false;

		meter.value -= amount;
		meterValue = (int)meter.value;

		actionComplete = true;

		GameControl.instance.session.Save("meter", meterValue);
	}
}
