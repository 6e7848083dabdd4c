/*
 * Opens and closes the canvas's NewsboardPanel, either by a click on this object or by holding E
 * while the player passes the overlap check with this object. HubControl.isGUIActived mirrors the
 * panel state, so hub colliders are off while it is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsBoardScript : MonoBehaviour {
	[HideInInspector]
	private Canvas canvas;
	[HideInInspector]
	private GameObject newsboardPanel;
	private GameObject hubControl;
	private GameObject player;
	private bool isPanelOpen;
	private bool isResponse=true;

	// Use this for initialization
	void Start () {
		canvas=GameObject.Find("Canvas").GetComponent<Canvas>();
		newsboardPanel=canvas.transform.Find("NewsboardPanel").gameObject;
		// HubControl must exist in the scene; if it does not, Find returns null and .gameObject
		// throws here.
		hubControl=GameObject.Find("HubControl").gameObject;
		player=GameObject.Find("Player").gameObject;
	}

	// Update is called once per frame
	void Update () {
		// Input is locked for 0.5 s after each toggle, until toggleOpen runs; otherwise a held E
		// would toggle the panel on every frame.
		if (isResponse==true){
			if (Input.GetKey ("e")){
				// NewsboardPanel.onClickX can hide the panel behind this script's back, so the
				// flag is reset from activeSelf.
				if(newsboardPanel.activeSelf==false){
					isPanelOpen=false;
				}
				if(isPanelOpen==false){
					if (UtilityFunction.overlapPlayer(player.GetComponent<Collider2D>().bounds.min.x,player.GetComponent<Collider2D>().bounds.max.x,
					                                  this.GetComponent<Collider2D>().bounds.min.x,this.GetComponent<Collider2D>().bounds.max.x)){
						activateGUI();
						isResponse=false;
						Invoke ("toggleOpen", 0.5f);
						// Returning here stops the close branch below from running in the same
						// frame.
						return;
					}
				}
				
				// Closing works regardless of where the player stands.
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
	/// A click opens the panel directly, with no overlap check or lockout.
	/// </summary>
	void OnMouseDown(){
		activateGUI();
	}

	private void activateGUI(){
		newsboardPanel.SetActive(true);
		hubControl.GetComponent<HubControl>().isGUIActived=true;
		isPanelOpen=true;
	}

	private void deActivateGUI(){
		newsboardPanel.SetActive(false);
		hubControl.GetComponent<HubControl>().isGUIActived=false;
		isPanelOpen=false;
	}
}
