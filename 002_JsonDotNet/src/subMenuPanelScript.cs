/*
 * Sub-menu button handlers that each load the home, hub or main menu scene, using the scene name
 * set in the matching public field.
 */
using UnityEngine;

public class subMenuPanelScript : MonoBehaviour {
	public string sceneleveHome;
	public string scenelevelHub;
	public string scenelevelMainmenu;
	private GameObject goOutButton;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void onMouseDownGoHomeButton(){
		Application.LoadLevel(sceneleveHome);
	}

	public void onMouseDownGoHubButton(){
		Application.LoadLevel(scenelevelHub);
	}

	public void onMouseDownMainMenuButton(){
		Application.LoadLevel (scenelevelMainmenu);
	}
}
