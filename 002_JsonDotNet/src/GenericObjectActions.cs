/*
 * A component whose single registered action toggles its Renderer. Its detection always reports
 * true and its setup does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GenericObjectActions : DetectableAndPlayable {
	
	public override void playAction(int actionIndex, List<string> pList){

		// actionIndex and pList are ignored, so any call flips enabled, and two calls restore the
		// first state.
		GetComponent<Renderer>().enabled=!GetComponent<Renderer>().enabled;


	}
	
	public override bool runDetection(int detectionIndex){

		return true;

	}

	public override void runSetupAction(){
	}

	public bool isGeneric(){

		return true;
	}

	public String refrenceName;

	// Use this for initialization
	void Awake () {

		actions = new List<MadAction> ();
		if (actions != null) {
			actions.Add(new MadAction("Toggle Visiblility",new List<String>()));
		}

	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
