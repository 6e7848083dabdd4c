/*
 * Handles one layers-list row. Start resets the row's scale and label size and finds the nearest
 * AdjustmentPanelManager, which SendGrabbedToManager needs later. The toggles show or lock item.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class SceneCreatorItemListEntry : MonoBehaviour {

	AdjustmentPanelManager manager;

	public void Start(){

		transform.localScale = new Vector3(1,1,1);
		transform.GetComponentInChildren<Text>().fontSize = 20;
		manager = transform.GetComponentInClosestParent<AdjustmentPanelManager>();
	}

	public void OnToggle(bool tog){
		item.SetActive(tog);
	}

	public void SendGrabbedToManager(){
		manager.GrabbedLayerItem(gameObject);

	}

	public void ToggleCanMove(bool on){

		Debug.Log(on);
		item.GetComponent<AdjustableObject>().canMove = !on;
	}
}
