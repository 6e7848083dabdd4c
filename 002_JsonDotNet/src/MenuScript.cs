/*
 * Button handlers that load the home, hub or main menu scene by name. Application.LoadLevel looks
 * scenes up by those editor-set strings, so each one must name a scene in the build.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {
	public string sceneleveHome;
	public string scenelevelHub;
	public string scenelevelMainmenu;
	private GameObject goOutButton;
	public Color inactiveColor;
	public Color activeColor;
	public Texture2D tex;
	public Texture2D texDefault;



	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void onMouseOverGoOutButton(){
	}

	public void onMouseExitGoOutButton(){
	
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
