/*
 * Plays one of four sound cues for the scene script and reports completion through runDetection
 * after a fixed delay, not after the clip's length.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class GlobalVoicePD : DetectableAndPlayable {
	[HideInInspector]
	public bool soundFinished;
	ScriptorSceneControl ssc;
	public AudioClip soundApplause;
	public AudioClip soundAw;
	public AudioClip soundDing;
	public AudioClip soundBuzz;

	// Use this for initialization
	void Start () {
		ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();
	}

	void playsound(AudioClip sound)
	{
		GetComponent<AudioSource>().PlayOneShot(sound);
	}

	public override bool runDetection (int detectionIndex)
	{
		return soundFinished;
	}

	public override void playAction (int actionIndex, List<string> pList)
	{
		// Stopping the previous coroutine first keeps an earlier delay from setting soundFinished
		// for this new cue; it can be stopped by name because it was started by name.
		stopAllRoutines ();
		soundFinished = false;
		switch (actionIndex) {
		case 0:
			playsound(soundDing);
			StartCoroutine("delayedCallback", 1f);
			break;
		case 1:
			playsound(soundBuzz);
			StartCoroutine("delayedCallback", 1f);
			break;
		case 2:
			playsound(soundApplause);
			StartCoroutine("delayedCallback", 0f);
			break;
		case 3:
			playsound(soundAw);
			StartCoroutine("delayedCallback", 0f);
			break;
		default:
			break;
		}

		// onDetection is set for every index, including unknown ones, for which soundFinished
		// stays false.
		ssc.onDetection = true;
	}

	public override void runSetupAction ()
	{

	}

	IEnumerator delayedCallback (float time) {
		yield return new WaitForSeconds(time);
		soundFinished = true;
	}

	public void stopAllRoutines() {
		StopCoroutine("delayedCallback");
	}
}
