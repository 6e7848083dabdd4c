/*
 * Drives a slide-out sub-menu. onClickThreeButton shows SubMenuPanel, sets the animator bool
 * isMoveOut to false and hides ThreeButton. Any left mouse press while the pointer is not over the
 * panel sets isMoveOut to true and shows the button again. Both paths copy the open state into
 * isRightSubMenuActived on whichever of HubControl and PSController exists in the scene, and that
 * controller then turns the tagged colliders off or on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExMenuScript : MonoBehaviour {

	private GameObject subMenuPanel;
	private GameObject threeButton;
	/// <summary>
	/// Written by onMouseOverSubMenuPanel and onMouseExitSubMenuPanel; while true, mouse presses
	/// inside the panel do not close it.
	/// </summary>
	public bool isMouseOverExMenuPanel;
	public Animator animator;
	public bool isMoveOut;
	private Vector2 ve;
	private GameObject hubControl;
	private GameObject psControl;

	void Start () {
		subMenuPanel=gameObject.transform.Find("SubMenuPanel").gameObject;
		threeButton=gameObject.transform.Find("ThreeButton").gameObject;
		isMouseOverExMenuPanel=false;
		isMoveOut=false;
		animator=subMenuPanel.GetComponent<Animator>();
		// Either controller may be missing from the current scene, so each reference stays null
		// when absent and every later use checks for null.
		if(GameObject.Find("HubControl")!=null){
			hubControl=GameObject.Find("HubControl").gameObject;
		}
		if(GameObject.Find("PSControl")!=null){
			psControl=GameObject.Find("PSControl").gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo currentState=animator.GetCurrentAnimatorStateInfo(0);
		// GetMouseButton is true on every frame the button is held, so this block repeats for as
		// long as the press lasts.
		if(Input.GetMouseButton(0)&&isMouseOverExMenuPanel==false){
			animator.SetBool("isMoveOut", true);
			threeButton.SetActive(true);
			if(hubControl!=null){
				hubControl.GetComponent<HubControl>().isRightSubMenuActived=false;
			}
			if(psControl!=null){
				psControl.GetComponent<PSController>().isRightSubMenuActived=false;
			}
		}
	}

	private void resizePanel(){
	}

	public void onClickThreeButton(){
		subMenuPanel.SetActive(true);
		animator.SetBool("isMoveOut", false);
		resizePanel();
		threeButton.SetActive(false);
		if(hubControl!=null){
			hubControl.GetComponent<HubControl>().isRightSubMenuActived=true;
		}	
		if(psControl!=null){
			psControl.GetComponent<PSController>().isRightSubMenuActived=true;
		}

	}

	public void onMouseOverSubMenuPanel(){
		isMouseOverExMenuPanel=true;
	}

	public void onMouseExitSubMenuPanel(){
		isMouseOverExMenuPanel=false;
	}
}
