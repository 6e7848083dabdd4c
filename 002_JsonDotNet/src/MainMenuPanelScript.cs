/*
 * Main menu panel: one button loads scene PS1, another quits the application, and the panel
 * resizes itself from the screen size every frame.
 */
using UnityEngine;

public class MainMenuPanelScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		resizePanel();
	
	}
	
	// Update is called once per frame
	void Update () {
		resizePanel();
	}

	public void enterGame(){
		Application.LoadLevel("PS1");
	}

	private void resizePanel(){
		// On a 1920x1080 screen, sizeDelta becomes (-1307.52, -139.32).
		float panelheight=Screen.height*0.129f;
		float panelwidth=Screen.width*0.681f;
		this.GetComponent<RectTransform>().sizeDelta=new Vector2(-panelwidth,-panelheight);
	
	}

	public void onMouseOverButtons(){
	
	}

	public void onMouseExitButtons(){
	
	}
	public void exitGame(){
		Application.Quit();
	}
}
