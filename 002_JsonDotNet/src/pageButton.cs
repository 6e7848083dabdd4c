/*
 * Stores a page index and shrinks its object to a quarter width and height on Start.
 */
using UnityEngine;

public class pageButton : MonoBehaviour {

	public int index;

	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3 (0.25f, 0.25f, 1);
	}
	
	// Update is called once per frame
	void Update () {

	}

}
