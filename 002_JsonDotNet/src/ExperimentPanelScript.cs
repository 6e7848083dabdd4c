/*
 * Button handlers for the experiment panel. Closing hides the panel and clears
 * PSController.isGUIActived, two buttons load the scenes named in creatorScene and experiment1,
 * and the Created and Played tabs hide or show the EmotionalContagion entry of ListPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExperimentPanelScript : MonoBehaviour {
	public string creatorScene;
	public string experiment1;
	private GameObject listPanel;
	private GameObject emotionalContagion;
	private GameObject psControl;
	private ExperimentBoardScript exBoardScript;

	// Use this for initialization
	void Start () {
		// ListPanel is searched for across the whole scene, while EmotionalContagion is searched
		// for only among its children.
		listPanel=GameObject.Find("ListPanel").gameObject;
		emotionalContagion=listPanel.transform.Find("EmotionalContagion").gameObject;
		psControl=GameObject.Find("PSControl");
		exBoardScript=GameObject.Find("ExperimentBoard").gameObject.GetComponent<ExperimentBoardScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The board's isPanelOpen stays true here; ExperimentBoardScript resyncs it from activeSelf on
	/// the next E press.
	/// </summary>
	public void onClickX(){
		gameObject.SetActive(false);
		psControl.GetComponent<PSController>().isGUIActived=false;
	}

	public void onClickCreate(){
		Application.LoadLevel(creatorScene);
	}

	public void onClickEmotionalContagion(){
		Application.LoadLevel(experiment1);
	}

	public void onClickCreated(){
		emotionalContagion.SetActive(false);
	}
	
	public void onClickPlayed(){
		emotionalContagion.SetActive(true);
	}



}
