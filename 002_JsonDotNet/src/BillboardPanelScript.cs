/*
 * Handles the billboard panel's buttons. The close button clears HubControl.isGUIActived and hides
 * the panel, two top tabs swap which of the child lists EXListPanel and PSListPanel is visible,
 * and each remaining button loads the scene named in its matching editor-set string.
 */
using UnityEngine;
using UnityEngine.UI;

public class BillboardPanelScript : MonoBehaviour {

	public string personalSpace1;  // public string 变暴露在unity编辑器里，供编辑器赋值
	public string personalSpace2;
	public string emotionalContagionScene;
	public string decoyEffectScene;
	public string framingEffectScene;
	private GameObject exlistPanel;
	private GameObject pslistPanel;
	private GameObject emotionalContagion;
	private GameObject ps1;
	private GameObject hubControl;

	void Start () {
		// Children are looked up by name once, so renaming EXListPanel or PSListPanel in the
		// hierarchy makes Find return null and .gameObject throw here.
		exlistPanel=transform.Find("EXListPanel").gameObject;
		pslistPanel=transform.Find("PSListPanel").gameObject;
		hubControl=GameObject.Find("HubControl");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClickX(){
		// Clearing the flag lets HubControl re-enable the tagged colliders on its next Update, but
		// only if its right sub-menu flag is also false.
		hubControl.GetComponent<HubControl>().isGUIActived=false;
		gameObject.SetActive(false);
	}

	public void onClickTopPersonalSpace(){
		exlistPanel.SetActive (false);
		pslistPanel.SetActive (true);
	}

	public void onClickTopExperiments(){
		pslistPanel.SetActive (false);
		exlistPanel.SetActive (true);
	}

	public void onClickPS1(){
		Application.LoadLevel (personalSpace1);
	}

	public void onClickPS2(){
		Application.LoadLevel (personalSpace2);
	}

	public void onClickEmotionalContagion(){
		Application.LoadLevel (emotionalContagionScene);
	}

	public void onClickDecoyEffect(){
		Application.LoadLevel (decoyEffectScene);
	}

	public void onClickFramingEffect(){
		Application.LoadLevel (framingEffectScene);
	}



}
