using UnityEngine;

public class psBridgeScript : MonoBehaviour {
	public string scenelevel;
	private GameObject player;

	// Use this for initialization
	void Start () {

		player = GameObject.Find ("Player").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// Check if the interact key is pressed
		if (Input.GetKey ("e")) {
			// If overlap then load the scene
			if(UtilityFunction.overlapPlayer(player.GetComponent<Collider2D> ().bounds.min.x, 
			                                 player.GetComponent<Collider2D> ().bounds.max.x,
			                                 GetComponent<Collider2D> ().bounds.min.x,
			                                 GetComponent<Collider2D> ().bounds.max.x))
			{
				// Load the scene called
				UtilityFunction.loadScene(scenelevel);
			}
		} 
	}

	void OnMouseDown() {
		GameObject.Find ("Player").GetComponent<CharacterMoveScript> ().moveToTarget (this.transform.position.x);
		GameObject.Find ("Player").GetComponent<CharacterMoveScript> ().addNewCallBack (new ReachTargetCallback (loadHubScene));
	}

	private void loadHubScene() {
		UtilityFunction.loadScene (scenelevel);
	}
}
