/*
 * At start, a parented object is moved to local (-1, -1, 0); an unparented one stays where it is.
 */
using UnityEngine;

public class BottomLeftCorner : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (transform.parent != null)
			transform.localPosition = new Vector3 (-1.0f, -1.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
