/*
 * Turns each custom sound into a sticker action and plays the chosen one through the SoundBox on
 * the same object. The actions are built in Update once AllSceneProps.CustomSounds exists and the
 * list is still empty, so their order follows that dictionary's keys.
 */
using UnityEngine;
using System.Collections.Generic;

//this is important for stick sound controls
//It is a variable specific to making actual stickers
//Descriptions for main functionality (play, volume, etc) are below.
//NOTE: This is just the controller for the playing action not the physical sticker itself

public class SoundBoxPD : DetectableAndPlayable {
	
	
	private SoundBox soundBox;
	public ScriptorSceneControl ssc;
	// Use this for initialization
	void Start () {
		soundBox = gameObject.GetComponent<SoundBox>();
		ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
		
		running = false;

		initVariables();
	}

	void Update() {

		if(AllSceneProps.CustomSounds != null && actions.Count <= 0) {

			foreach(string soundName in AllSceneProps.CustomSounds.Keys) {
				List<string> paramNames = new List<string>();
				paramNames.Add("loop TOG");
				paramNames.Add("wait TOG");

				MadAction ma = new MadAction(soundName, paramNames.ToArray());
				actions.Add(ma);
			}
		}
	}

	//calls the play sound functions of the associated sound box
	override public void playAction(int actionIndex, List<string> pList) {
		
		bool loop = false;
		bool wait = false;

		if(pList.Count > 0) {
			// Each toggle parses as a bool, such as "True", and a missing or unparsable entry
			// leaves it false.
			bool.TryParse(pList[0], out loop);
		}

		if(pList.Count > 1) {
			bool.TryParse(pList[1], out wait);
		}

		soundBox.PlaySound(getName(actionIndex), wait, loop);

		// runDetection then reports the SoundBox flag, which stays false until a waited-for clip
		// has had time to end.
		ssc.onDetection = true;	
	}
	
	override public void runSetupAction() {
		
	}
	override public bool runDetection(int detectionIndex) {
		return soundBox.actionComplete;
	}
}
