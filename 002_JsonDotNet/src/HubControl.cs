/*
 * Each frame enables the Collider2D on every object tagged 2DColliderObj when neither flag is set,
 * and disables them all when either flag is set. This keeps clicks on scene objects from firing
 * while a panel or the right sub-menu is open. Other scripts set the flags.
 */
using UnityEngine;

public class HubControl : MonoBehaviour {
	[HideInInspector]
	public bool isGUIActived;
	[HideInInspector]
	public bool isRightSubMenuActived;

	// Use this for initialization
	void Start () {
		isGUIActived=false;
		isRightSubMenuActived=false;
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so any collider switched by other code is set back on the next frame.
		if(isGUIActived==false&&isRightSubMenuActived==false){
			enableAll();
		}
		else{
			disableAll();
		}
	}

	public void disableAll(){
		GameObject[] allObjects=GameObject.FindGameObjectsWithTag("2DColliderObj");
		foreach(GameObject o in allObjects){
			// Tagged objects without a Collider2D are skipped.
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
