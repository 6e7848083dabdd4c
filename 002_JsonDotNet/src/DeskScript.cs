using UnityEngine;

public class DeskScript : MonoBehaviour, Droppable {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	int Droppable.drop(InventoryItem invit) {
		print("drop " + invit.getName() + " successfully on desk");
		return 0;
	}
}
