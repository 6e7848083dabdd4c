/*
 * Opens and closes the canvas's BillboardPanel, either by a click on this object or by holding E
 * while the player's x range passes the overlap check with this object. Opening sets
 * HubControl.isGUIActived so hub colliders are switched off, and closing clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BillboardScript : MonoBehaviour {
	[HideInInspector]
	private Canvas canvas;
	[HideInInspector]
	private GameObject billboardPanel;
	private GameObject hubControl;
	private GameObject player;
	private bool isPanelOpen;
	private bool isResponse=true;

	// Use this for initialization
	void Start () {
		canvas=GameObject.Find("Canvas").GetComponent<Canvas>();
		billboardPanel=canvas.transform.Find("BillboardPanel").gameObject;
		hubControl=GameObject.Find("HubControl");
		player=GameObject.Find("Player").gameObject;
	}

	// Update is called once per frame
	void Update () {
		// isResponse debounces the key: Input.GetKey stays true every frame E is held, so without
		// the 0.5 s lockout ended by toggleOpen the panel would flip open and shut each frame.
		if (isResponse==true){
			if (Input.GetKey ("e")){
				// Resyncs with the real panel state, since BillboardPanelScript.onClickX can hide
				// the panel without touching isPanelOpen.
				if(billboardPanel.activeSelf==false){
					isPanelOpen=false;
				}
				if(isPanelOpen==false){
					if (UtilityFunction.overlapPlayer(player.GetComponent<Collider2D>().bounds.min.x,player.GetComponent<Collider2D>().bounds.max.x,
					                                  this.GetComponent<Collider2D>().bounds.min.x,this.GetComponent<Collider2D>().bounds.max.x)){
						activateGUI();
						isResponse=false;
						Invoke ("toggleOpen", 0.5f);
						// Leaving here stops the close branch below from running in the same frame
						// the panel was just opened.
						return;
					}
				}
			
				// Closing needs no overlap, so E shuts the panel wherever the player stands.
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
	/// A click opens the panel with no overlap check and no lockout.
	/// </summary>
	void OnMouseDown(){
		activateGUI();
	}

	private void activateGUI(){
		billboardPanel.SetActive(true);
		hubControl.GetComponent<HubControl>().isGUIActived=true;
		isPanelOpen=true;
	}

	private void deActivateGUI(){
		billboardPanel.SetActive(false);
		hubControl.GetComponent<HubControl>().isGUIActived=false;
		isPanelOpen=false;
	}
}
