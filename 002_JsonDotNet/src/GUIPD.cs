/*
 * Drives an on-screen graphic sticker through Show, Hide, Fade In and Fade Out by enabling,
 * disabling and fading the listed renderers. playingCount counts actions still running: each
 * action raises it and lowers it when done, and runDetection reports completion once it is back at
 * zero. Outside the scene editor the renderers start disabled when startHidden is set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

//This is the stick responsible for powering main game screen GUI.
public class GUIPD : DetectableAndPlayable {
	
	private SoundBox soundBox;
	public ScriptorSceneControl ssc;
	public bool startHidden = true;
	public List<Renderer> renderers;
	private int playingCount = 0;

	// Use this for initialization
	void Start () {
		ssc = GameObject.Find("SceneControl").GetComponent<ScriptorSceneControl>();

		running = false;
		
		// Each action's position in this list is the index playAction receives, and the labels
		// describe the matching pList entries.
		actions.Add(new MadAction("Show", new string[] {"Duration (optional)"}));
		actions.Add(new MadAction("Hide", new string[] {}));
		actions.Add(new MadAction("Fade In", new string[] {"Duration"}));
		actions.Add(new MadAction("Fade Out", new string[] {"Duration"}));
	}

	void Awake()
	{
		if(!GameControl.instance.IsSceneEditor() && startHidden)
		{
			foreach(Renderer r in renderers)
			{
				r.enabled = false;
			}
		}
	}

	override public void playAction(int actionIndex, List<string> pList) 
	{
		playingCount++;
		MadAction madAction = actions[actionIndex];
		switch(madAction.name)
		{
		case "Hide":
			foreach(Renderer r in renderers)
			{
				r.enabled = false;
			}
			playingCount--;
			break;
		case "Show":
			StartCoroutine(ShowRoutine(pList[0]));
			break;
		case "Fade In":
		StartCoroutine(FadeRoutine(pList[0], true));
			//fade in
			break;
		case "Fade Out":
			StartCoroutine(FadeRoutine(pList[0], false));

			break;
		default: 
			Debug.LogError("Unknown action: " + madAction.name);
			// Resetting to zero lets runDetection report done instead of waiting on a count this
			// action would never lower.
			playingCount = 0;
			break;
		}
	}

	private IEnumerator ShowRoutine(string durationArgument)
	{
		float duration = 0;
		try
		{
			// An empty or non-numeric duration leaves zero, so Show finishes at once, while "2"
			// keeps the action running about two seconds.
			duration = (float)Convert.ToDouble(durationArgument);
		}
		catch {}

		foreach(Renderer r in renderers)
		{
			r.enabled = true;
		}

		while(duration > 0)
		{
			duration -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		playingCount--;
	}

	private IEnumerator FadeRoutine(string durationArgument, bool doFadeIn)
	{
		float duration = 0;
		try
		{
			duration = (float)Convert.ToDouble(durationArgument);
		}
		catch
		{
			Debug.LogError("Invalid fade duration: " + durationArgument);
			duration = 1.0f;
		}

		// Renderers are enabled first so that a fade is visible even after Hide has turned them
		// off.
		foreach(Renderer r in renderers)
		{
			r.enabled = true;
		}

		if(doFadeIn)
		{
			iTween.FadeFrom(this.gameObject, 0.0f, duration);
		}
		else
		{
			iTween.FadeTo(this.gameObject, 0.0f, duration);
		}

		yield return new WaitForSeconds(duration);
		playingCount--;
	}

	override public void runSetupAction() 
	{
		
	}
	override public bool runDetection(int detectionIndex) {
		return playingCount <= 0;
	}

}
