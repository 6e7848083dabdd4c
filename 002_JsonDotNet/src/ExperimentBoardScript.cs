/*
 * Opens and closes the canvas's ExperimentPanel, either by a click on this object or by holding E
 * while the player passes the overlap check with this object. It reports the panel state through
 * PSController.isGUIActived, which disables the tagged colliders while the panel is up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExperimentBoardScript : MonoBehaviour {
	[HideInInspector]
	private Canvas canvas;
	[HideInInspector]
	private GameObject experimentPanel;
	private GameObject psControl;
	private GameObject player;
	private bool isPanelOpen;
	private bool isResponse=true;

	// Use this for initialization
	void Start () {
		canvas=GameObject.Find("Canvas").GetComponent<Canvas>();
		experimentPanel=canvas.transform.Find("ExperimentPanel").gameObject;
		// PSControl must exist in the scene; otherwise Find returns null and .gameObject throws
		// here.
		psControl=GameObject.Find("PSControl").gameObject;
		player=GameObject.Find("Player").gameObject;

	}
	
	// Update is called once per frame
	void Update () {
		// Held E is reported every frame, so after each toggle input is ignored until toggleOpen
		// runs 0.5 s later.
		if (isResponse==true){
			if (Input.GetKey ("e")){
				// ExperimentPanelScript.onClickX hides the panel without updating isPanelOpen, so
				// the flag is re-read from activeSelf first.
				if(experimentPanel.activeSelf==false){
					isPanelOpen=false;
				}
				if(isPanelOpen==false){
					if (UtilityFunction.overlapPlayer(player.GetComponent<Collider2D>().bounds.min.x,player.GetComponent<Collider2D>().bounds.max.x,
					                                  this.GetComponent<Collider2D>().bounds.min.x,this.GetComponent<Collider2D>().bounds.max.x)){
						activateGUI();
						isResponse=false;
						Invoke ("toggleOpen", 0.5f);
						// Returning here keeps the close branch from undoing the open in the same
						// frame.
						return;
					}
				}
				
				// No overlap is required to close.
				if(isPanelOpen==true){
					deActivateGUI();
					isResponse=false;
					Invoke ("toggleOpen", 0.5f);
				}
			}
			
		}
	}
	
	private void toggleOpen(){
		isResponse=true;
		
	}

	/// <summary>
	/// Clicking opens without the overlap check or the lockout.
	/// </summary>
	void OnMouseDown(){
		activateGUI();
	}
	
	private void activateGUI(){
		psControl.GetComponent<PSController>().isGUIActived=true;
		experimentPanel.SetActive(true);
		isPanelOpen=true;
	}
	
	private void deActivateGUI(){
		psControl.GetComponent<PSController>().isGUIActived=false;
		experimentPanel.SetActive(false);
		isPanelOpen=false;
	}
}
