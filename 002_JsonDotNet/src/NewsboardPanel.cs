/*
 * Close button for the news board panel: it clears HubControl.isGUIActived so hub colliders
 * return, then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsboardPanel : MonoBehaviour {

	private GameObject hubControl;
	void Start () {
		hubControl=GameObject.Find("HubControl").gameObject;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClickX(){
		hubControl.GetComponent<HubControl>().isGUIActived=false;
		gameObject.SetActive(false);
	}
}
