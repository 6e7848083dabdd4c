/*
 * Scene-wide state: a list of three playable scenario titles and a map from each title to a name
 * without spaces. Each frame it disables the Collider2D of every object tagged 2DColliderObj while
 * a GUI panel or the right sub-menu is open, and enables them otherwise. ExperimentBoardScript,
 * ExperimentPanelScript and ExMenuScript set its flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class PSController : MonoBehaviour {

	[HideInInspector]
	public List<string> playableScenario;
	[HideInInspector]
	public Dictionary<string,string> dictPlayableScenario;
	[HideInInspector]
	public bool isGUIActived;
	[HideInInspector]
	public bool isRightSubMenuActived;
	void Start () {
		playableScenario=new List<string>();
		playableScenario.Add("Emotional Contagion");
		playableScenario.Add("Decoy Effect");
		playableScenario.Add("Framing Effect");
		// Keys are the titles in playableScenario; for example, "Decoy Effect" maps to
		// "DecoyEffect". Dictionary.Add throws if a title is added twice.
		dictPlayableScenario=new Dictionary<string,string>();
		dictPlayableScenario.Add("Emotional Contagion","EmotionalContagion");
		dictPlayableScenario.Add("Decoy Effect","DecoyEffect");
		dictPlayableScenario.Add("Framing Effect","FramingEffect");
		isGUIActived=false;
		isRightSubMenuActived=false;
	}
	
	// Update is called once per frame
	void Update () {
		// The same rule as HubControl, written inverted: colliders are on only when both flags are
		// false.
		if(isGUIActived==true||isRightSubMenuActived==true){
			disableAll();
		}
		else{
			enableAll();
		}
	}

	public void disableAll(){
		GameObject[] allObjects=GameObject.FindGameObjectsWithTag("2DColliderObj");
		foreach(GameObject o in allObjects){
			if(o.GetComponent<Collider2D>()!=null){
				o.GetComponent<Collider2D>().enabled=false;
			}
		}
	}

	public void enableAll(){
		GameObject[] allObjects=GameObject.FindGameObjectsWithTag("2DColliderObj");
		foreach(GameObject o in allObjects){
			if(o.GetComponent<Collider2D>()!=null){
				o.GetComponent<Collider2D>().enabled=true;
			}
		}
	}
}
