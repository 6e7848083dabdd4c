using UnityEngine;

public class DoorInScript : MonoBehaviour {

	private Animator animator;
	private bool isOpen;
	public string scenelevel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown () {
		Application.LoadLevel(scenelevel);
	}
}
